// Stand-in for the Windows Phone 7 platform (Microsoft.Phone.Controls, Microsoft.Phone.Shell,
// Microsoft.Phone.Tasks, with System.Windows.Navigation and System.Windows.Threading): the frame,
// its page and back key, the application's lifetime events, the photo chooser and a timer.
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using System.Xml.Linq;
using Microsoft.Phone.Shell;

namespace System.Windows.Navigation
{
    public class NavigationEventArgs : EventArgs
    {
        public NavigationEventArgs(object content, Uri uri)
        {
        }
    }

    public class NavigationFailedEventArgs : EventArgs
    {
    }
}

namespace System.Windows.Threading
{
    /// <summary>
    /// Ticks on a timer thread every Interval while started.
    /// </summary>
    public class DispatcherTimer
    {
        private readonly Timer _timer;

        public DispatcherTimer()
        {
            // Unlike Silverlight's DispatcherTimer, which raises Tick on the UI thread, this
            // callback runs on a thread-pool thread. So a handler such as moSol's timer_Tick can
            // run at the same time as touch handlers and other ticks.
            _timer = new Timer(delegate
            {
                if (Tick != null)
                    Tick(this, EventArgs.Empty);
            });
        }

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start()
        {
            _timer.Change(Interval, Interval);
        }

        public void Stop()
        {
            _timer.Change(Timeout.Infinite, Timeout.Infinite);
        }
    }
}

namespace Microsoft.Phone.Controls
{
    public enum SupportedPageOrientation { Portrait, Landscape, PortraitOrLandscape }
    public enum PageOrientation { None, Portrait, Landscape }

    public class PhoneApplicationPage : UserControl
    {
        public SupportedPageOrientation SupportedOrientations { get; set; }
        public PageOrientation Orientation { get; set; }

        public event EventHandler<CancelEventArgs> BackKeyPress;

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }

        internal void RaiseBackKeyPress(CancelEventArgs e)
        {
            if (BackKeyPress != null)
                BackKeyPress(this, e);
        }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        /// <summary>
        /// Creates the page that the application's XAML at source names in its x:Class and shows
        /// it.
        /// </summary>
        public bool Navigate(Uri source)
        {
            XElement xaml = XElement.Load(Application.GetResourceStream(source).Stream);
            string pageClass = (string)xaml.Attribute(XamlLoader.X + "Class");
            // Navigation here happens synchronously inside the call, and the result is always
            // true. Silverlight navigates asynchronously and raises NavigationFailed on error;
            // this stub never raises it, and a bad source simply throws.
            Content = Activator.CreateInstance(Application.Current.GetType().Assembly.GetType(pageClass));
            ((PhoneApplicationPage)Content).OnNavigatedTo(new NavigationEventArgs(Content, source));
            if (Navigated != null)
                Navigated(this, new NavigationEventArgs(Content, source));
            return true;
        }

        /// <summary>
        /// The host's back key: the page may cancel it, else the application closes.
        /// </summary>
        public void PressBackKey()
        {
            CancelEventArgs e = new CancelEventArgs();
            ((PhoneApplicationPage)Content).RaiseBackKeyPress(e);
            if (!e.Cancel)
                Close();
        }

        /// <summary>
        /// The application closes: its page is left, then Closing is raised.
        /// </summary>
        public void Close()
        {
            ((PhoneApplicationPage)Content).OnNavigatedFrom(new NavigationEventArgs(null, null));
            PhoneApplicationService.Current.RaiseClosing();
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public enum IdleDetectionMode { Enabled, Disabled }

    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class PhoneApplicationService
    {
        public PhoneApplicationService()
        {
            Current = this;
        }

        public static PhoneApplicationService Current { get; private set; }
        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;
        public event EventHandler<ClosingEventArgs> Closing;

        /// <summary>
        /// The host starts the application anew.
        /// </summary>
        public void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }

    public static class SystemTray
    {
        private static readonly DependencyProperty IsVisibleProperty = DependencyProperty.RegisterAttached("IsVisible", typeof(bool), typeof(SystemTray), new PropertyMetadata(true));

        public static void SetIsVisible(DependencyObject element, bool isVisible)
        {
            element.SetValue(IsVisibleProperty, isVisible);
        }
    }
}

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { OK, Cancel, None }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; internal set; }
        public Exception Error { get; internal set; }
    }

    public class PhotoResult : TaskEventArgs
    {
        public Stream ChosenPhoto { get; internal set; }
    }

    public class PhotoChooserTask
    {
        /// <summary>
        /// The photo that the phone's user picks; with none, the user cancels the chooser.
        /// </summary>
        public static string ChosenFile { get; set; }

        public event EventHandler<PhotoResult> Completed;

        public void Show()
        {
            PhotoResult result = new PhotoResult { TaskResult = TaskResult.Cancel };
            if (ChosenFile != null)
                result = new PhotoResult { TaskResult = TaskResult.OK, ChosenPhoto = File.OpenRead(ChosenFile) };
            // Completed is raised before Show returns. On the phone, the chooser takes over and
            // Completed arrives later, once the user comes back to the application.
            if (Completed != null)
                Completed(this, result);
        }
    }
}
