/*
 * Two text-box handlers for the search filter window: one rewrites a box's text on every change
 * while keeping the caret before the same trailing text, and the other refills an empty, enabled
 * limit box from saved settings when it loses focus.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Views
{
    /// <summary>
    /// Interaction logic for SearchFilterWindow.xaml
    /// </summary>
    public partial class SearchFilterWindow : MainWindow5
    {

        private void OnNumericTextChanged(object sender, TextChangedEventArgs e)
        {
            if (sender == SeasonTextBox)
            {
                // If the season box's text matches either comparison string, the handler returns
                // at once, so neither the rewrite nor the checkbox update runs.
                if (TelraRix.FilterItem.AreStringsEqual(TelraRix.PortableSettingsProvider.GetText(SeasonTextBox, 992, 1022), TelraRix.TrackerData.DecodeString(1703544277), 143, 194) || TelraRix.FilterItem.AreStringsEqual(TelraRix.PortableSettingsProvider.GetText(SeasonTextBox, 47, 49), TelraRix.TrackerData.DecryptString2(1140769395), 522, 583))
                {
                    return;
                }
            }
            // Keeps the text after the caret, so the caret can be placed just before that text
            // once matches are removed. For example, if the new text is "123" and the kept tail is
            // "3", the caret goes to index 2.
            string tail = SearchSiteIconConverter.SubstringFrom(TelraRix.PortableSettingsProvider.GetText(sender as TextBox, 333, 339), EventLevelToIconConverter.GetSelectionStart(sender as TextBox, 74, 7), 724, 739);
            HoverBubbleAdorner.SetText(sender as TextBox, TelraRix.TrayNotification.ReplaceWithPattern(TelraRix.PortableSettingsProvider.GetText(sender as TextBox, 431, 433), TelraRix.TrackerData.DecodeString2(306486531), string.Empty, 624, 582), 855, 778);
            (sender as TextBox).SelectionStart = TelraRix.Properties.Resources.IsStringEmpty(tail, 692, 648) ? (sender as TextBox).Text.Length : (sender as TextBox).Text.LastIndexOf(tail);
            if (sender == SeasonTextBox)
            {
                if (!string.IsNullOrEmpty(SeasonTextBox.Text))
                {
                    // The type test also skips a null box.
                    if (exclusiveFormatBox is CheckBox)
                    {
                        exclusiveFormatBox.IsChecked = false;
                    }
                }
            }
        }
        private void OnManualActionLimitLostFocus(object sender, RoutedEventArgs e)
        {
            if ((sender as TextBox) == ManualActionLimitTextBox)
            {
                if (RoverPanel.IsElementEnabled(ManualActionLimitTextBox, 191, 128))
                {
                    // An empty box falls back to the saved manual limit, so it is not left blank.
                    if (TelraRix.Properties.Resources.IsStringEmpty(TelraRix.PortableSettingsProvider.GetText(ManualActionLimitTextBox, 425, 439), 27, 39))
                    {
                        ManualActionLimitTextBox.Text = TelraRix.Properties.Settings.Default.AutoActionManualPointLimit.ToString();
                    }
                }
            }
        }
    }
}
