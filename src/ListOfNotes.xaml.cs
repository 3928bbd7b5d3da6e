/*
 * Shows App.notes in the Lista list and turns a selection into navigation to the view page or the
 * edit page, or into a deletion. The selected position is passed as parametr1, and the target page
 * uses it as an index into App.notes. This works because the list is bound to that same
 * collection, so the positions match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;



namespace SimpleNotepad
{
    public partial class ListOfNotes : PhoneApplicationPage
    {
        public ListOfNotes()
        {
            InitializeComponent();
            this.Loaded += ListOfNotes_Loaded;
        }
        /// <summary>
        /// ItemsSource is set again on every load, so the list shows the collection that App.notes
        /// holds now.
        /// </summary>
        private void ListOfNotes_Loaded(object sender, RoutedEventArgs e)
        {
            Lista.ItemsSource = App.notes;
            // With nothing to show, the page tells the user and returns to the previous page
            // instead of showing an empty list.
            if (App.notes.Count == 0)
            {
                MessageBox.Show("There is no notes.");
                NavigationService.GoBack();
            }

        }


        private void Show_Click(object sender, EventArgs e)
        {
            if (Lista.SelectedIndex != -1)
            {
                int indeks = Lista.SelectedIndex;
                string naStronie = String.Format("/Pokaz.xaml?parametr1={0}", indeks);
                NavigationService.Navigate(new Uri(naStronie, UriKind.Relative));
            }
            else
            {
                // With no selection, the message depends on whether there are any notes at all.
                if (App.notes.Count == 0)
                {
                    MessageBox.Show("There is no notes to show");
                }
                else
                {
                    MessageBox.Show("Choose note first");
                }
            }
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            if (Lista.SelectedIndex != -1)
            {
                // The note is removed only after OK. Because the list is bound to the
                // ObservableCollection, the removed row disappears without further code.
                if (MessageBox.Show("Are you sure?", "Note deleting", MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    App.notes.RemoveAt(Lista.SelectedIndex);
                }

            }
            else
            {
                MessageBox.Show("Choose the note you want to delete");
            }
        }

        private void NavigationToNewNote_Click(object sender, EventArgs e)
        {
           NavigationService.Navigate(new Uri("/AddNote.xaml", UriKind.Relative));
        }

       

        private void Edit_Click(object sender, EventArgs e)
        {
            if (Lista.SelectedIndex != -1)
            {
                int indeks = Lista.SelectedIndex;
                // Uses the same index scheme as Show_Click, sent to the edit page.
                string naStronie = String.Format("/Edit.xaml?parametr1={0}", indeks);
                NavigationService.Navigate(new Uri(naStronie, UriKind.Relative));
            }
            else
            {
                if (App.notes.Count == 0)
                {
                    MessageBox.Show("There is no notes to edit");
                }
                else
                {
                    MessageBox.Show("Choose note first");
                }
            }
        }
        
    }
}
