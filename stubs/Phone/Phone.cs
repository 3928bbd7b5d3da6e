// Stand-in for the phone runtime's Microsoft.Phone types that SimpleNotepad uses (pages, the frame
// with its back stack, the application service), and for the phone itself: a console that prints
// the page and takes taps and typing as commands.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : FrameworkElement
    {
        /// <summary>
        /// Here the page's NavigationService is the frame itself. On the phone it is a separate
        /// NavigationService object, though both offer Navigate and GoBack.
        /// </summary>
        public PhoneApplicationFrame NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; } = new NavigationContext();

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class PhoneApplicationFrame : UIElement
    {
        internal readonly Stack<PhoneApplicationPage> Pages = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// On the phone, Navigate returns a bool and the new page arrives later. This stub returns
        /// nothing and shows the page before Navigate returns, so OnNavigatedTo, Navigated and
        /// Loaded have all run by the time the call ends.
        /// </summary>
        public void Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            Assembly assembly = Application.Current.GetType().Assembly;
            var stream = assembly.GetManifestResourceStream(parts[0].TrimStart('/'));
            if (stream == null)
            {
                var failed = new NavigationFailedEventArgs();
                NavigationFailed?.Invoke(this, failed);
                if (!failed.Handled)
                    throw new InvalidOperationException("No page " + source);
                return;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(assembly.GetType((string)XElement.Load(stream).Attribute(Phone.X + "Class")));
            page.NavigationService = this;
            foreach (string[] pair in parts.Skip(1).SelectMany(query => query.Split('&')).Select(pair => pair.Split('=')))
                page.NavigationContext.QueryString[pair[0]] = pair[1];
            Pages.Push(page);
            Show();
        }

        public void GoBack()
        {
            Pages.Pop();
            Show();
        }

        /// <summary>Loaded comes last, since its handler may go back at once.</summary>
        internal void Show()
        {
            var e = new NavigationEventArgs();
            Pages.Peek().OnNavigatedTo(e);
            Navigated?.Invoke(this, e);
            Pages.Peek().OnLoaded();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class PhoneApplicationService
    {
        public static PhoneApplicationService Current { get; } = new PhoneApplicationService();
        public IdleDetectionMode UserIdleDetectionMode { get; set; }
    }

    public class LaunchingEventArgs : EventArgs { }
    public class ActivatedEventArgs : EventArgs { }
    public class DeactivatedEventArgs : EventArgs { }
    public class ClosingEventArgs : EventArgs { }
}

namespace Microsoft.Phone
{
    /// <summary>The phone: runs the app on the console until the app closes or the input ends.</summary>
    public static class Phone
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static void Run(Application app, PhoneApplicationFrame frame, string startPage)
        {
            Lifecycle(app, "Launching", new LaunchingEventArgs());
            frame.Navigate(new Uri(startPage, UriKind.Relative));
            while (true)
            {
                Print(frame.Pages.Peek());
                string line = Console.ReadLine();
                try
                {
                    if (line == null || !Do(app, frame, line))
                        break;
                }
                catch (Exception)
                {
                    var e = new ApplicationUnhandledExceptionEventArgs();
                    app.OnUnhandledException(e);
                    if (!e.Handled)
                        throw;
                }
            }
            Lifecycle(app, "Closing", new ClosingEventArgs());
        }

        /// <summary>Does one command; false when it closes the app.</summary>
        private static bool Do(Application app, PhoneApplicationFrame frame, string line)
        {
            string[] words = line.Split(' ', 3);
            string rest = line.Substring(words[0].Length).Trim();
            PhoneApplicationPage page = frame.Pages.Peek();
            switch (words[0])
            {
                case "tap":
                    Call(page, page.Xaml.Descendants().First(e => e.Attribute("Click") != null && Label(e) == rest), "Click", new RoutedEventArgs());
                    break;
                case "type":
                    ((TextBox)page.FindName(words[1])).Text = words.Length > 2 ? words[2] : "";
                    break;
                case "select":
                    ((ListBox)page.FindName(Name(page.Xaml.Descendants().First(e => e.Name.LocalName == "ListBox")))).SelectedIndex = int.Parse(rest);
                    break;
                case "back":
                    if (frame.Pages.Count == 1)
                        return false;
                    frame.GoBack();
                    break;
                case "start":
                    Lifecycle(app, "Deactivated", new DeactivatedEventArgs());
                    Lifecycle(app, "Activated", new ActivatedEventArgs());
                    frame.Show();
                    break;
            }
            return true;
        }

        private static void Lifecycle(Application app, string name, EventArgs e)
        {
            Call(app, app.Xaml.Descendants().First(element => element.Name.LocalName == "PhoneApplicationService"), name, e);
        }

        /// <summary>Calls the component's method that the element's event attribute names.</summary>
        private static void Call(object component, XElement element, string name, EventArgs e)
        {
            // Handlers named in XAML attributes are called directly by reflection, with the
            // component itself passed as sender. On the phone, the sender of a Click is the
            // button.
            component.GetType().GetMethod((string)element.Attribute(name), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Invoke(component, BindingFlags.DoNotWrapExceptions, null, new object[] { component, e }, null);
        }

        private static string Name(XElement element) => (string)element.Attribute(X + "Name");

        private static string Label(XElement element) => (string)element.Attribute("Content") ?? (string)element.Attribute("Text");

        private static void Print(PhoneApplicationPage page)
        {
            Console.WriteLine("== " + page.GetType().Name);
            foreach (XElement element in page.Xaml.Descendants().Where(e => !e.Ancestors().Any(a => a.Name.LocalName == "ListBox")))
            {
                object named = page.FindName(Name(element) ?? "");
                switch (element.Name.LocalName)
                {
                    case "TextBlock":
                        Console.WriteLine(named is TextBlock block ? block.Text : Label(element));
                        break;
                    case "TextBox":
                        Console.WriteLine(Name(element) + ": [" + ((TextBox)named).Text + "]");
                        break;
                    case "Button":
                    case "ApplicationBarIconButton":
                        Console.WriteLine("(" + Label(element) + ")");
                        break;
                    case "ListBox":
                        var list = (ListBox)named;
                        int i = 0;
                        foreach (object item in list.ItemsSource ?? new object[0])
                        {
                            var texts = element.Descendants().Where(e => e.Name.LocalName == "TextBlock").Select(e => Bind(item, Label(e)));
                            Console.WriteLine((i == list.SelectedIndex ? "* " : "  ") + i++ + ": " + string.Join(" ", texts));
                        }
                        break;
                }
            }
        }

        /// <summary>"{Binding P}" reads the item's property P; other text stays as it is.</summary>
        private static object Bind(object item, string text)
        {
            return text.StartsWith("{Binding ") ? item.GetType().GetProperty(text[9..^1]).GetValue(item) : text;
        }
    }
}
