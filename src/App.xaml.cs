/*
 * Holds the note list that every page shares and defines the note record. It also moves that list
 * between memory and an XML file in isolated storage as the app starts, is reactivated, is
 * deactivated or closes. On launch and on activation odczyt refills App.notes from notatki.xml; on
 * deactivation and on closing zapisz writes the whole list back, replacing the file. The rest sets
 * up the phone frame: the constructor builds it, and the first completed navigation makes it the
 * root visual.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows;
using System.Windows.Navigation;
using System.Xml.Serialization;

using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;


namespace SimpleNotepad
{
    public partial class App : Application
    {

        /// <summary>
        /// Static so every page reads and edits the same list; odczyt refills this same
        /// collection, so a page bound to it stays bound after a reload.
        /// </summary>
        public static ObservableCollection<Dane> notes =
            new ObservableCollection<Dane>();

        /// <summary>
        /// One note. XmlSerializer writes and reads its four public read/write properties by name,
        /// so renaming one changes the element it is stored under.
        /// </summary>
        public class Dane
        {
            private string _notatka;
            private string _title;
            private DateTime _godzina;
            private string _linia;

            public string Note
            {
                get { return _notatka; }
                set { _notatka = value; }
            }


            /// <summary>
            /// Exposed as a string so XmlSerializer stores it as text; it uses the invariant culture
            /// format in both directions, so a change of the phone's region does not change it.
            /// </summary>
            public string Godzina
            {
                get { return this._godzina.ToString(System.Globalization.CultureInfo.InvariantCulture); }
                set
                {
                    // If the text does not parse, TryParse sets the time to the default DateTime
                    // value instead of throwing.
                    DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out _godzina);
                }
            }
            public string Linia
            {

                get { return _linia; }
                set
                {
                    _linia = value;
                }
            }
            public string Title
            {

                get { return _title; }
                set
                {
                    _title = value;
                }
            }
            /// <summary>
            /// Stamps the creation time in UTC and sets Linia to a fixed separator string.
            /// </summary>
            public Dane(string title, string note)
            {
                _notatka = note;
                _title = title;

                this._godzina = DateTime.UtcNow;
                _linia = " --------------------- ";
            }
            /// <summary>
            /// Needed by XmlSerializer, which creates each note with this constructor and then
            /// fills it through the property setters.
            /// </summary>
            public Dane()
            {
            }

        }



        public PhoneApplicationFrame RootFrame { get; private set; }

        /// <summary>
        /// Guards InitializePhoneApplication so the frame and its handlers are created only once.
        /// </summary>
        private bool phoneApplicationInitialized = false;

        public App()
        {
            UnhandledException += Application_UnhandledException;

            InitializeComponent();
            
            InitializePhoneApplication();

            // While a debugger is attached, the frame-rate counter is turned on and idle detection
            // is turned off, so the screen does not lock during a debugging session.
            if (Debugger.IsAttached)
            {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }
        private void Application_Launching(object sender, LaunchingEventArgs e)
        {
            odczyt();
        }

        private void Application_Activated(object sender, ActivatedEventArgs e)
        {
            odczyt();
        }

        private void Application_Deactivated(object sender, DeactivatedEventArgs e)
        {
            zapisz();
        }
        private void Application_Closing(object sender, ClosingEventArgs e)
        {
            zapisz();
        }

        /// <summary>
        /// FileMode.Create truncates an existing file, so each save replaces the stored list with
        /// the whole current collection; an empty list is written as an empty collection.
        /// </summary>
        private void zapisz()
        {
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {

                using (IsolatedStorageFileStream isfs = isf.OpenFile("notatki.xml", System.IO.FileMode.Create))
                {
                    XmlSerializer ser = new XmlSerializer(typeof(ObservableCollection<Dane>));
                    ser.Serialize(isfs, notes);
                }
            }


        }

        private void odczyt()
        {
            using (IsolatedStorageFile isf = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // On the first run no file exists, and the list stays as it is, which is empty at
                // launch.
                if (isf.FileExists("notatki.xml"))
                {
                    using (IsolatedStorageFileStream isfs = isf.OpenFile("notatki.xml", System.IO.FileMode.Open))
                    {
                        XmlSerializer ser = new XmlSerializer(typeof(ObservableCollection<Dane>));
                        ObservableCollection<Dane> pokaz = (ObservableCollection<Dane>)ser.Deserialize(isfs);
                        // Fills the old collection instead of replacing the reference, so
                        // bindings made before this still show the loaded list.
                        notes.Clear();
                        foreach (Dane dane in pokaz)
                            notes.Add(dane);
                    }
                }
            }
        }
        /// <summary>
        /// Breaks into an attached debugger; when no debugger is attached, nothing is done here.
        /// </summary>
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }


        private void InitializePhoneApplication()
        {
            if (phoneApplicationInitialized)
                return;
            RootFrame = new PhoneApplicationFrame();
            RootFrame.Navigated += CompleteInitializePhoneApplication;
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        /// <summary>
        /// Runs on the first completed navigation: it makes the frame the root visual, then
        /// unsubscribes itself so later navigations skip this step.
        /// </summary>
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e)
        {
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }

        
    }
}
