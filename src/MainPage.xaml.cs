/*
 * Start page with two buttons: one opens the page for writing a new note, the other opens the list
 * of saved notes.
 */
using System.Windows;
using Microsoft.Phone.Controls;

namespace SimpleNotepad
{
    public partial class MainPage : PhoneApplicationPage
    {
        public MainPage()
        {
            InitializeComponent();
        }


        private void Add_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new System.Uri("/AddNote.xaml", System.UriKind.Relative));
        }

        private void Show_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new System.Uri("/ListOfNotes.xaml", System.UriKind.Relative));
        }

        
    }
}
