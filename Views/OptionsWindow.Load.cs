/*
 * Fills the options window's controls from Settings.Default when LoadSettings runs, and handles OK
 * and Apply, which both call SaveSettings with different flags, only OK then closing the window.
 * Most controls take one stored setting each. A few differ: the start-with-Windows box reflects
 * app state or a shortcut on disk, the browser box reflects the installed browser list, and the
 * download directory may first be filled by AppActions.ApplyDownloadDirectory. Combo lists come
 * from AppActions, enum values or fixed arrays of TrackerData strings. Helper methods run partway
 * through to build source panels and format checkboxes.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using TelraRix;
using TelraRix.Properties;

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow
    {
        /// <summary>
        /// Copies stored settings into the window's controls in a fixed order. Any throw from a
        /// parse or cast partway through leaves the later controls unfilled.
        /// </summary>
        private void LoadSettings(object sender, RoutedEventArgs e)
        {
            // Logs the load as a UI event, naming it with a TrackerData string and passing null
            // for the second argument.
            AppActions.LogUiEvent(TrackerData.DecodeString(1703544102), null);

            // Without a running application or main window, the window closes before any control
            // is filled.
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                Close();
                return;
            }

            // Each hint is a TrackerData prefix, the current MinManualActionLimit, then a
            // TrackerData suffix. A limit of 5 gives prefix + "5" + suffix. The same value also
            // fills MinManualActionLimitBox further down.
            PointLimitHintText.Text = TrackerData.DecryptString2(1140769469) + Settings.Default.MinManualActionLimit + TrackerData.DecryptString2(1140769410);
            HintTextBlock.Text = TrackerData.DecryptString4(481312080) + Settings.Default.MinManualActionLimit + TrackerData.DecryptString4(481312023);

            // Each checkbox here mirrors one boolean setting of a similar name. OptionCheckBox09
            // carries ShowSearchInTooltip.
            SaveOnCloseCheck.IsChecked = Settings.Default.SaveOnClose;
            SaveOnRoverCheck.IsChecked = Settings.Default.SaveOnRover;
            SaveOnSearchCheck.IsChecked = Settings.Default.SaveOnSearch;
            SaveOnTorrentCheck.IsChecked = Settings.Default.SaveOnTorrent;
            MinimizeToTrayCheck.IsChecked = Settings.Default.MinimizeToTray;
            CloseToTrayCheck.IsChecked = Settings.Default.CloseToTray;
            AlwaysShowTrayCheck.IsChecked = Settings.Default.AlwaysShowTray;
            SingleClickTrayToOpenCheck.IsChecked = Settings.Default.SingleClickTrayToOpen;
            ShowRoversFileInTooltipCheck.IsChecked = Settings.Default.ShowRoversFileInTooltip;
            OptionCheckBox09.IsChecked = Settings.Default.ShowSearchInTooltip;
            ShowBalloonNotificationsCheck.IsChecked = Settings.Default.ShowBalloonNotifications;

            // The double-click action list comes from AppActions.TertiaryLookupKeys. A stored
            // value that is not in that list leaves this combo with no selection, since no
            // first-item fallback follows.
            FirstComboBox.ItemsSource = AppActions.TertiaryLookupKeys;
            FirstComboBox.SelectedItem = Settings.Default.TorrentDoubleClickAction;
            ShowQuickStartCheck.IsChecked = Settings.Default.ShowQuickStart;
            ShowGettingPreparedCheck.IsChecked = Settings.Default.ShowGettingPrepared;
            // The values TelraRixApp compares when it opens a file at start (App.xaml.cs); the empty
            // value, the default, leaves it to the last or recent file.
            TelraRixOpenCombo.ItemsSource = new[] { string.Empty, TrackerData.DecodeString4(1906302327), TrackerData.DecodeString4(1906302326) };
            TelraRixOpenCombo.SelectedValue = Settings.Default.TelraRixOpen;

            // The cast assumes Application.Current is a TelraRixApp; any other application
            // type throws here. When IsInitialized is true, the checkbox is disabled and cleared.
            // Otherwise it reflects whether the shortcut exists on disk, not a stored setting.
            if (((TelraRixApp)Application.Current).IsInitialized)
            {
                StartWithWindowsCheck.IsEnabled = false;
                StartWithWindowsCheck.IsChecked = false;
            }
            else
            {
                StartWithWindowsCheck.IsChecked = AppActions.ShortcutExists();
            }

            ConfirmOnExitCheck.IsChecked = Settings.Default.ConfirmOnExit;
            ConfirmOnDeleteRoverCheck.IsChecked = Settings.Default.ConfirmOnDeleteRover;
            OptionCheckBox15.IsChecked = Settings.Default.ConfirmOnDeleteRoverSearch;
            ConfirmOnUnfinishTorrentCheck.IsChecked = Settings.Default.ConfirmOnUnfinishTorrent;
            ShowRoversFileInTitleCheck.IsChecked = Settings.Default.ShowRoversFileInTitle;
            ShowSearchInTitleCheck.IsChecked = Settings.Default.ShowSearchInTitle;

            MultiSelectFiltersWOModifiersCheck.IsChecked = Settings.Default.MultiSelectFiltersWOModifiers;
            HighlightTorrentsCheck.IsChecked = Settings.Default.HighlightTorrents;
            HighlightTorrentsWeightedCheck.IsChecked = Settings.Default.HighlightTorrentsWeighted;
            OptionCheckBox18.IsChecked = Settings.Default.HighlightFiles;
            HighlightFilesWeightedCheck.IsChecked = Settings.Default.HighlightFilesWeighted;
            // Runs the jump-list handler directly with null sender and arguments, before the three
            // jump-list checkboxes below are set from their settings.
            OnJumpListCheckChanged(null, null);

            OptionCheckBox19.IsChecked = Settings.Default.ShowRecentTRFsInJumpList;
            OptionCheckBox20.IsChecked = Settings.Default.ShowFrequentTRFsInJumpList;
            ShowQuickLinkInJumpListCheck.IsChecked = Settings.Default.ShowQuickLinkInJumpList;

            // Mark and Alert cannot be chosen in either action combo. One collection is shared by
            // ActionQuickCombo and ActionCombo, so changing it changes both lists.
            ObservableCollection<Actions> selectableActions = new ObservableCollection<Actions>();
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
            {
                if (action != Actions.Mark && action != Actions.Alert)
                {
                    selectableActions.Add(action);
                }
            }

            QueueRoverQuickCheck.IsChecked = Settings.Default.QueueRoverQuick;
            AddToTopQuickCheck.IsChecked = Settings.Default.AddToTopQuick;

            ResolutionQuickCombo.ItemsSource = AppActions.SecondaryLookupKeys;
            ResolutionQuickCombo.SelectedItem = Settings.Default.ResolutionQuick;
            // A saved value that names no item (a fresh profile's "") selects the first, as the
            // browser list does, since saving needs a selection.
            if (ResolutionQuickCombo.SelectedIndex == -1) ResolutionQuickCombo.SelectedIndex = 0;

            ActionQuickCombo.ItemsSource = selectableActions;
            // Enum.Parse throws if ActionQuick names no Actions member. A stored Mark or Alert
            // parses but is not in selectableActions, so the combo shows nothing selected.
            ActionQuickCombo.SelectedItem = Enum.Parse(typeof(Actions), Settings.Default.ActionQuick);

            // Numeric settings reach their text boxes as plain ToString text.
            AutoActionManualPointLimitQuickBox.Text = Settings.Default.AutoActionManualPointLimitQuick.ToString();
            DownloadAllQuickCheck.IsChecked = Settings.Default.DownloadAllQuick;
            DontStopQuickCheck.IsChecked = Settings.Default.DontStopQuick;
            // Builds the sites panel once the quick-search settings above are in place.
            PopulateSitesPanel();
            BuildFourthFormatChecks();

            QueueRoverCheck.IsChecked = Settings.Default.QueueRover;
            AddToTopCheck.IsChecked = Settings.Default.AddToTop;

            LabelCombo.ItemsSource = AppActions.CategoryLabels;
            LabelCombo.SelectedItem = Settings.Default.Label;
            // Falls back to the first label the same way the resolution combos do when the stored
            // label is absent.
            if (LabelCombo.SelectedIndex == -1) LabelCombo.SelectedIndex = 0;

            ResolutionCombo.ItemsSource = AppActions.SecondaryLookupKeys;
            ResolutionCombo.SelectedItem = Settings.Default.Resolution;
            if (ResolutionCombo.SelectedIndex == -1) ResolutionCombo.SelectedIndex = 0;

            // Unlike the action combos, this list holds every HowOftens value. Enum.Parse throws
            // if HowOften names none of them.
            SelectorComboBox.ItemsSource = Enum.GetValues(typeof(HowOftens));
            SelectorComboBox.SelectedItem = Enum.Parse(typeof(HowOftens), Settings.Default.HowOften);

            ActionCombo.ItemsSource = selectableActions;
            // Shares selectableActions with ActionQuickCombo. The same parse rules apply to the
            // Action setting.
            ActionCombo.SelectedItem = Enum.Parse(typeof(Actions), Settings.Default.Action);

            AutoGenerateAutoActionPointLimitCheck.IsChecked = Settings.Default.AutoGenerateAutoActionPointLimit;
            AutoActionManualPointLimitBox.Text = Settings.Default.AutoActionManualPointLimit.ToString();

            DownloadAllCheck.IsChecked = Settings.Default.DownloadAll;
            DontStopCheck.IsChecked = Settings.Default.DontStop;
            PopulateSourcesPanel();
            // Applies the format selection with false, after PopulateSourcesPanel and before the
            // second and third format checkbox sets are built.
            ApplyFormatSelection(false);
            BuildSecondFormatChecks();
            BuildThirdFormatChecks();

            NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();

            // ConvertFromString accepts named colors or hex forms such as "#FF00FF00". Any other
            // string throws and stops the load here. A null result fails the cast to Color.
            WaitingColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorWaiting);
            NewColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorNew);
            CurrentColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorCurrent);
            LateColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorLate);
            VeryLateColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorVeryLate);
            FinishedColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorFinished);

            NewSearchEveryXHoursBox.Text = Settings.Default.NewSearchEveryXHours.ToString();
            CurrentSearchEveryXHoursBox.Text = Settings.Default.CurrentSearchEveryXHours.ToString();
            LateSearchEveryXHoursBox.Text = Settings.Default.LateSearchEveryXHours.ToString();
            VeryLateSearchEveryXHoursBox.Text = Settings.Default.VeryLateSearchEveryXHours.ToString();
            FinishedSearchEveryXHoursBox.Text = Settings.Default.FinishedSearchEveryXHours.ToString();

            PassLimitBox.Text = Settings.Default.PassLimit.ToString();
            SearchTimeoutBox.Text = Settings.Default.SearchTimeout.ToString();
            SearchTimeoutAddSecondsBox.Text = Settings.Default.SearchTimeoutAddSeconds.ToString();
            DownloadTimeoutBox.Text = Settings.Default.DownloadTimeout.ToString();
            DownloadTimeoutAddSecondsBox.Text = Settings.Default.DownloadTimeoutAddSeconds.ToString();

            HidePeerlessTorrentsCheck.IsChecked = Settings.Default.HidePeerlessTorrents;
            HideSeedlessTorrentsCheck.IsChecked = Settings.Default.HideSeedlessTorrents;
            RemoveTorrentsCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPoints;
            // When RemoveTorrentsCheck is unchecked, the threshold box is emptied and the
            // unless-none-left box cleared, whatever the stored values are. When it is checked,
            // both show the stored values.
            RemoveThresholdTextBox.Text = RemoveTorrentsCheck.IsChecked == true ? Settings.Default.RemoveTorrentsLessThanX.ToString() : string.Empty;
            RemoveUnlessNoneLeftCheck.IsChecked = RemoveTorrentsCheck.IsChecked == true ? Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft : false;

            FilterPornCheck.IsChecked = Settings.Default.FilterPorn;
            FilterTitlesCheck.IsChecked = Settings.Default.FilterTitles;
            FilterFileNamesCheck.IsChecked = Settings.Default.FilterFileNames;
            // The keyword text is shown only when FilterTitlesCheck (FilterTitles) is checked.
            // FilterFileNames alone does not bring it back.
            FilterKeywordsTextBox.Text = FilterTitlesCheck.IsChecked == true ? Settings.Default.FilterKeywords : string.Empty;

            // Fills BrowserComboBox before a selection is attempted on it.
            RefreshBrowserList(null);

            // Selects the executable of the default browser. If that executable is not listed, the
            // first entry is chosen. An empty list leaves nothing selected.
            BrowserComboBox.SelectedItem = AppActions.GetBrowserExecutable(AppActions.GetDefaultBrowser(false));
            if (BrowserComboBox.SelectedIndex == -1 && BrowserComboBox.Items.Count > 0)
            {
                BrowserComboBox.SelectedIndex = 0;
            }

            CheckForStableVersionsCheck.IsChecked = Settings.Default.CheckForStableVersions;
            CheckForBetaVersionsCheck.IsChecked = Settings.Default.CheckForBetaVersions;
            CheckForAppUpdatesOnScheduleCheck.IsChecked = Settings.Default.CheckForAppUpdatesOnSchedule;
            // The box's IsEnabled at this moment decides what it shows: the stored day count when
            // enabled, a TrackerData string when disabled.
            CheckForAppUpdatesEveryXDaysBox.Text = CheckForAppUpdatesEveryXDaysBox.IsEnabled ? Settings.Default.CheckForAppUpdatesEveryXDays.ToString() : TrackerData.DecodeString4(1906302218);

            CheckForDefinitionUpdatesCheck.IsChecked = Settings.Default.CheckForDefinitionUpdates;
            CheckForDefinitionUpdatesOnScheduleCheck.IsChecked = Settings.Default.CheckForDefinitionUpdatesOnSchedule;
            // Same rule as the app-update box, with its own TrackerData string for the disabled
            // case.
            CheckForDefinitionUpdatesEveryXDaysBox.Text = CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled ? Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString() : TrackerData.DecodeString(1703544081);

            // The proxy modes AppActions.ShouldUseProxy compares, in its order.
            ProxyCombo.ItemsSource = new[] { TrackerData.DecodeString3(361327499), TrackerData.DecodeString(1703544319), TrackerData.DecryptString2(1140769318), TrackerData.DecodeString5(30271937), TrackerData.DecryptString(747579820) };
            // With plain strings as items, SelectedValue matches the stored Proxy text directly.
            // Text matching none of the five leaves no selection.
            ProxyCombo.SelectedValue = Settings.Default.Proxy;

            MinManualActionLimitBox.Text = Settings.Default.MinManualActionLimit.ToString();

            AutoOpenDownloadedTorrentsCheck.IsChecked = Settings.Default.AutoOpenDownloadedTorrents;

            BanTorrentBidirectionalCheck.IsChecked = Settings.Default.BanTorrentBidirectional;

            // An empty stored directory is filled by ApplyDownloadDirectory first, so the box
            // shows whatever that call leaves in the setting.
            if (string.IsNullOrEmpty(Settings.Default.DownloadDirectory))
            {
                AppActions.ApplyDownloadDirectory();
            }
            DownloadDirectoryBox.Text = Settings.Default.DownloadDirectory;
        }

        /// <summary>
        /// Saves with true, then closes. The close comes after SaveSettings returns, so a throw
        /// inside it keeps the window open.
        /// </summary>
        private void OnOptionsOkClick(object sender, RoutedEventArgs e)
        {
            SaveSettings(true);
            Close();
        }

        /// <summary>
        /// Saves with false and keeps the window open for further edits.
        /// </summary>
        private void OnOptionsApplyClick(object sender, RoutedEventArgs e)
        {
            SaveSettings(false);
        }
    }
}
