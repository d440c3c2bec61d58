// Stand-in for Silverlight for Windows Phone's controls (System.Windows.Controls and its
// Primitives): the members that Solitarie and its XAML use. They hold their children and raise
// their events; nothing is drawn.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }

    public class Control : FrameworkElement
    {
        public FontFamily FontFamily { get; set; }
        public double FontSize { get; set; }
        public Brush Foreground { get; set; }
    }

    public class UserControl : Control
    {
        private UIElement _content;

        public UIElement Content
        {
            get { return _content; }
            set
            {
                _content = value;
                // A null value throws here, because the parent is set on it; Silverlight allows
                // null content, and the Viewbox Child setter below does the same thing.
                value.ParentElement = this;
            }
        }
    }

    public class ContentControl : Control
    {
        private object _content;

        public object Content
        {
            get { return _content; }
            set
            {
                _content = value;
                if (value is UIElement)
                    ((UIElement)value).ParentElement = this;
            }
        }
    }

    /// <summary>
    /// Sets and clears each element's parent; like Silverlight it refuses an element that
    /// another parent still holds.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement _owner;

        internal UIElementCollection(UIElement owner)
        {
            _owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            if (item.ParentElement != null)
                throw new InvalidOperationException("Element is already the child of another element.");
            item.ParentElement = _owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].ParentElement = null;
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (UIElement item in this)
                item.ParentElement = null;
            base.ClearItems();
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public Brush Background { get; set; }
        public UIElementCollection Children { get; private set; }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class Canvas : Panel
    {
        private static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
        private static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), new PropertyMetadata(0.0));
        private static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), new PropertyMetadata(0));

        public static double GetLeft(UIElement element)
        {
            return (double)element.GetValue(LeftProperty);
        }

        public static void SetLeft(UIElement element, double length)
        {
            element.SetValue(LeftProperty, length);
        }

        public static double GetTop(UIElement element)
        {
            return (double)element.GetValue(TopProperty);
        }

        public static void SetTop(UIElement element, double length)
        {
            element.SetValue(TopProperty, length);
        }

        public static void SetZIndex(UIElement element, int value)
        {
            element.SetValue(ZIndexProperty, value);
        }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Viewbox : FrameworkElement
    {
        private UIElement _child;

        public UIElement Child
        {
            get { return _child; }
            set
            {
                _child = value;
                value.ParentElement = this;
            }
        }
    }

    public class Button : ButtonBase
    {
    }

    public class CheckBox : ToggleButton
    {
    }

    /// <summary>
    /// Checking one clears the others of its GroupName among its parent's children.
    /// </summary>
    public class RadioButton : ToggleButton
    {
        public RadioButton()
        {
            Checked += delegate
            {
                // Only the parent panel's own children are searched. In Silverlight, radio buttons
                // that share a GroupName clear each other anywhere under the same root, even in
                // different panels.
                Panel panel = Parent as Panel;
                if (panel != null)
                    foreach (RadioButton other in panel.Children.OfType<RadioButton>())
                        if (other != this && other.GroupName == GroupName)
                            other.IsChecked = false;
            };
        }

        public string GroupName { get; set; }

        protected override void OnToggle()
        {
            IsChecked = true;
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    /// <summary>
    /// A press and release delivered to the button click it; both are marked handled.
    /// </summary>
    public class ButtonBase : ContentControl
    {
        public ButtonBase()
        {
            MouseLeftButtonDown += (sender, e) => e.Handled = true;
            // Any left release over the button raises Click in this stub, even if the press began
            // elsewhere. Silverlight clicks on release only when the button itself took the press
            // and the pointer is still over it.
            MouseLeftButtonUp += (sender, e) =>
            {
                e.Handled = true;
                OnClick();
            };
        }

        public event RoutedEventHandler Click;

        protected virtual void OnClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs { OriginalSource = this });
        }
    }

    public class ToggleButton : ButtonBase
    {
        private bool? _isChecked = false;

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        public bool? IsChecked
        {
            get { return _isChecked; }
            set
            {
                if (value == _isChecked)
                    return;
                _isChecked = value;
                // Setting null raises Unchecked in this stub. Silverlight raises Indeterminate for
                // null, and its OnToggle can step through null when IsThreeState is set, which
                // this stub lacks.
                RoutedEventHandler handler = value == true ? Checked : Unchecked;
                if (handler != null)
                    handler(this, new RoutedEventArgs { OriginalSource = this });
            }
        }

        protected override void OnClick()
        {
            OnToggle();
            base.OnClick();
        }

        protected virtual void OnToggle()
        {
            IsChecked = IsChecked != true;
        }
    }
}
