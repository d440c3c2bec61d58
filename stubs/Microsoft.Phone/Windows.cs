// Stand-in for Silverlight for Windows Phone's System.Windows: the members that Solitarie and its
// XAML use. Values are stored and events raised; nothing is drawn and there is no layout pass.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Resources;

namespace System.Windows
{
    public delegate void PropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e);
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
    public delegate void SizeChangedEventHandler(object sender, SizeChangedEventArgs e);

    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum MessageBoxButton { OK, OKCancel }
    public enum MessageBoxResult { None, OK, Cancel }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// Nothing is drawn, so a rectangle and a margin keep nothing.
    /// </summary>
    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
        }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
        }
    }

    public class PropertyMetadata
    {
        internal readonly object DefaultValue;
        internal readonly PropertyChangedCallback Callback;

        public PropertyMetadata(object defaultValue) : this(defaultValue, null)
        {
        }

        public PropertyMetadata(object defaultValue, PropertyChangedCallback propertyChangedCallback)
        {
            DefaultValue = defaultValue;
            Callback = propertyChangedCallback;
        }
    }

    public class DependencyProperty
    {
        internal PropertyMetadata Metadata { get; private set; }

        public static DependencyProperty Register(string name, Type propertyType, Type ownerType, PropertyMetadata typeMetadata)
        {
            return new DependencyProperty { Metadata = typeMetadata };
        }

        public static DependencyProperty RegisterAttached(string name, Type propertyType, Type ownerType, PropertyMetadata defaultMetadata)
        {
            return Register(name, propertyType, ownerType, defaultMetadata);
        }
    }

    public struct DependencyPropertyChangedEventArgs
    {
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public object GetValue(DependencyProperty dp)
        {
            object value;
            return _values.TryGetValue(dp, out value) ? value : dp.Metadata.DefaultValue;
        }

        public void SetValue(DependencyProperty dp, object value)
        {
            object old = GetValue(dp);
            _values[dp] = value;
            // The callback gets empty event args in this stub; Silverlight's
            // DependencyPropertyChangedEventArgs carry the property and its old and new values,
            // and this struct has no members for them.
            if (!Equals(old, value) && dp.Metadata.Callback != null)
                dp.Metadata.Callback(this, new DependencyPropertyChangedEventArgs());
        }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }

    public class UIElement : DependencyObject
    {
        internal UIElement ParentElement;

        public Visibility Visibility { get; set; }
        public Geometry Clip { get; set; }

        public event MouseButtonEventHandler MouseLeftButtonDown;
        public event MouseEventHandler MouseMove;
        public event MouseButtonEventHandler MouseLeftButtonUp;

        /// <summary>
        /// The host's input: a press, move or release at a point on the page, raised on this
        /// element and then on each parent in turn until one marks it handled.
        /// </summary>
        public void DeliverMouse(MouseInput input, Point pagePoint)
        {
            MouseButtonEventArgs e = new MouseButtonEventArgs(pagePoint) { OriginalSource = this };
            List<UIElement> route = new List<UIElement>();
            for (UIElement element = this; element != null; element = element.ParentElement)
                route.Add(element);
            foreach (UIElement element in route)
            {
                if (input == MouseInput.LeftButtonDown && element.MouseLeftButtonDown != null)
                    element.MouseLeftButtonDown(element, e);
                else if (input == MouseInput.Move && element.MouseMove != null)
                    element.MouseMove(element, e);
                else if (input == MouseInput.LeftButtonUp && element.MouseLeftButtonUp != null)
                    element.MouseLeftButtonUp(element, e);
                if (e.Handled)
                    break;
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        /// <summary>
        /// The name scope that XAML loading fills on the root element it loads.
        /// </summary>
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
        }

        public string Name { get; set; }
        public DependencyObject Parent { get { return ParentElement; } }
        public object DataContext { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        /// <summary>
        /// ActualWidth and ActualHeight give the set size, or 0 when it is unset. In Silverlight
        /// they come from layout, so a stretched element with no Width or Height has its arranged
        /// size there.
        /// </summary>
        public double ActualWidth { get { return double.IsNaN(Width) ? 0 : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? 0 : Height; } }
        public Thickness Margin { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Nothing in this stub raises Loaded or SizeChanged. Silverlight raises Loaded when the
        /// element joins the live tree and SizeChanged after layout changes its size.
        /// </summary>
        public event RoutedEventHandler Loaded;
        public event SizeChangedEventHandler SizeChanged;

        public object FindName(string name)
        {
            object element;
            return Names.TryGetValue(name, out element) ? element : null;
        }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            // The phone theme's resources that the pages name, in the dark theme.
            Resources = new ResourceDictionary
            {
                { "PhoneFontFamilyNormal", new FontFamily("Segoe WP") },
                { "PhoneFontSizeNormal", 20.0 },
                { "PhoneForegroundBrush", new SolidColorBrush(Colors.White) },
                { "PhoneChromeBrush", new SolidColorBrush(Colors.Black) }
            };
            ApplicationLifetimeObjects = new List<object>();
            Host = new SilverlightHost();
        }

        public static Application Current { get; private set; }
        public ResourceDictionary Resources { get; set; }
        public IList ApplicationLifetimeObjects { get; private set; }
        public SilverlightHost Host { get; private set; }
        public UIElement RootVisual { get; set; }

        /// <summary>
        /// Never raised in this stub; Silverlight raises it for an exception that no code catches.
        /// </summary>
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(GetResourceStream(resourceLocator).Stream, component);
        }

        /// <summary>
        /// Reads a resource that the build embedded under its path: "/Assembly;component/path",
        /// or "/path" in the application's own assembly. Null when there is none.
        /// </summary>
        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            string path = uriResource.OriginalString.TrimStart('/');
            Assembly assembly = Current.GetType().Assembly;
            int component = path.IndexOf(";component/");
            if (component >= 0)
            {
                assembly = Assembly.Load(path.Substring(0, component));
                path = path.Substring(component + ";component/".Length);
            }
            Stream stream = assembly.GetManifestResourceStream(path);
            return stream == null ? null : new StreamResourceInfo(stream, null);
        }
    }

    public static class MessageBox
    {
        /// <summary>
        /// Writes the caption and text to standard output; the user always answers OK.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            Console.WriteLine(caption + ": " + messageBoxText);
            return MessageBoxResult.OK;
        }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        public bool EnableFrameRateCounter { get; set; }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType)
        {
            // The content type is dropped and there is no ContentType property, unlike
            // Silverlight's StreamResourceInfo.
            Stream = stream;
        }

        public Stream Stream { get; private set; }
    }
}

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

    /// <summary>
    /// What the host delivers to an element through DeliverMouse.
    /// </summary>
    public enum MouseInput { LeftButtonDown, Move, LeftButtonUp }

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point _pagePoint;

        internal MouseEventArgs(Point pagePoint)
        {
            _pagePoint = pagePoint;
        }

        /// <summary>
        /// The point in relativeTo's coordinates, by the Canvas offsets of it and its parents;
        /// on the page when relativeTo is null.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            Point p = _pagePoint;
            for (UIElement element = relativeTo; element != null; element = element.ParentElement)
            {
                p.X -= Canvas.GetLeft(element);
                p.Y -= Canvas.GetTop(element);
            }
            return p;
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        internal MouseButtonEventArgs(Point pagePoint) : base(pagePoint)
        {
        }

        public bool Handled { get; set; }
    }
}
