// Stand-in for the members of Silverlight's Application and its plug-in host that WPF lacks: the
// root visual, the host's content area (its size is the root visual's, Resized follows its size
// changes), the unhandled-exception arguments, and the string and stream forms of XamlReader.Load
// and BitmapImage.SetSource.
using System.IO;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace System.Windows
{
    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject, bool handled)
        {
            ExceptionObject = exceptionObject;
            Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public static class SilverlightApplicationExtensions
    {
        private static UIElement rootVisual;
        private static readonly SilverlightHost host = new SilverlightHost();

        extension(Application application)
        {
            public UIElement RootVisual
            {
                get => rootVisual;
                set
                {
                    rootVisual = value;
                    if (value is FrameworkElement element)
                        element.SizeChanged += (sender, e) => host.Content.OnResized();
                }
            }

            public SilverlightHost Host => host;
        }

        extension(XamlReader)
        {
            public static object Load(string xaml) => XamlReader.Parse(xaml);
        }

        public static void SetSource(this BitmapImage image, Stream streamSource)
        {
            image.BeginInit();
            image.StreamSource = streamSource;
            image.EndInit();
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public Content Content { get; } = new Content();
    }

    public class Content
    {
        public double ActualWidth => (Application.Current.RootVisual as FrameworkElement)?.ActualWidth ?? 0;
        public double ActualHeight => (Application.Current.RootVisual as FrameworkElement)?.ActualHeight ?? 0;

        public event EventHandler Resized;

        internal void OnResized() => Resized?.Invoke(this, EventArgs.Empty);
    }
}
