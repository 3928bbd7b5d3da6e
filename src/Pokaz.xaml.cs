/*
 * Shows one note read-only: the index in parametr1 selects the entry in App.notes whose title,
 * text and creation time fill the page.
 */
using System.Windows.Controls;
using Microsoft.Phone.Controls;


namespace SimpleNotepad
{
    public partial class Pokaz : PhoneApplicationPage
    {
        public Pokaz()
        {
            InitializeComponent();
        }

       
        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {

            base.OnNavigatedTo(e);
            string indeks;
            this.NavigationContext.QueryString.TryGetValue("parametr1", out indeks);
            // This page changes nothing, so App.notes is only read here.
            this.title.Text = App.notes[int.Parse(indeks)].Title;
            this.note.Text = App.notes[int.Parse(indeks)].Note;
            // Godzina is stored in UTC, so the text adds the UTC label.
            this.godzina.Text = "Create Date: " + App.notes[int.Parse(indeks)].Godzina + " UTC";
        }
    }
}
