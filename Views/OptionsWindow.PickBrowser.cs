/*
 * Lets the user choose an executable for a given browser and keeps the private-mode checkbox in
 * step with the browser selection. PickFile sets up a single-file open dialog and gives it a title
 * for the browser. It accepts the chosen path when it passes a per-browser suffix test or when the
 * user confirms it in a yes/no prompt, and it reopens the picker when the user declines.
 * OnBrowserChanged handles selection changes in BrowserComboBox. It enables or disables
 * PrivateModeCheckBox, using the saved PrivateMode setting to decide whether to tick it.
 */
using System.Windows.Controls;
using Ookii.Dialogs.Wpf;
using TelraRix;

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow
    {
        /// <summary>
        /// Returns an accepted path, or the decoded fallback string from the final return when the
        /// dialog is cancelled or the browser value matches no case.
        /// </summary>
        private string PickFile(Browsers browser)
        {
            // A new dialog is created on every call, including each recursive retry, so the setup
            // steps below run again each time.
            VistaOpenFileDialog dialog = new VistaOpenFileDialog();
            TelraRix.ChangePassword.SetFileDialogFilter(dialog, TelraRix.TrackerData.DecodeString6(2142990041), 383, 286);
            TelraRix.RegisterLogIn.SetMultiselect(dialog, false, 93, 83);
            DateTimeToStringConverter2.SetDialogPath(dialog, AppActions.GetHomeVariable(), 365, 284);
            TelraRix.Properties.Resources.SetCheckFileExists(dialog, true, 241, 237);
            EventLevelToIconConverter.SetCheckPathExists(dialog, true, 324, 310);

            // Chrome, Firefox and Safari follow one pattern: they test the folder that holds the
            // chosen file against a decoded suffix and ask the user when the test fails.
            switch (browser)
            {
                case Browsers.Chrome:
                    TelraRix.DefinitionManager.SetDialogTitle(dialog, TelraRix.TrackerData.DecodeString2(306486726), 761, 704);
                    if (dialog.ShowDialog() == true)
                    {
                        // Passes only when the parent directory of the chosen file ends with the
                        // decoded suffix; a file picked from any other folder falls through to the
                        // confirmation prompt.
                        if (TelraRix.UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(TelraRix.TorrentData.GetFileName(dialog, 789, 794), 770, 789), TelraRix.TrackerData.DecryptString2(1140769465), 189, 154))
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 818, 829);
                        }
                        // The prompt text joins a decoded prefix, the chosen path and a decoded
                        // suffix. No is the default result, so only an explicit Yes accepts the
                        // unmatched file.
                        if (MessageWindow.ShowDialog(this, MainPanel.JoinThree(TelraRix.TrackerData.DecryptString2(1140769414), TelraRix.TorrentData.GetFileName(dialog, 360, 359), TelraRix.TrackerData.DecryptString4(481312086), 831, 870), TelraRix.TrackerData.DecryptString4(481312087), System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxResult.No, null, null, null, false) == MessageResult.Yes)
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 903, 904);
                        }
                        // Declining reopens the picker by calling this method again, and the
                        // nested result is returned as it is; each refusal adds one stack frame
                        // until the user accepts or cancels.
                        return PickFile(browser);
                    }
                    // Reached only when the dialog is not confirmed, which leads to the fallback
                    // return at the end.
                    break;
                case Browsers.Firefox:
                    TelraRix.DefinitionManager.SetDialogTitle(dialog, TelraRix.TrackerData.DecodeString5(30271783), 581, 636);
                    if (dialog.ShowDialog() == true)
                    {
                        if (TelraRix.UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(TelraRix.TorrentData.GetFileName(dialog, 869, 874), 148, 131), TelraRix.TrackerData.DecodeString4(1906302210), 61, 26))
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 438, 441);
                        }
                        if (MessageWindow.ShowDialog(this, MainPanel.JoinThree(TelraRix.TrackerData.DecodeString4(1906302209), TelraRix.TorrentData.GetFileName(dialog, 524, 515), TelraRix.TrackerData.DecryptString(747579650), 896, 985), TelraRix.TrackerData.DecryptString(747579651), System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxResult.No, null, null, null, false) == MessageResult.Yes)
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 855, 856);
                        }
                        return PickFile(browser);
                    }
                    break;
                case Browsers.Safari:
                    TelraRix.DefinitionManager.SetDialogTitle(dialog, TelraRix.TrackerData.DecodeString2(306486727), 743, 734);
                    if (dialog.ShowDialog() == true)
                    {
                        if (TelraRix.UpdateProgress.EndsWithSafe(SubscriptionDialog.GetParentDirectory(TelraRix.TorrentData.GetFileName(dialog, 340, 347), 107, 124), TelraRix.TrackerData.DecryptString4(481312084), 343, 368))
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 33, 46);
                        }
                        if (MessageWindow.ShowDialog(this, MainPanel.JoinThree(TelraRix.TrackerData.DecryptString4(481312085), TelraRix.TorrentData.GetFileName(dialog, 395, 388), TelraRix.TrackerData.DecodeString6(2142990040), 107, 50), TelraRix.TrackerData.DecodeString6(2142990043), System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxResult.No, null, null, null, false) == MessageResult.Yes)
                        {
                            return TelraRix.TorrentData.GetFileName(dialog, 680, 679);
                        }
                        return PickFile(browser);
                    }
                    break;
                case Browsers.Opera:
                    TelraRix.DefinitionManager.SetDialogTitle(dialog, TelraRix.TrackerData.DecodeString3(361327402), 635, 578);
                    if (dialog.ShowDialog() == true)
                    {
                        // Opera runs the same parent-directory test through SafeEndsWith and
                        // returns dialog.FileName directly rather than calling GetFileName again.
                        if (TelraRix.Extension.StringExtension.SafeEndsWith(SubscriptionDialog.GetParentDirectory(TelraRix.TorrentData.GetFileName(dialog, 578, 589), 701, 682), TelraRix.TrackerData.DecodeString(1703544096)))
                        {
                            return dialog.FileName;
                        }
                        // Here the prompt is built by plain string concatenation instead of
                        // JoinThree, with the same prefix, path and suffix layout.
                        if (MessageWindow.ShowDialog(this, TelraRix.TrackerData.DecodeString(1703544097) + dialog.FileName + TelraRix.TrackerData.DecodeString2(306486744), TelraRix.TrackerData.DecodeString2(306486745), System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxResult.No, null, null, null, false) == MessageResult.Yes)
                        {
                            return dialog.FileName;
                        }
                        return PickFile(browser);
                    }
                    break;
                case Browsers.IE:
                    dialog.Title = TelraRix.TrackerData.DecryptString2(1140769415);
                    if (dialog.ShowDialog() == true)
                    {
                        // IE differs from the other cases: it tests the lower-cased full file name
                        // against the suffix, not the parent directory.
                        if (TelraRix.Extension.StringExtension.SafeEndsWith(TelraRix.Extension.StringExtension.SafeToLower(dialog.FileName), TelraRix.TrackerData.DecryptString2(1140769412)))
                        {
                            return dialog.FileName;
                        }
                        if (MessageWindow.ShowDialog(this, TelraRix.TrackerData.DecryptString2(1140769413) + dialog.FileName + TelraRix.TrackerData.DecryptString4(481312082), TelraRix.TrackerData.DecryptString4(481312083), System.Windows.MessageBoxImage.Question, System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxResult.No, null, null, null, false) == MessageResult.Yes)
                        {
                            return dialog.FileName;
                        }
                        return PickFile(browser);
                    }
                    break;
            }
            // The fallback for a cancelled dialog and for any browser value that has no case
            // above.
            return TelraRix.TrackerData.DecodeString(1703544081);
        }

        /// <summary>
        /// Whenever the selected browser changes, turns the private-mode option on or off so that
        /// it only applies to a real selection that passes the text test.
        /// </summary>
        private void OnBrowserChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1 means nothing is selected, and the && short-circuit means the
            // selected item is not read in that case. The item's text must also differ from a
            // decoded string for the checkbox to be enabled.
            if (DateTimeToStringConverter2.GetSelectedIndex(BrowserComboBox, 655, 692) > -1
                && TelraRix.FilterItem.IsTextDifferent((string)TelraRix.RoverData.GetSelectedItem(BrowserComboBox, 178, 202), TelraRix.TrackerData.DecryptString(747579676), 2, 38))
            {
                RoverWindow.SetElementEnabled(PrivateModeCheckBox, true, 29, 121);
                // The saved setting can only tick the box. When PrivateMode is false, whatever
                // check state the box already has stays unchanged.
                if (TelraRix.Properties.Settings.Default.PrivateMode)
                {
                    PrivateModeCheckBox.IsChecked = true;
                }
                return;
            }
            // Disabling the box also clears its tick, so a ticked but disabled box is never left
            // behind after the selection fails the test.
            PrivateModeCheckBox.IsEnabled = false;
            PrivateModeCheckBox.IsChecked = false;
        }
    }
}
