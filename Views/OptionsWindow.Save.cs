/*
 * Copies the options window's controls into Settings.Default, clamps numeric fields into fixed
 * ranges, and then tells the main window and any open detail windows to refresh. SaveSettings runs
 * in a set order. Each group of settings is written before the main-window call that reads it. The
 * highlight, age-limit and search-frequency checks compare the stored values with the controls
 * before overwriting them. Any clamp raises one shared reset flag, and failed selection saves
 * raise their own flags; together these build a single information message. The settings are then
 * persisted, and LoadSettingsControls refills the controls from what was stored.
 */
using System.Collections.ObjectModel;
using System.Windows;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
    /// <summary>
    /// Interaction logic for OptionsWindow
    /// </summary>
    public partial class OptionsWindow : SizeRestoringWindow
    {
        /// <summary>
        /// The closing argument only chooses which window owns the information message; every other
        /// step runs the same either way.
        /// </summary>
        public void SaveSettings(bool closing)
        {
            // With no application or main window, the method returns before writing any setting. A
            // main window of a type other than MainWindow2 returns the same way at the next check.
            if (Application.Current == null || Application.Current.MainWindow == null)
                return;

            var mainWindow = Application.Current.MainWindow as MainWindow2;
            if (mainWindow == null)
                return;

            ((TelraRixApp)Application.Current).IsEnabled = true;

            // settings window
            Settings.Default.SaveOnClose = SaveOnCloseCheck.IsChecked == true;
            Settings.Default.SaveOnRover = SaveOnRoverCheck.IsChecked == true;
            Settings.Default.SaveOnSearch = SaveOnSearchCheck.IsChecked == true;
            Settings.Default.SaveOnTorrent = SaveOnTorrentCheck.IsChecked == true;
            Settings.Default.MinimizeToTray = MinimizeToTrayCheck.IsChecked == true;
            Settings.Default.CloseToTray = CloseToTrayCheck.IsChecked == true;
            Settings.Default.AlwaysShowTray = AlwaysShowTrayCheck.IsChecked == true;
            Settings.Default.SingleClickTrayToOpen = SingleClickTrayToOpenCheck.IsChecked == true;
            // Reload runs after the eight save and tray flags are written, so it reads the new
            // values; calling it earlier would apply the previous ones.
            mainWindow.Reload();

            Settings.Default.ShowRoversFileInTooltip = ShowRoversFileInTooltipCheck.IsChecked == true;
            Settings.Default.ShowSearchInTooltip = OptionCheckBox09.IsChecked == true;
            Settings.Default.ShowBalloonNotifications = ShowBalloonNotificationsCheck.IsChecked == true;
            mainWindow.UpdateTitleAndTrayTooltip();

            Settings.Default.TorrentDoubleClickAction = (string)FirstComboBox.SelectedItem;
            Settings.Default.ShowQuickStart = ShowQuickStartCheck.IsChecked == true;
            Settings.Default.ShowGettingPrepared = ShowGettingPreparedCheck.IsChecked == true;
            Settings.Default.TelraRixOpen = (string)TelraRixOpenCombo.SelectedValue;

            if (StartWithWindowsCheck.IsChecked == true && !((TelraRixApp)Application.Current).IsInitialized)
                AppActions.CreateShortcut();
            else
                AppActions.DeleteStartupShortcut();

            Settings.Default.ConfirmOnExit = ConfirmOnExitCheck.IsChecked == true;
            Settings.Default.ConfirmOnDeleteRover = ConfirmOnDeleteRoverCheck.IsChecked == true;
            Settings.Default.ConfirmOnDeleteRoverSearch = OptionCheckBox15.IsChecked == true;
            Settings.Default.ConfirmOnUnfinishTorrent = ConfirmOnUnfinishTorrentCheck.IsChecked == true;
            Settings.Default.ShowRoversFileInTitle = ShowRoversFileInTitleCheck.IsChecked == true;
            Settings.Default.ShowSearchInTitle = ShowSearchInTitleCheck.IsChecked == true;
            Settings.Default.MultiSelectFiltersWOModifiers = MultiSelectFiltersWOModifiersCheck.IsChecked == true;
            // UpdateSelectionModes is called only after MultiSelectFiltersWOModifiers is stored,
            // so the grids pick up the new modifier behaviour.
            mainWindow.UpdateSelectionModes();

            // colors
            var colors = new ObservableCollection<TorrentData>();
            if (Settings.Default.HighlightTorrents != (HighlightTorrentsCheck.IsChecked == true)
                || Settings.Default.HighlightTorrentsWeighted != (HighlightTorrentsWeightedCheck.IsChecked == true))
            {
                // Rows are copied only when ItemsSource is a non-empty
                // ObservableCollection<TorrentData>. Any other source type, or an empty grid,
                // leaves colors empty, and no row is notified.
                if (mainWindow.TorrentGrid.ItemsSource is ObservableCollection<TorrentData> collection && collection.Count > 0)
                {
                    foreach (var item in collection)
                    {
                        colors.Add(item);
                    }
                }
            }

            ObservableCollection<FileData> filesColors = new ObservableCollection<FileData>();
            // The file rows of every open DetailsWindow go into one shared list, so a change to
            // either file highlight flag notifies the rows of all those windows.
            if (Settings.Default.HighlightFiles != (OptionCheckBox18.IsChecked == true)
                || Settings.Default.HighlightFilesWeighted != (HighlightFilesWeightedCheck.IsChecked == true))
            {
                if (Application.Current != null && Application.Current.Windows != null && Application.Current.Windows.Count > 0)
                {
                    foreach (Window window in Application.Current.Windows)
                    {
                        if (window is DetailsWindow detailsWindow
                            && detailsWindow.FilesGrid.ItemsSource is ObservableCollection<FileData> collection && collection.Count > 0)
                        {
                            foreach (var item in collection)
                            {
                                filesColors.Add(item);
                            }
                        }
                    }
                }
            }

            // The new highlight flags are stored only after both lists are filled. The comparisons
            // above therefore saw the old values, and the notifications below run against the new
            // ones.
            Settings.Default.HighlightTorrents = HighlightTorrentsCheck.IsChecked == true;
            Settings.Default.HighlightTorrentsWeighted = HighlightTorrentsWeightedCheck.IsChecked == true;
            Settings.Default.HighlightFiles = OptionCheckBox18.IsChecked == true;
            Settings.Default.HighlightFilesWeighted = HighlightFilesWeightedCheck.IsChecked == true;

            // Each collected row raises OnBackgroundOpacityChanged after the settings change, so
            // its background is recomputed from the new highlight flags.
            if (colors.Count > 0)
            {
                foreach (var item in colors)
                {
                    item.OnBackgroundOpacityChanged();
                }
            }

            if (filesColors.Count > 0)
            {
                foreach (var item in filesColors)
                {
                    item.OnBackgroundOpacityChanged();
                }
            }

            Settings.Default.ShowRecentTRFsInJumpList = OptionCheckBox19.IsChecked == true;
            Settings.Default.ShowFrequentTRFsInJumpList = OptionCheckBox20.IsChecked == true;
            Settings.Default.ShowQuickLinkInJumpList = ShowQuickLinkInJumpListCheck.IsChecked == true;
            // BuildJumpList is called after the three jump-list flags are written, so the list is
            // rebuilt from the new choices.
            AppActions.BuildJumpList();

            Settings.Default.MinManualActionLimit = MinManualActionLimitBox.Text.SafeToInt32(int.MinValue);

            // rover quick action
            Settings.Default.QueueRoverQuick = QueueRoverQuickCheck.IsChecked == true;
            Settings.Default.AddToTopQuick = AddToTopQuickCheck.IsChecked == true;
            Settings.Default.ResolutionQuick = ResolutionQuickCombo.SelectedItem.ToString();
            Settings.Default.ActionQuick = ActionQuickCombo.SelectedItem.ToString();

            var reset = false;
            if (AutoActionManualPointLimitQuickBox.IsEnabled)
            {
                if (AutoActionManualPointLimitQuickBox.Text.SafeToInt32(int.MinValue) < Settings.Default.MinManualActionLimit)
                {
                    reset = true;
                    Settings.Default.AutoActionManualPointLimitQuick = Settings.Default.MinManualActionLimit;
                    AutoActionManualPointLimitQuickBox.Text = Settings.Default.AutoActionManualPointLimitQuick.ToString();
                }
                else
                    Settings.Default.AutoActionManualPointLimitQuick = AutoActionManualPointLimitQuickBox.Text.SafeToInt32(int.MinValue);
            }

            Settings.Default.DownloadAllQuick = DownloadAllQuickCheck.IsChecked == true;
            Settings.Default.DontStopQuick = DontStopQuickCheck.IsChecked == true;

            var missingSites = false;
            if (!SaveQuickSiteSelection())
                missingSites = true;

            var fourthInvalid = false;
            if (!SaveQuickOnceFormatSelection())
                fourthInvalid = true;

            // rover defaults
            Settings.Default.QueueRover = QueueRoverCheck.IsChecked == true;
            Settings.Default.AddToTop = AddToTopCheck.IsChecked == true;
            Settings.Default.Label = LabelCombo.SelectedItem.ToString();
            Settings.Default.Resolution = ResolutionCombo.SelectedItem.ToString();
            Settings.Default.HowOften = SelectorComboBox.SelectedItem.ToString();
            Settings.Default.Action = ActionCombo.SelectedItem.ToString();

            Settings.Default.AutoGenerateAutoActionPointLimit = AutoGenerateAutoActionPointLimitCheck.IsChecked == true;
            // Values under the minimum are raised to it. For example, with a minimum of 10, a box
            // of 4 stores 10 and shows 10, while 25 is stored as typed.
            if (AutoActionManualPointLimitBox.Text.SafeToInt32(int.MinValue) < Settings.Default.MinManualActionLimit)
            {
                reset = true;
                Settings.Default.AutoActionManualPointLimit = Settings.Default.MinManualActionLimit;
                AutoActionManualPointLimitBox.Text = Settings.Default.AutoActionManualPointLimit.ToString();
            }
            else
                Settings.Default.AutoActionManualPointLimit = AutoActionManualPointLimitBox.Text.SafeToInt32(int.MinValue);

            Settings.Default.DownloadAll = DownloadAllCheck.IsChecked == true;
            Settings.Default.DontStop = DontStopCheck.IsChecked == true;

            var missingSources = false;
            if (!SaveSiteSelection())
                missingSources = true;

            var firstInvalid = false;
            if (!SaveWeeklyFormatSelection())
                firstInvalid = true;

            var secondInvalid = false;
            if (!SaveDailyFormatSelection())
                secondInvalid = true;

            var thirdInvalid = false;
            if (!SaveOnceFormatSelection())
                thirdInvalid = true;

            // age limits
            var filterHoursChanged = false;
            // The comparison is on text, not numbers. A stored 24 against a box holding "024"
            // counts as changed even though both parse to 24. The check runs before clamping, so a
            // value about to be clamped also counts as a change.
            if (Settings.Default.NewLessThanXHours.ToString() != NewLessThanXHoursBox.Text
                || Settings.Default.CurrentLessThanXHours.ToString() != CurrentLessThanXHoursBox.Text
                || Settings.Default.LateLessThanXHours.ToString() != LateLessThanXHoursBox.Text)
                filterHoursChanged = true;

            // The allowed ranges are 3..72 for New, 6..168 for Current and 12..720 for Late. For
            // example, "100" in the New box stores 72, rewrites the box to "72" and sets reset.
            // int.MinValue is passed to SafeToInt32 throughout; a result of int.MinValue would
            // fall into the lower branch.
            if (NewLessThanXHoursBox.Text.SafeToInt32(int.MinValue) < 3)
            {
                reset = true;
                Settings.Default.NewLessThanXHours = 3;
                NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            }
            else if (NewLessThanXHoursBox.Text.SafeToInt32(int.MinValue) > 72)
            {
                reset = true;
                Settings.Default.NewLessThanXHours = 72;
                NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            }
            else
                Settings.Default.NewLessThanXHours = NewLessThanXHoursBox.Text.SafeToInt32(int.MinValue);

            if (CurrentLessThanXHoursBox.Text.SafeToInt32(int.MinValue) < 6)
            {
                reset = true;
                Settings.Default.CurrentLessThanXHours = 6;
                CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            }
            else if (CurrentLessThanXHoursBox.Text.SafeToInt32(int.MinValue) > 168)
            {
                reset = true;
                Settings.Default.CurrentLessThanXHours = 168;
                CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            }
            else
                Settings.Default.CurrentLessThanXHours = CurrentLessThanXHoursBox.Text.SafeToInt32(int.MinValue);

            if (LateLessThanXHoursBox.Text.SafeToInt32(int.MinValue) < 12)
            {
                reset = true;
                Settings.Default.LateLessThanXHours = 12;
                LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();
            }
            else if (LateLessThanXHoursBox.Text.SafeToInt32(int.MinValue) > 720)
            {
                reset = true;
                Settings.Default.LateLessThanXHours = 720;
                LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();
            }
            else
                Settings.Default.LateLessThanXHours = LateLessThanXHoursBox.Text.SafeToInt32(int.MinValue);

            // UpdateFilterCounts runs only when one of the three texts differed, and only after
            // the clamped values are stored, so the counts use the final limits.
            if (filterHoursChanged)
                mainWindow.UpdateFilterCounts();

            // colors of states
            Settings.Default.ColorWaiting = WaitingColorPicker.SelectedColor.ToString();
            Settings.Default.ColorNew = NewColorPicker.SelectedColor.ToString();
            Settings.Default.ColorCurrent = CurrentColorPicker.SelectedColor.ToString();
            Settings.Default.ColorLate = LateColorPicker.SelectedColor.ToString();
            Settings.Default.ColorVeryLate = VeryLateColorPicker.SelectedColor.ToString();
            Settings.Default.ColorFinished = FinishedColorPicker.SelectedColor.ToString();
            // The six state colours are stored as SelectedColor.ToString() text before
            // RefreshAllLabels, so the labels repaint with the new colours.
            mainWindow.RefreshAllLabels();

            // search frequency
            var searchHoursChanged = false;
            // As with the age limits, stored doubles are turned into current-culture text and
            // compared with the raw box text. A box holding "0.50" against a stored 0.5 therefore
            // counts as a change.
            if (Settings.Default.NewSearchEveryXHours.ToString() != NewSearchEveryXHoursBox.Text
                || Settings.Default.CurrentSearchEveryXHours.ToString() != CurrentSearchEveryXHoursBox.Text
                || Settings.Default.LateSearchEveryXHours.ToString() != LateSearchEveryXHoursBox.Text
                || Settings.Default.VeryLateSearchEveryXHours.ToString() != VeryLateSearchEveryXHoursBox.Text
                || Settings.Default.FinishedSearchEveryXHours.ToString() != FinishedSearchEveryXHoursBox.Text)
                searchHoursChanged = true;

            // These fields are parsed as doubles with the current culture. Empty or non-numeric
            // text counts as below the lower bound and is clamped. Only a lower
            // bound is enforced; there is no upper limit.
            if (ParseSearchHours(NewSearchEveryXHoursBox.Text) < 0.25)
            {
                // For example, "0.1" stores 0.25 and rewrites the box with 0.25 formatted in the
                // current culture. Current and Finished use a floor of 1, and VeryLate uses 12.
                reset = true;
                Settings.Default.NewSearchEveryXHours = 0.25;
                NewSearchEveryXHoursBox.Text = Settings.Default.NewSearchEveryXHours.ToString();
            }
            else
                Settings.Default.NewSearchEveryXHours = ParseSearchHours(NewSearchEveryXHoursBox.Text);

            if (ParseSearchHours(CurrentSearchEveryXHoursBox.Text) < 1d)
            {
                reset = true;
                Settings.Default.CurrentSearchEveryXHours = 1d;
                CurrentSearchEveryXHoursBox.Text = Settings.Default.CurrentSearchEveryXHours.ToString();
            }
            else
                Settings.Default.CurrentSearchEveryXHours = ParseSearchHours(CurrentSearchEveryXHoursBox.Text);

            if (ParseSearchHours(LateSearchEveryXHoursBox.Text) < 4d)
            {
                reset = true;
                Settings.Default.LateSearchEveryXHours = 6d;
                LateSearchEveryXHoursBox.Text = Settings.Default.LateSearchEveryXHours.ToString();
            }
            else
                Settings.Default.LateSearchEveryXHours = ParseSearchHours(LateSearchEveryXHoursBox.Text);

            if (ParseSearchHours(VeryLateSearchEveryXHoursBox.Text) < 12d)
            {
                reset = true;
                Settings.Default.VeryLateSearchEveryXHours = 12d;
                VeryLateSearchEveryXHoursBox.Text = Settings.Default.VeryLateSearchEveryXHours.ToString();
            }
            else
                Settings.Default.VeryLateSearchEveryXHours = ParseSearchHours(VeryLateSearchEveryXHoursBox.Text);

            if (ParseSearchHours(FinishedSearchEveryXHoursBox.Text) < 1d)
            {
                reset = true;
                Settings.Default.FinishedSearchEveryXHours = 1d;
                FinishedSearchEveryXHoursBox.Text = Settings.Default.FinishedSearchEveryXHours.ToString();
            }
            else
                Settings.Default.FinishedSearchEveryXHours = ParseSearchHours(FinishedSearchEveryXHoursBox.Text);

            // When any frequency text changed, every rover raises a property-changed notification
            // so anything bound to that property reads it again. This is skipped when no text
            // changed, the rovers grid is null or the model's Rovers is null.
            if (searchHoursChanged && mainWindow.RoversDataGrid != null
                && ((TelraRixApp)Application.Current).model.Rovers != null)
            {
                foreach (var rover in ((TelraRixApp)Application.Current).model.Rovers)
                {
                    rover.PublicOnPropertyChanged(TrackerData.DecodeString(1703544103));
                }
            }

            // limits and timeouts
            if (PassLimitBox.Text.SafeToInt32(int.MinValue) > 5)
            {
                // PassLimit is held to 1..5, with the upper bound checked first. For example, "9"
                // stores 5 and "0" stores 1, and both set reset.
                reset = true;
                Settings.Default.PassLimit = 5;
                PassLimitBox.Text = Settings.Default.PassLimit.ToString();
            }
            else if (PassLimitBox.Text.SafeToInt32(int.MinValue) < 1)
            {
                reset = true;
                Settings.Default.PassLimit = 1;
                PassLimitBox.Text = Settings.Default.PassLimit.ToString();
            }
            else
                Settings.Default.PassLimit = PassLimitBox.Text.SafeToInt32(int.MinValue);

            // Both timeouts are held to 10..30 and both add-seconds values to 0..30. Each clamp
            // rewrites its box and sets reset.
            if (SearchTimeoutBox.Text.SafeToInt32(int.MinValue) < 10)
            {
                reset = true;
                Settings.Default.SearchTimeout = 10;
                SearchTimeoutBox.Text = Settings.Default.SearchTimeout.ToString();
            }
            else if (SearchTimeoutBox.Text.SafeToInt32(int.MinValue) > 30)
            {
                reset = true;
                Settings.Default.SearchTimeout = 30;
                SearchTimeoutBox.Text = Settings.Default.SearchTimeout.ToString();
            }
            else
                Settings.Default.SearchTimeout = SearchTimeoutBox.Text.SafeToInt32(int.MinValue);

            if (SearchTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue) < 0)
            {
                reset = true;
                Settings.Default.SearchTimeoutAddSeconds = 0;
                SearchTimeoutAddSecondsBox.Text = Settings.Default.SearchTimeoutAddSeconds.ToString();
            }
            else if (SearchTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue) > 30)
            {
                reset = true;
                Settings.Default.SearchTimeoutAddSeconds = 30;
                SearchTimeoutAddSecondsBox.Text = Settings.Default.SearchTimeoutAddSeconds.ToString();
            }
            else
                Settings.Default.SearchTimeoutAddSeconds = SearchTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue);

            if (DownloadTimeoutBox.Text.SafeToInt32(int.MinValue) < 10)
            {
                reset = true;
                Settings.Default.DownloadTimeout = 10;
                DownloadTimeoutBox.Text = Settings.Default.DownloadTimeout.ToString();
            }
            else if (DownloadTimeoutBox.Text.SafeToInt32(int.MinValue) > 30)
            {
                reset = true;
                Settings.Default.DownloadTimeout = 30;
                DownloadTimeoutBox.Text = Settings.Default.DownloadTimeout.ToString();
            }
            else
                Settings.Default.DownloadTimeout = DownloadTimeoutBox.Text.SafeToInt32(int.MinValue);

            if (DownloadTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue) < 0)
            {
                reset = true;
                Settings.Default.DownloadTimeoutAddSeconds = 0;
                DownloadTimeoutAddSecondsBox.Text = Settings.Default.DownloadTimeoutAddSeconds.ToString();
            }
            else if (DownloadTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue) > 30)
            {
                reset = true;
                Settings.Default.DownloadTimeoutAddSeconds = 30;
                DownloadTimeoutAddSecondsBox.Text = Settings.Default.DownloadTimeoutAddSeconds.ToString();
            }
            else
                Settings.Default.DownloadTimeoutAddSeconds = DownloadTimeoutAddSecondsBox.Text.SafeToInt32(int.MinValue);

            // torrents
            Settings.Default.HidePeerlessTorrents = HidePeerlessTorrentsCheck.IsChecked == true;
            Settings.Default.HideSeedlessTorrents = HideSeedlessTorrentsCheck.IsChecked == true;
            Settings.Default.RemoveTorrentsLessThanXPoints = RemoveTorrentsCheck.IsChecked == true;
            // The threshold is read only while the removal checkbox is on; unchecked,
            // RemoveTorrentsLessThanX keeps its stored value. Any value below 1 is raised to 1.
            if (RemoveTorrentsCheck.IsChecked == true)
            {
                if (RemoveThresholdTextBox.Text.SafeToInt32(int.MinValue) < 1)
                {
                    reset = true;
                    Settings.Default.RemoveTorrentsLessThanX = 1;
                    RemoveThresholdTextBox.Text = Settings.Default.RemoveTorrentsLessThanX.ToString();
                }
                else
                    Settings.Default.RemoveTorrentsLessThanX = RemoveThresholdTextBox.Text.SafeToInt32(int.MinValue);
            }

            Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft = RemoveUnlessNoneLeftCheck.IsChecked == true;
            Settings.Default.FilterPorn = FilterPornCheck.IsChecked == true;
            Settings.Default.FilterTitles = FilterTitlesCheck.IsChecked == true;
            Settings.Default.FilterFileNames = FilterFileNamesCheck.IsChecked == true;
            // When FilterTitlesCheck is unchecked, the stored keywords are kept rather than
            // replaced by the box text.
            Settings.Default.FilterKeywords = FilterTitlesCheck.IsChecked == true ? FilterKeywordsTextBox.Text : Settings.Default.FilterKeywords;

            // browser
            var strBrowser = BrowserComboBox.SelectedItem as string;
            // No selection or an empty string stores null. Otherwise the text goes through
            // AppActions.ParseBrowser, and the result's ToString is stored.
            Settings.Default.Browser = string.IsNullOrEmpty(strBrowser) ? null : AppActions.ParseBrowser(strBrowser).ToString();
            Settings.Default.PrivateMode = PrivateModeCheckBox.IsChecked == true;
            Settings.Default.Chrome = ChromePathBox.Text;
            Settings.Default.Firefox = FirefoxPathBox.Text;
            Settings.Default.Safari = SafariPathBox.Text;
            Settings.Default.Opera = OperaPathBox.Text;
            Settings.Default.IE = IePathBox.Text;

            // services
            Settings.Default.CheckForStableVersions = CheckForStableVersionsCheck.IsChecked == true;
            Settings.Default.CheckForBetaVersions = CheckForBetaVersionsCheck.IsChecked == true;
            Settings.Default.CheckForAppUpdatesOnSchedule = CheckForAppUpdatesOnScheduleCheck.IsChecked == true;
            // The day interval is validated and stored only when scheduled checking is on, with 1
            // as the floor. Otherwise the previous interval stays; the definition-update interval
            // below follows the same rule.
            if (CheckForAppUpdatesOnScheduleCheck.IsChecked == true)
            {
                if (CheckForAppUpdatesEveryXDaysBox.Text.SafeToInt32(int.MinValue) < 1)
                {
                    reset = true;
                    Settings.Default.CheckForAppUpdatesEveryXDays = 1;
                    CheckForAppUpdatesEveryXDaysBox.Text = Settings.Default.CheckForAppUpdatesEveryXDays.ToString();
                }
                else
                    Settings.Default.CheckForAppUpdatesEveryXDays = CheckForAppUpdatesEveryXDaysBox.Text.SafeToInt32(int.MinValue);
            }

            Settings.Default.CheckForDefinitionUpdates = CheckForDefinitionUpdatesCheck.IsChecked == true;
            Settings.Default.CheckForDefinitionUpdatesOnSchedule = CheckForDefinitionUpdatesOnScheduleCheck.IsChecked == true;
            if (CheckForDefinitionUpdatesOnScheduleCheck.IsChecked == true)
            {
                if (CheckForDefinitionUpdatesEveryXDaysBox.Text.SafeToInt32(int.MinValue) < 1)
                {
                    reset = true;
                    Settings.Default.CheckForDefinitionUpdatesEveryXDays = 1;
                    CheckForDefinitionUpdatesEveryXDaysBox.Text = Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString();
                }
                else
                    Settings.Default.CheckForDefinitionUpdatesEveryXDays = CheckForDefinitionUpdatesEveryXDaysBox.Text.SafeToInt32(int.MinValue);
            }

            Settings.Default.Proxy = (string)ProxyCombo.SelectedValue;
            Settings.Default.AutoOpenDownloadedTorrents = AutoOpenDownloadedTorrentsCheck.IsChecked == true;
            Settings.Default.BanTorrentBidirectional = BanTorrentBidirectionalCheck.IsChecked == true;
            Settings.Default.DownloadDirectory = DownloadDirectoryBox.Text;

            // messages
            var errors = string.Empty;
            // Messages are built by concatenation. Each later flag picks between two strings
            // depending on whether errors is still empty, so the first entry and the entries after
            // it use different texts.
            if (missingSites)
                errors += TrackerData.DecryptString4(481312081);

            if (missingSources)
                errors += string.IsNullOrEmpty(errors) ? TrackerData.DecodeString4(1906302208) : TrackerData.DecodeString2(306486746);

            if (firstInvalid)
                errors += string.IsNullOrEmpty(errors) ? TrackerData.DecryptString3(1354512481) : TrackerData.DecodeString6(2142990042);

            if (secondInvalid)
                errors += string.IsNullOrEmpty(errors) ? TrackerData.DecodeString5(30271782) : TrackerData.DecryptString(747579677);

            if (thirdInvalid)
                errors += string.IsNullOrEmpty(errors) ? TrackerData.DecodeString(1703544100) : TrackerData.DecryptString2(1140769411);

            if (fourthInvalid)
                errors += string.IsNullOrEmpty(errors) ? TrackerData.DecryptString4(481312078) : TrackerData.DecodeString3(361327405);

            // This assigns rather than appends. With no earlier messages, errors becomes one text;
            // otherwise all the collected text is replaced by the second one.
            if (reset)
                errors = string.IsNullOrEmpty(errors) ? TrackerData.DecodeString5(30271777) : TrackerData.DecryptString(747579678);

            if (!string.IsNullOrEmpty(errors))
            {
                // When closing is true, the main window owns the message; otherwise this options
                // window does.
                Window owner = closing ? Application.Current.MainWindow : this;
                MessageWindow.Show(owner, TrackerData.DecodeString4(1906302271) + errors, TrackerData.DecodeString(1703544101),
                    MessageBoxImage.Information, MessageBoxButton.OK, null, null, null, null, false);
            }

            if (Settings.Default.Action != TrackerData.DecryptString3(1354512480)
                || Settings.Default.ActionQuick != TrackerData.DecryptString4(481312079))
            {
                if (AppActions.TryHandlePurchase(PurchaseReason.Automation, mainWindow))
                {
                    Settings.Default.Action = TrackerData.DecodeString(1703544106);
                    Settings.Default.ActionQuick = TrackerData.DecodeString6(2142990053);
                    ActionCombo.SelectedItem = Actions.None;
                    ActionQuickCombo.SelectedItem = Actions.None;
                }
            }

            // Persistence runs after every setting, including the action reset above. IsEnabled
            // then returns to false, and LoadSettingsControls refills the controls from the saved
            // settings, so the window shows the stored, clamped values.
            AppActions.SaveSettings();
            ((TelraRixApp)Application.Current).IsEnabled = false;
            LoadSettingsControls();
        }

        /// <summary>
        /// double.MinValue is the most negative finite double, not the smallest positive one. That
        /// is why a failed TryParseDouble compares below each threshold in the search-frequency
        /// checks.
        /// </summary>
        private static double ParseSearchHours(string text)
        {
            return text.TryParseDouble(out var value) ? value : double.MinValue;
        }
    }
}
