/*
 * Event handlers for the options window's update controls and text boxes. Toggling the update
 * checkboxes turns dependent controls on or off, and unchecking clears their values, so a disabled
 * schedule leaves the day box empty. Numeric and keyword boxes rewrite their own text on every
 * change, then put the caret back using the text that followed it before the rewrite. Number boxes
 * left empty when they lose focus get their stored setting back. The update buttons hand off to
 * the main window, and the browse button sends the folder box's text through a folder picker.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using TelraRix;



namespace Views
{
    /// <summary>
    /// Interaction logic for OptionsWindow.xaml
    /// </summary>
    public partial class OptionsWindow : SizeRestoringWindow
    {
        /// <summary>
        /// When stable-version checks are turned off, each dependent control is disabled and
        /// unchecked or cleared, so nothing below it stays on by itself. Turning it back on
        /// re-enables only the two checkboxes and leaves the day box to OnUpdateIntervalChecked.
        /// </summary>
        private void OnAutoUpdateCheckChanged(object sender, RoutedEventArgs e)
        {
            if (CheckForStableVersionsCheck.IsChecked ?? false)
            {
                RoverWindow.SetElementEnabled(CheckForBetaVersionsCheck, true, 467, 439);
                RoverWindow.SetElementEnabled(CheckForAppUpdatesOnScheduleCheck, true, 4, 96);
            }
            else
            {
                RoverWindow.SetElementEnabled(CheckForBetaVersionsCheck, false, 22, 114);
                CheckForBetaVersionsCheck.IsChecked = false;
                RoverWindow.SetElementEnabled(CheckForAppUpdatesOnScheduleCheck, false, 888, 796);
                CheckForAppUpdatesOnScheduleCheck.IsChecked = false;

                // The day box is switched off through IsEnabled directly and emptied, matching the
                // state OnUpdateIntervalChecked sets when the schedule is off.
                CheckForAppUpdatesEveryXDaysBox.IsEnabled = false;
                CheckForAppUpdatesEveryXDaysBox.Text = "";
            }
        }

        /// <summary>
        /// Keeps the day box in step with the schedule checkbox. When checked, it is enabled and
        /// passed the saved CheckForAppUpdatesEveryXDays value; otherwise it is disabled and
        /// emptied.
        /// </summary>
        private void OnUpdateIntervalChecked(object sender, RoutedEventArgs e)
        {
            if ((CheckForAppUpdatesOnScheduleCheck.IsChecked ?? false))
            {
                RoverWindow.SetElementEnabled(CheckForAppUpdatesEveryXDaysBox, true, 395, 495);
                HoverBubbleAdorner.SetText(CheckForAppUpdatesEveryXDaysBox, TelraRix.Properties.Settings.Default.CheckForAppUpdatesEveryXDays.ToString(), 855, 778);
            }
            else
            {
                RoverWindow.SetElementEnabled(CheckForAppUpdatesEveryXDaysBox, false, 439, 467);
                CheckForAppUpdatesEveryXDaysBox.Text = "";
            }
        }
        /// <summary>
        /// Looks up the current application's main window, casts it to MainWindow2 and starts the
        /// app update check there, passing true and this window.
        /// </summary>
        private void OnCheckAppUpdatesNowClick(object sender, RoutedEventArgs e)
        {
            (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(406, 392), 275, 289) as MainWindow2).StartUpdateCheck(true, this);
        }

        /// <summary>
        /// Uses the same main-window lookup as the app update button, but calls CheckForUpdates
        /// with true, this window, null, true and null.
        /// </summary>
        private void OnCheckDefinitionUpdatesNowClick(object sender, RoutedEventArgs e)
        {
            (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(383, 353), 173, 159) as MainWindow2).CheckForUpdates(true, this, null, true, null);
        }

        private void OnDownloadFolderBrowseClick(object sender, RoutedEventArgs e)
        {
            // The folder box's current text goes to the picker, and whatever the picker returns
            // replaces that text.
            DownloadDirectoryBox.Text = AppActions.PickFolder(PortableSettingsProvider.GetText(DownloadDirectoryBox, 437, 427));
        }

        //OnLoad Text
        private void OnNumberBoxLostFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox;

            // textBox is assigned inside the GetText call, so it is null when sender is not a
            // TextBox, and then it matches none of the branches below.
            if (TelraRix.Properties.Resources.IsStringEmpty(PortableSettingsProvider.GetText(textBox = sender as TextBox, 302, 304), 304, 268))
            {
                // A box left empty gets its stored setting back, and boxes not listed here stay
                // empty. The first fifteen cases pass the value to HoverBubbleAdorner.SetText,
                // while the last four assign Text directly.
                if (textBox == AutoActionManualPointLimitBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString(), 682, 759);
                }
                else if (textBox == AutoActionManualPointLimitQuickBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.AutoActionManualPointLimitQuick.ToString(), 638, 547);
                }
                else if (textBox == NewLessThanXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.NewLessThanXHours.ToString(), 438, 491);
                }
                else if (textBox == CurrentLessThanXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.CurrentLessThanXHours.ToString(), 491, 438);
                }
                else if (textBox == LateLessThanXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.LateLessThanXHours.ToString(), 913, 972);
                }
                else if (textBox == NewSearchEveryXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.NewSearchEveryXHours.ToString(), 579, 542);
                }
                else if (textBox == CurrentSearchEveryXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.CurrentSearchEveryXHours.ToString(), 388, 473);
                }
                else if (textBox == LateSearchEveryXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.LateSearchEveryXHours.ToString(), 152, 197);
                }
                else if (textBox == VeryLateSearchEveryXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.VeryLateSearchEveryXHours.ToString(), 316, 353);
                }
                else if (textBox == FinishedSearchEveryXHoursBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.FinishedSearchEveryXHours.ToString(), 493, 432);
                }
                else if (textBox == RemoveThresholdTextBox)
                {
                    // RemoveThresholdTextBox is restored from RemoveTorrentsLessThanX, although
                    // the two names differ.
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.RemoveTorrentsLessThanX.ToString(), 709, 664);
                }
                else if (textBox == CheckForAppUpdatesEveryXDaysBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.CheckForAppUpdatesEveryXDays.ToString(), 330, 279);
                }
                else if (textBox == CheckForDefinitionUpdatesEveryXDaysBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString(), 740, 697);
                }
                else if (textBox == SearchTimeoutBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.SearchTimeout.ToString(), 569, 612);
                }
                else if (textBox == SearchTimeoutAddSecondsBox)
                {
                    HoverBubbleAdorner.SetText(textBox, TelraRix.Properties.Settings.Default.SearchTimeoutAddSeconds.ToString(), 35, 126);
                }
                else if (textBox == DownloadTimeoutBox)
                {
                    textBox.Text = TelraRix.Properties.Settings.Default.DownloadTimeout.ToString();
                }
                else if (textBox == DownloadTimeoutAddSecondsBox)
                {
                    textBox.Text = TelraRix.Properties.Settings.Default.DownloadTimeoutAddSeconds.ToString();
                }
                else if (textBox == PassLimitBox)
                {
                    textBox.Text = TelraRix.Properties.Settings.Default.PassLimit.ToString();
                }
                else if (textBox == MinManualActionLimitBox)
                {
                    textBox.Text = TelraRix.Properties.Settings.Default.MinManualActionLimit.ToString();
                }
            }
        }

        private void OnIntegerTextChanged(object sender, TextChangedEventArgs e)
        {
            // tail holds the text from the caret onward. It is read before the rewrite below so
            // the caret can be found again afterward.
            string tail = SearchSiteIconConverter.SubstringFrom(PortableSettingsProvider.GetText(sender as TextBox, 874, 884), EventLevelToIconConverter.GetSelectionStart(sender as TextBox, 796, 849), 342, 353);

            HoverBubbleAdorner.SetText(sender as TextBox, TrayNotification.ReplaceWithPattern(PortableSettingsProvider.GetText(sender as TextBox, 1011, 1005), TrackerData.DecryptString4(481312091), string.Empty, 191, 137), 13, 80);

            (sender as TextBox).SelectionStart = TelraRix.Properties.Resources.IsStringEmpty(tail, 180, 136) ? PortableSettingsProvider.GetText(sender as TextBox, 108, 114).Length : RoverPanel.FindLastIndexOf(PortableSettingsProvider.GetText(sender as TextBox, 480, 510), tail, 974, 1009);

            // Both hint texts repeat whatever is currently typed into MinManualActionLimitBox.
            // They change on each keystroke, including while the box is empty.
            if (sender == MinManualActionLimitBox)
            {
                PointLimitHintText.Text = "You must enter a setting of at least " + MinManualActionLimitBox.Text + " minutes here.";
                HintTextBlock.Text = "You must enter a setting of at least " + MinManualActionLimitBox.Text + " minutes here.";
            }
        }

        private void OnDecimalTextChanged(object sender, TextChangedEventArgs e)
        {
            // The separator comes from the number format of the current thread's culture, so the
            // accepted separator follows the regional settings.
            string separator = TelraRix.Properties.Resources.GetDecimalSeparator(GetNumberFormat(DateTimeToStringConverter2.GetCurrentCulture(Alert.GetCurrentThread(635, 570), 867, 843), 712, 751), 115, 123);
            string tail = SearchSiteIconConverter.SubstringFrom(PortableSettingsProvider.GetText(sender as TextBox, 894, 864), EventLevelToIconConverter.GetSelectionStart(sender as TextBox, 371, 318), 425, 414);
            int index;
            int caret;

            // The rewrite pattern is built by joining two stored strings around the culture
            // separator, so the separator is part of the pattern passed to ReplaceWithPattern.
            HoverBubbleAdorner.SetText(sender as TextBox, TrayNotification.ReplaceWithPattern(PortableSettingsProvider.GetText(sender as TextBox, 610, 636), MainPanel.JoinThree(TrackerData.DecodeString5(30271787), separator, TrackerData.DecryptString3(1354512483), 855, 782), string.Empty, 449, 503), 249, 164);

            // caret is fixed here from tail, before the loop. The loop only adjusts this saved
            // value and never rereads it from SelectionStart.
            if (TelraRix.Properties.Resources.IsStringEmpty(tail, 328, 372))
            {
                caret = DoubleToStringConverter.GetStringLength(PortableSettingsProvider.GetText(sender as TextBox, 424, 438), 311, 299);
            }
            else
            {
                caret = RoverPanel.FindLastIndexOf(PortableSettingsProvider.GetText(sender as TextBox, 246, 232), tail, 447, 384);
            }

            // Runs while the separator appears more than once. Each pass removes one occurrence,
            // so the loop ends with at most one left.
            while ((sender as TextBox).Text.IndexOf(separator) != (sender as TextBox).Text.LastIndexOf(separator))
            {
                // If the caret sits one past the index FindSubstringIndex returns for the
                // separator, the last separator is dropped. Otherwise the first one is dropped, so
                // which copy survives depends on where the caret is.
                if (EventLevelToIconConverter.GetSelectionStart(sender as TextBox, 433, 508) == CommentData.FindSubstringIndex(PortableSettingsProvider.GetText(sender as TextBox, 14, 16), separator, 385, 428) + 1)
                {
                    (sender as TextBox).Text = (sender as TextBox).Text.Remove((sender as TextBox).Text.LastIndexOf(separator), 1);
                }
                else
                {
                    // Example: "12.5." with caret 5 gives IndexOf 2. The text becomes "125.", and
                    // caret, being past index 2, drops to 4 so it stays after the same characters.
                    index = (sender as TextBox).Text.IndexOf(separator);
                    (sender as TextBox).Text = (sender as TextBox).Text.Remove(index, 1);

                    // Only a removal before the caret shifts it. A removal at or after the caret
                    // leaves it pointing at the same characters.
                    if (index < caret)
                    {
                        caret--;
                    }
                }
            }

            (sender as TextBox).SelectionStart = caret;
        }

        /// <summary>
        /// Uses the same caret-preserving rewrite as OnIntegerTextChanged, with a different stored
        /// pattern, and places the caret with standard string Length and LastIndexOf.
        /// </summary>
        private void OnFilterKeywordsTextChanged(object sender, TextChangedEventArgs e)
        {
            string tail = SearchSiteIconConverter.SubstringFrom(PortableSettingsProvider.GetText(sender as TextBox, 335, 337), EventLevelToIconConverter.GetSelectionStart(sender as TextBox, 656, 733), 214, 225);

            HoverBubbleAdorner.SetText(sender as TextBox, TrayNotification.ReplaceWithPattern(PortableSettingsProvider.GetText(sender as TextBox, 957, 931), TrackerData.DecodeString5(30271786), string.Empty, 541, 555), 594, 527);

            (sender as TextBox).SelectionStart = string.IsNullOrEmpty(tail) ? (sender as TextBox).Text.Length : (sender as TextBox).Text.LastIndexOf(tail);
        }
    }
}
