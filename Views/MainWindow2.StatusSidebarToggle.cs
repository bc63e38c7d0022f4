/*
 * Handles the commands that show or hide the status bar and the left sidebar. Each CanExecute
 * handler always allows its command. Each Executed handler flips the matching persisted setting,
 * saves the settings and reapplies visibility through ApplyToolbarVisibility.
 */
using System.Windows.Input;

namespace Views
{
    public partial class MainWindow2
    {
        #region ' View Commands '

        private void CanToggleStatusBar(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void ToggleStatusBar(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag flips relative to its stored value, so running the command twice restores
            // the original state.
            TelraRix.Properties.Settings.Default.IsVisibleStatusBar = !TelraRix.Properties.Settings.Default.IsVisibleStatusBar;
            AppActions.SaveSettings();
            ApplyToolbarVisibility();
            e.Handled = true;
        }

        private void CanToggleLeftSidebar(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        private void ToggleLeftSidebar(object sender, ExecutedRoutedEventArgs e)
        {
            TelraRix.Properties.Settings.Default.IsVisibleLeftSidebar = !TelraRix.Properties.Settings.Default.IsVisibleLeftSidebar;
            AppActions.SaveSettings();
            ApplyToolbarVisibility();
            // Only the sidebar toggle refreshes the filter counts after the visibility change.
            UpdateFilterCounts();
            e.Handled = true;
        }
        #endregion
    }
}
