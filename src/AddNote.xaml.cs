/*
 * Checks a new note's title and text, adds the note to the shared App.notes list and goes back to
 * the previous page.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace SimpleNotepad
{
    public partial class AddNote : PhoneApplicationPage
    {
        public AddNote()
        {
            InitializeComponent();
        }

        private void AddN_Click(object sender, RoutedEventArgs e)
        {
            // Both fields being empty is tested first, so the user gets one combined message
            // instead of the title-only one.
            if (Tytul.Text.Length == 0 && WNote.Text.Length == 0)
            {
                MessageBox.Show("You have to enter a title and a note content");
                return;
            }
            if (Tytul.Text.Length == 0)
            {
                MessageBox.Show("You have to enter a title");
                return;
            }
            if (WNote.Text.Length == 0)
            {
                MessageBox.Show("You have to enter a note content");
                return;
            }
            // Checked only after both fields are non-empty: "Shopping list" (13 characters) is
            // rejected, while a 10-character title passes.
            if (Tytul.Text.Length > 10)
            {
                MessageBox.Show("Title can have max 10 characters");
                return;
            }
            App.notes.Add(new App.Dane(Tytul.Text, WNote.Text));
            NavigationService.GoBack();
        }
    }
}
