// Stand-in for the phone runtime's System.Windows types that SimpleNotepad uses: the application,
// elements loaded from XAML, the message box and navigation's event arguments.
using System.Collections;
using System.Collections.Generic;
using System.Xml.Linq;
using Microsoft.Phone;

namespace System.Windows
{
    public class Application
    {
        internal XElement Xaml;

        public Application()
        {
            Current = this;
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; } = new SilverlightHost();
        public UIElement RootVisual { get; set; }
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        internal void OnUnhandledException(ApplicationUnhandledExceptionEventArgs e)
        {
            UnhandledException?.Invoke(this, e);
        }

        /// <summary>Keeps the component's XAML; a page gets a stand-in element for each x:Name.</summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string file = resourceLocator.OriginalString.Substring(resourceLocator.OriginalString.LastIndexOf('/') + 1);
            XElement xaml = XElement.Load(component.GetType().Assembly.GetManifestResourceStream(file));
            if (component is Application application)
            {
                application.Xaml = xaml;
                return;
            }
            FrameworkElement page = (FrameworkElement)component;
            page.Xaml = xaml;
            // Silverlight builds every element and applies its attributes. This stub only creates
            // each control that has an x:Name, with default values, so text written in the XAML
            // never reaches these objects.
            foreach (XElement element in xaml.Descendants())
            {
                string name = (string)element.Attribute(Phone.X + "Name");
                if (name != null)
                    page.Names[name] = Activator.CreateInstance(Type.GetType("System.Windows.Controls." + element.Name.LocalName));
            }
        }
    }

    public class SilverlightHost
    {
        public Settings Settings { get; } = new Settings();
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }

    public class UIElement { }

    public class FrameworkElement : UIElement
    {
        internal XElement Xaml;
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public event EventHandler<RoutedEventArgs> Loaded;

        internal void OnLoaded()
        {
            Loaded?.Invoke(this, new RoutedEventArgs());
        }

        public object FindName(string name)
        {
            return Names.GetValueOrDefault(name);
        }
    }

    public enum MessageBoxButton { OK, OKCancel }

    public enum MessageBoxResult { OK, Cancel }

    public static class MessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(messageBoxText, "", MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine("! " + (caption == "" ? "" : caption + ": ") + messageBoxText);
            if (button == MessageBoxButton.OK)
                return MessageBoxResult.OK;
            // Any reply other than ok counts as Cancel here.
            return Console.ReadLine() == "ok" ? MessageBoxResult.OK : MessageBoxResult.Cancel;
        }
    }

    public class RoutedEventArgs : EventArgs { }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }
}

namespace System.Windows.Controls
{
    public class TextBlock
    {
        public string Text { get; set; } = "";
    }

    public class TextBox
    {
        public string Text { get; set; } = "";
    }

    /// <summary>The selection is an item: once it leaves ItemsSource, SelectedIndex is -1.</summary>
    public class ListBox
    {
        private object selected;

        public IEnumerable ItemsSource { get; set; }

        public int SelectedIndex
        {
            get { return selected == null ? -1 : ((IList)ItemsSource).IndexOf(selected); }
            // Silverlight accepts -1 here to clear the selection; this setter only indexes
            // ItemsSource.
            set { selected = ((IList)ItemsSource)[value]; }
        }
    }
}

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class NavigationContext
    {
        public IDictionary<string, string> QueryString { get; } = new Dictionary<string, string>();
    }
}

// ListOfNotes names these namespaces without using a type of them.
namespace System.Windows.Ink
{
    internal class Stroke { }
}

namespace System.Windows.Media.Animation
{
    internal class Storyboard { }
}
