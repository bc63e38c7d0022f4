/*
 * Dialog that takes the old password and a new one entered twice, checks the entries locally,
 * sends a change request to a service and reacts to the reply. The command's can-execute handler
 * allows submission only when all three boxes are filled. The execute handler checks that the new
 * and confirm entries match, disables the submit button, serializes the request and sends it with
 * a callback. That callback hands its work to the dispatcher, turns the response into a message
 * and re-enables the button. The static helpers at the end do single property reads, writes or
 * concatenation, and only the dialog-filter helper reads its two int parameters.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using TelraRix.Definition;
using System.Windows.Input;
using System.Windows.Threading;
using TelraRix.SVC;
using TelraRix.Extension;
using Views;

namespace TelraRix
{
    public partial class ChangePassword : SizeRestoringWindow
    {
        public ChangePassword()
            : base(SizeToContent.Height, false, false)
        {
            AppActions.LogUiEvent("ChangePassword()", null);
            InitializeComponent();

            Icon = AppActions.LoadDefaultImage();

            // Focus is queued at Loaded priority so it runs once the window has loaded; without a
            // running Application nothing is queued.
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new Action(FocusOldPasswordBox), DispatcherPriority.Loaded);

            // Escape closes the dialog without sending anything.
            KeyUp += (o, e) => { if (e.Key == Key.Escape) Close(); };
        }

        private void FocusOldPasswordBox()
        {
            if (Application.Current != null && Application.Current.MainWindow != null)
                this.OldPasswordBox.Focus();
        }

        private void CanCommandChangePassword(object sender, CanExecuteRoutedEventArgs e)
        {
            // Only null or empty is rejected here; length and complexity rules are enforced by the
            // service and come back as response codes.
            if (string.IsNullOrEmpty(this.OldPasswordBox.Password) ||
                string.IsNullOrEmpty(this.NewPasswordBox.Password) ||
                string.IsNullOrEmpty(this.ConfirmPasswordBox.Password))
                e.CanExecute = false;
            else
                e.CanExecute = true;

            // Marking the query handled stops it routing further up the tree.
            e.Handled = true;
        }

        private void CommandChangePassword(object sender, ExecutedRoutedEventArgs e)
        {
            // string.Equals compares ordinally, so entries that differ only in case count as a
            // mismatch and nothing is sent.
            if (!this.NewPasswordBox.Password.Equals(this.ConfirmPasswordBox.Password))
            {
                MessageWindow.ShowDialog(this, "Password don't match. Please make sure they are the same and try again.", "ERROR", MessageBoxImage.Warning, null, null, null, null, null, false);
                return;
            }

            // Disabled so a second request cannot be sent while one is pending;
            // ChangePasswordCompleted turns it back on.
            this.SubmitButton.IsEnabled = false;

            ChangePasswordRequest cpr = new ChangePasswordRequest();
            // The user id is taken from the application's TotalBytes value.
            cpr.UserId = ((TelraRixApp)Application.Current).TotalBytes;

            cpr.OldPassword = this.OldPasswordBox.Password;
            cpr.NewPassword = this.NewPasswordBox.Password;

            string data = cpr.SerializeToString();
            
            Services.SendMessage("ChangePassword", data, new SendMessageCallback(ChangePasswordCompleted));
        }

        private void ChangePasswordCompleted(string data, Exception ex)
        {
            // Returns early if the application has shut down, before anything is queued on a
            // dispatcher.
            if (Application.Current == null)
                return;

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // Checked again because the application can close between queuing and running this
                // action.
                if (Application.Current == null || Application.Current.MainWindow == null)
                    return;

                if (ex == null)
                {
                    ChangePasswordResponse cpr = data.DeserializeFromString<ChangePasswordResponse>();
                    // Failed and the two policy codes keep the window open so the user can retry;
                    // Success closes it after the message; any other code goes to
                    // ChangePasswordFailed with no exception.
                    if (cpr.Response == ChangePasswordResponses.Failed)
                        MessageWindow.ShowDialog(this, Properties.Resources.ChangePassword_ChangeFailed, "ERROR", MessageBoxImage.Warning, null, null, null, null, null, false);
                    else if (cpr.Response == ChangePasswordResponses.PasswordTooShort)
                        MessageWindow.ShowDialog(this, Properties.Resources.ChangePassword_PasswordsTooShort, "ERROR", MessageBoxImage.Information, null, null, null, null, null, false);
                    else if (cpr.Response == ChangePasswordResponses.PasswordNotComplexEnough)
                        MessageWindow.ShowDialog(this, Properties.Resources.ChangePassword_PasswordsNotComplexEnough, "ERROR", MessageBoxImage.Information, null, null, null, null, null, false);
                    else if (cpr.Response == ChangePasswordResponses.Success)
                    {
                        MessageWindow.ShowDialog(this, Properties.Resources.ChangePassword_Success, "CHANGE PASSWORD", MessageBoxImage.Information, null, null, null, null, null, false);
                        this.Close();
                    }
                    else
                        ChangePasswordFailed(null);
                }
                else
                {
                    ChangePasswordFailed(ex);
                }

                // Runs on every path, including after the window was closed by Success or
                // ChangePasswordFailed.
                this.SubmitButton.IsEnabled = true;
            }), null);
        }

        /// <summary>
        /// Raises error event 13001 carrying the exception (null for an unrecognised response
        /// code), shows a warning and closes the dialog.
        /// </summary>
        public void ChangePasswordFailed(Exception Ex)
        {
            AppActions.DispatchEvent(new Event(13001, AMessage.Exception, EventLevels.Error, CText.ChangePasswordError, "Change password failed", null, Ex, null, null, CText.ChangePasswordFailed, null), true, false, true);
            MessageWindow.ShowDialog(this, Properties.Resources.ChangePassword_Failed, "ERROR", MessageBoxImage.Warning, null, null, null, null, null, false);
            this.Close();
        }

        internal static string ConcatStrings(string first, string second, int key1, int key2)
        {
            return string.Concat(first, second);
        }

        internal static int GetCollectionCount(global::System.Windows.Controls.ItemCollection items, int key1, int key2)
        {
            return items.Count;
        }

        internal static global::System.Windows.Media.ImageSource GetSiteIcon(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.Icon;
        }

        internal static void SetFileDialogFilter(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, string filter, int key1, int key2)
        {
            // The result of key1 XOR key2 picks the property: when it equals 98 (for example 100
            // and 6), the value goes to DefaultExt; otherwise it goes to Filter.
            if ((key1 ^ key2) == 98) dialog.DefaultExt = filter; else dialog.Filter = filter;
        }

        internal static void SetMotherboard(global::TelraRix.Definition.CheckForDefinitionUpdatesRequest request, string motherboard, int key1, int key2)
        {
            request.Mobo = motherboard;
        }

        internal static void SetRequestTimeout(global::System.Net.WebRequest request, int timeout, int key1, int key2)
        {
            request.Timeout = timeout;
        }
    }
}
