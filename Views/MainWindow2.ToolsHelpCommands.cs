/*
 * Runs the main window's tools and help commands: changing the button size, opening web pages from
 * settings, bringing up auxiliary windows, and starting purchase and update checks. Most commands
 * pair an Executed handler with a CanExecute handler. The web-page commands are enabled only while
 * their URL setting is non-empty. The window commands activate an open window of the matching type
 * before creating a new one. Several Executed handlers call a RoutedEventArgs-based Navigate
 * method with null arguments, so that method skips its own Handled step and the caller sets
 * Handled itself.
 */
using LocalResources = TelraRix.Properties.Resources;
using LocalSettings = TelraRix.Properties.Settings;
using TelraRix.Extension;
using System.Windows.Input;
using System.Windows;
using TelraRix;
using System.Windows.Controls;
namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        public void DecreaseButtonSizeExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Each call shrinks the stored size by 2 while it stays above zero, e.g. 32 becomes 30,
            // then 28. The value is saved before ApplyButtonSize runs, so the persisted setting and
            // the on-screen size match after every step.
            if (TelraRix.Properties.Settings.Default.ButtonSize > 2d)
            {
                // The guard is 2, so an even size stops at 2: 4 becomes 2, and later calls leave 2
                // unchanged, while 3 would drop to 1.
                TelraRix.Properties.Settings.Default.ButtonSize -= 2d;
            }
            // Saving runs even when the guard skipped the subtraction, so a call at the floor
            // still writes the settings and reapplies the size.
            AppActions.SaveSettings();
            ApplyButtonSize();

            // The null check lets code call this handler directly with no event arguments.
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Always enabled, so the command stays clickable at the floor size, where it only re-saves
        /// and reapplies.
        /// </summary>
        public void CanExecuteDecreaseButtonSize(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// The size is set to a fixed 32 instead of stepped up, so after two decreases (32, 30, 28)
        /// one call returns straight to 32.
        /// </summary>
        public void IncreaseButtonSizeExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            TelraRix.Properties.Settings.Default.ButtonSize = 32d;
            AppActions.SaveSettings();
            ApplyButtonSize();
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// This handler enables its command unconditionally.
        /// </summary>
        private void CanExecuteRoverCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Handled is set before the dispatch, then this window and PurchaseReason.Manual are
        /// passed to AppActions.DispatchPurchase.
        /// </summary>
        private void ShowPurchaseDialogExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }

            AppActions.DispatchPurchase(TelraRix.PurchaseReason.Manual, this);
        }

        private void CanExecutePurchaseDialog(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Delegates entirely to AppActions.ShowExtensionWindow, with no single-instance check
        /// here.
        /// </summary>
        private void ShowSettingsExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            if (e != null)
            {
                e.Handled = true;
            }

            AppActions.ShowExtensionWindow();
        }

        /// <summary>
        /// Enabled only while the running application's IsAutoStart is true; the cast assumes
        /// Application.Current is a TelraRixApp.
        /// </summary>
        private void CanExecuteCheckConnection(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (((TelraRixApp)Application.Current).IsAutoStart)
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Looks through every open application window and activates the first OptionsWindow it
        /// finds, so at most one is opened from here.
        /// </summary>
        private void FindAndShowWindowExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            bool found = false;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is OptionsWindow)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }

            if (!found)
            {
                TelraRixApp app = (TelraRixApp)Application.Current;
                // A new options window opens only when both SearchSites and FormatEndings exist
                // and hold at least one entry; otherwise an information message is shown with this
                // window as its first argument.
                if (app.SearchSites != null && app.SearchSites.Count >= 1 && app.FormatEndings != null && app.FormatEndings.Count >= 1)
                {
                    TelraRix.Extension.WindowExtension.Show(new OptionsWindow(), null);
                }
                else
                {
                    MessageWindow.Show(this, TelraRix.TrackerData.DecodeString6(2142990229), TelraRix.TrackerData.DecodeString(1703543900), MessageBoxImage.Information, null, null, null, null, null, false);
                }
            }

            e.Handled = true;
        }

        /// <summary>
        /// Shares TelraRix101Url with NavigateHomePage, so the status-page command is disabled when
        /// that URL is null or empty.
        /// </summary>
        private void CanExecuteStatusPage(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.TelraRix101Url))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void OpenHomePageExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Both arguments are null, so NavigateHomePage skips its Handled step and this handler
            // sets Handled afterwards.
            NavigateHomePage(null, null);
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void NavigateHomePage(object sender, System.Windows.RoutedEventArgs e)
        {
            // The home page and the status-page CanExecute share TelraRix101Url, so the link
            // is only reachable from the command when it is configured.
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.TelraRix101Url);

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Same rule as the status page: a null or empty FaqUrl disables the command.
        /// </summary>
        private void CanExecuteFaq(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.FaqUrl))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void OpenFaqExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Called with null arguments, so Handled is set here rather than inside NavigateFaq.
            NavigateFaq(null, null);
            e.Handled = true;
        }

        /// <summary>
        /// The RoutedEventArgs signature lets this method serve directly as a Click handler, where
        /// e is non-null and gets marked handled.
        /// </summary>
        private void NavigateFaq(object sender, System.Windows.RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.FaqUrl);

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The help command is enabled only when HelpUrl holds text.
        /// </summary>
        private void CanExecuteHelp(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.HelpUrl))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void OpenHelpExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Unlike the FAQ and bug-report commands, help opens its URL directly instead of going
            // through a Navigate method.
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.HelpUrl);
            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A null or empty BugReportUrl disables the bug-report command.
        /// </summary>
        private void CanExecuteBugReport(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.BugReportUrl))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void OpenBugReportExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // This window is passed as sender, but NavigateBugReport does not read sender; the
            // null arguments leave Handled to this handler.
            NavigateBugReport(this, null);
            e.Handled = true;
        }

        private void NavigateBugReport(object sender, System.Windows.RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.BugReportUrl);

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A null or empty FeatureRequestUrl disables the feature-request command.
        /// </summary>
        private void CanExecuteFeatureRequest(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(TelraRix.Properties.Settings.Default.FeatureRequestUrl))
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
            e.Handled = true;
        }

        private void OpenFeatureRequestExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            // Follows the bug-report pattern: delegate with null arguments, then mark the command
            // handled here.
            NavigateFeatureRequest(this, null);
            e.Handled = true;
        }

        private void NavigateFeatureRequest(object sender, System.Windows.RoutedEventArgs e)
        {
            AppActions.OpenPageInBrowser(TelraRix.Properties.Settings.Default.FeatureRequestUrl);

            if (e != null)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A shared always-true CanExecute for commands that need no precondition.
        /// </summary>
        private void CanExecuteEnabledCommand(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Single-instance pattern: an open SubscriptionDialog is activated; otherwise a new one is
        /// shown through WindowExtension.Show.
        /// </summary>
        private void OpenSupportWindowExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            bool found = false;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is SubscriptionDialog)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }

            if (!found)
            {
                TelraRix.Extension.WindowExtension.Show(new SubscriptionDialog(), null);
            }

            e.Handled = true;
        }

        private void CanExecuteSupportWindow(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Uses the same lookup as the support command, but for SubscriptionWindow, so the about
        /// command and the support command open different window types.
        /// </summary>
        private void OpenAboutWindowExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            bool found = false;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is SubscriptionWindow)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }

            if (!found)
            {
                TelraRix.Extension.WindowExtension.Show(new SubscriptionWindow(), null);
            }

            e.Handled = true;
        }

        private void CanExecuteAboutWindow(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// An open EventLogWindow is reused, so repeated commands do not stack log windows.
        /// </summary>
        private void OpenEventLogExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            bool found = false;
            foreach (Window window in Application.Current.Windows)
            {
                if (window is EventLogWindow)
                {
                    found = true;
                    window.Activate();
                    break;
                }
            }

            if (!found)
            {
                EventLogWindow logWindow = new EventLogWindow();
                TelraRix.Extension.WindowExtension.Show(logWindow, null);
            }

            e.Handled = true;
        }

        /// <summary>
        /// Click handler that brings all windows forward through ActivateAllWindows; the null check
        /// allows direct calls.
        /// </summary>
        private void OnShowAllWindowsClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ActivateAllWindows();
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void CanExecuteRefreshRover(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Command route for the update check; it calls StartUpdateCheck with the same arguments as
        /// the Click route below.
        /// </summary>
        private void CheckAppUpdateExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            StartUpdateCheck(true, this);
            e.Handled = true;
        }

        /// <summary>
        /// Click route for the update check; unlike the command route, it tolerates a null e.
        /// </summary>
        private void OnCheckAppUpdateClick(object sender, System.Windows.RoutedEventArgs e)
        {
            StartUpdateCheck(true, this);
            if (e != null)
            {
                e.Handled = true;
            }
        }

        private void CanExecuteAccount(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
            e.Handled = true;
        }

        /// <summary>
        /// Calls CheckForUpdates with this window and the listed flags, a separate path from
        /// StartUpdateCheck.
        /// </summary>
        private void ShowUpdateExecuted(object sender, System.Windows.Input.ExecutedRoutedEventArgs e)
        {
            CheckForUpdates(true, this, null, true, null);
            e.Handled = true;
        }
    }
}
