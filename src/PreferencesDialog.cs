/*
 * Keeps the Vegas-rules and timed-game checkboxes in step: checking either box checks the other,
 * and unchecking either unchecks the other. When one handler changes the other box, that box's
 * handler sets the first box to the value it already has.
 */
using System.Windows;
using System.Windows.Controls;

namespace Solitarie
{
    ///<summary>
    /// Facilitates the firing of the preferences Messagebox
    ///</summary>
    public partial class PreferencesDialog : UserControl
    {
        #region Constructor
        public PreferencesDialog()
        {
            InitializeComponent();
        }
        #endregion

        #region Events
        private void cbEnableVegas_Checked(object sender, RoutedEventArgs e)
        {
            cbTimedGame.IsChecked = true;
        }
        private void cbTimedGame_Unchecked(object sender, RoutedEventArgs e)
        {
            cbEnableVegas.IsChecked = false;
        }
        private void cbTimedGame_Checked(object sender, RoutedEventArgs e)
        {
            cbEnableVegas.IsChecked = true;
        }
        private void cbEnableVegas_Unchecked(object sender, RoutedEventArgs e)
        {
            cbTimedGame.IsChecked = false;
        }
        #endregion
    }
}
