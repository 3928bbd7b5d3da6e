/*
 * Lets the user change the title and text of the note whose position in App.notes arrives in the
 * query string as parametr1, and writes the changes straight into that shared note.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;


namespace SimpleNotepad
{
    public partial class Edit : PhoneApplicationPage
    {
        public Edit()
        {
            InitializeComponent();
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {

            base.OnNavigatedTo(e);
            string indeks;
            this.NavigationContext.QueryString.TryGetValue("parametr1", out indeks);
            // The index is kept in the indeks text control so that Save_Click can find the same
            // note again.
            this.indeks.Text = indeks;
            this.title.Text = App.notes[int.Parse(indeks)].Title;
            this.content.Text = App.notes[int.Parse(indeks)].Note;
        }

        private void Save_Click(object sender, RoutedEventArgs e)
        {
            string i;
            i = indeks.Text;
            App.notes[int.Parse(i)].Title = title.Text;
            App.notes[int.Parse(i)].Note = content.Text;
            NavigationService.GoBack();
            
        }
        



    }
}
