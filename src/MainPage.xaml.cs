using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;

namespace Solitarie
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Constructor
        /// <summary>
        /// Standard Constructor
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            // Disable the framerate counter by default, we want our game to be the best we can pull off,
            // having a framecounter in there is no good targeting 30 or 60 fps on a non-conventional setting?
            if (System.Diagnostics.Debugger.IsAttached)
            {
                // The counter is switched off only while a debugger is attached, since that is the
                // only time it would be shown.
                Application.Current.Host.Settings.EnableFrameRateCounter = false;
            }

            // Pub and Adspace identify the ad service account and must be set before StartAds is
            // called.
            somaAdViewer.Pub = 0;
            somaAdViewer.Adspace = 0;
            somaAdViewer.StartAds(); 
        }

        /// <summary>
        /// Handler for the page load, nothing to set up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// On Back Button Pressed from Device, call the Sol layer which will turn the back key into "Undo" entry
        /// </summary>
        /// <param name="sender">sender info</param>
        /// <param name="e">empty event args</param>
        private void OnBack(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Passing the CancelEventArgs to the game lets it cancel the navigation so the back
            // key undoes a move instead of leaving the page.
            Sol.OnBack(sender, e); // handle back action by notifying the game to not exit
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Ads stopped when the page was left start again when it is shown once more.
            somaAdViewer.StartAds();
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Ads are stopped when leaving the page so the viewer does not keep requesting ads in
            // the background.
            somaAdViewer.StopAds();
            base.OnNavigatedFrom(e);
        }
    }
}
