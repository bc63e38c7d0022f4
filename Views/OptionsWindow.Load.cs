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
        /// Loaded handler that copies saved preferences into the controls. Nothing is written back
        /// to Settings here; SaveSettings does that. Several later steps read earlier control
        /// state, so the order of assignments matters.
        /// </summary>
        private void LoadSettings(object sender, RoutedEventArgs e)
        {
            AppActions.LogUiEvent(TrackerData.DecodeString(1703544102), null);

            // With no running application or main window, the window closes before any control is
            // filled, so no setting is read.
            if (Application.Current == null || Application.Current.MainWindow == null)
            {
                Close();
                return;
            }

            // Both labels are built around the current MinManualActionLimit value, so the text
            // follows the saved limit rather than a fixed number.
            MaxSizeLabel.Text = TrackerData.DecryptString2(1140769469) + Settings.Default.MinManualActionLimit + TrackerData.DecryptString2(1140769410);
            HintTextBlock.Text = TrackerData.DecryptString4(481312080) + Settings.Default.MinManualActionLimit + TrackerData.DecryptString4(481312023);

            AllFormatsCheck.IsChecked = Settings.Default.SaveOnClose;
            MinimizeToTrayCheck.IsChecked = Settings.Default.SaveOnRover;
            BooksCheckBox.IsChecked = Settings.Default.SaveOnSearch;
            MovieCheck.IsChecked = Settings.Default.SaveOnTorrent;
            CloseToTrayCheck.IsChecked = Settings.Default.MinimizeToTray;
            EnableLoggingCheck.IsChecked = Settings.Default.CloseToTray;
            CheckUpdatesCheck.IsChecked = Settings.Default.AlwaysShowTray;
            AdultCheckBox.IsChecked = Settings.Default.SingleClickTrayToOpen;
            DarkThemeCheck.IsChecked = Settings.Default.ShowRoversFileInTooltip;
            OptionCheckBox09.IsChecked = Settings.Default.ShowSearchInTooltip;
            DubCheck.IsChecked = Settings.Default.ShowBalloonNotifications;

            FirstComboBox.ItemsSource = AppActions.TertiaryLookupKeys;
            FirstComboBox.SelectedItem = Settings.Default.TorrentDoubleClickAction;
            ShowLeechersCheck.IsChecked = Settings.Default.ShowQuickStart;
            ConfirmDeleteCheck.IsChecked = Settings.Default.ShowGettingPrepared;
            // The values TelraRixApp compares when it opens a file at start (App.xaml.cs); the empty
            // value, the default, leaves it to the last or recent file.
            LanguageCombo.ItemsSource = new[] { string.Empty, TrackerData.DecodeString4(1906302327), TrackerData.DecodeString4(1906302326) };
            LanguageCombo.SelectedValue = Settings.Default.TelraRixOpen;

            // The cast assumes Application.Current is a TelraRixApp; any other application
            // type throws here. When IsInitialized is true, the checkbox is disabled and cleared.
            // Otherwise it reflects whether the shortcut exists on disk, not a stored setting.
            if (((TelraRixApp)Application.Current).IsInitialized)
            {
                EnableFiltersCheck.IsEnabled = false;
                EnableFiltersCheck.IsChecked = false;
            }
            else
            {
                EnableFiltersCheck.IsChecked = AppActions.ShortcutExists();
            }

            FilterByKeywordCheck.IsChecked = Settings.Default.ConfirmOnExit;
            ExactMatchCheckBox.IsChecked = Settings.Default.ConfirmOnDeleteRover;
            OptionCheckBox15.IsChecked = Settings.Default.ConfirmOnDeleteRoverSearch;
            CaseSensitiveCheckBox.IsChecked = Settings.Default.ConfirmOnUnfinishTorrent;
            DownloadNewCheck.IsChecked = Settings.Default.ShowRoversFileInTitle;
            HiddenCheck.IsChecked = Settings.Default.ShowSearchInTitle;

            LockedCheck.IsChecked = Settings.Default.MultiSelectFiltersWOModifiers;
            LimitByAgeCheck.IsChecked = Settings.Default.HighlightTorrents;
            AgeLimitCheck.IsChecked = Settings.Default.HighlightTorrentsWeighted;
            OptionCheckBox18.IsChecked = Settings.Default.HighlightFiles;
            AdvancedOptionsCheck.IsChecked = Settings.Default.HighlightFilesWeighted;
            // Called after the four highlight checkboxes are set, so the handler sees the loaded
            // values and not the designer defaults.
            OnDetailToggleChanged(null, null);

            OptionCheckBox19.IsChecked = Settings.Default.ShowRecentTRFsInJumpList;
            OptionCheckBox20.IsChecked = Settings.Default.ShowFrequentTRFsInJumpList;
            ArchiveCheck.IsChecked = Settings.Default.ShowQuickLinkInJumpList;

            // Mark and Alert cannot be chosen in either action combo. One collection is shared by
            // LanguageComboBox and FontCombo, so changing it changes both lists.
            ObservableCollection<Actions> selectableActions = new ObservableCollection<Actions>();
            foreach (Actions action in Enum.GetValues(typeof(Actions)))
            {
                if (action != Actions.Mark && action != Actions.Alert)
                {
                    selectableActions.Add(action);
                }
            }

            ShowHiddenCheck.IsChecked = Settings.Default.QueueRoverQuick;
            ShowSystemCheck.IsChecked = Settings.Default.AddToTopQuick;

            DurationCombo.ItemsSource = AppActions.SecondaryLookupKeys;
            DurationCombo.SelectedItem = Settings.Default.ResolutionQuick;
            // A saved value that names no item (a fresh profile's "") selects the first, as the
            // browser list does, since saving needs a selection.
            if (DurationCombo.SelectedIndex == -1) DurationCombo.SelectedIndex = 0;

            LanguageComboBox.ItemsSource = selectableActions;
            // Enum.Parse throws if the saved string does not name an Actions member, and the same
            // holds for ActionQuick, Action and HowOften below. A stale or edited setting stops
            // the load at that point.
            LanguageComboBox.SelectedItem = Enum.Parse(typeof(Actions), Settings.Default.ActionQuick);

            AutoActionManualPointLimitQuickBox.Text = Settings.Default.AutoActionManualPointLimitQuick.ToString();
            ExcludeCheck.IsChecked = Settings.Default.DownloadAllQuick;
            IncludeCheck.IsChecked = Settings.Default.DontStopQuick;
            // Panel and format-check builders run after their related checkboxes are set, so the
            // builders can read them.
            PopulateSitesPanel();
            BuildFourthFormatChecks();

            NotifyCheck.IsChecked = Settings.Default.QueueRover;
            LogCheck.IsChecked = Settings.Default.AddToTop;

            LogLevelCombo.ItemsSource = AppActions.ExcludedWords;
            LogLevelCombo.SelectedItem = Settings.Default.Label;
            if (LogLevelCombo.SelectedIndex == -1) LogLevelCombo.SelectedIndex = 0;

            LogTargetCombo.ItemsSource = AppActions.SecondaryLookupKeys;
            LogTargetCombo.SelectedItem = Settings.Default.Resolution;
            if (LogTargetCombo.SelectedIndex == -1) LogTargetCombo.SelectedIndex = 0;

            SelectorComboBox.ItemsSource = Enum.GetValues(typeof(HowOftens));
            SelectorComboBox.SelectedItem = Enum.Parse(typeof(HowOftens), Settings.Default.HowOften);

            FontCombo.ItemsSource = selectableActions;
            FontCombo.SelectedItem = Enum.Parse(typeof(Actions), Settings.Default.Action);

            WordWrapCheck.IsChecked = Settings.Default.AutoGenerateAutoActionPointLimit;
            AutoActionManualPointLimitBox.Text = Settings.Default.AutoActionManualPointLimit.ToString();

            CompactCheck.IsChecked = Settings.Default.DownloadAll;
            TrayIconCheck.IsChecked = Settings.Default.DontStop;
            PopulateSourcesPanel();
            // ApplyFormatSelection runs after PopulateSourcesPanel and before the second and third
            // check builders, so that order is kept.
            ApplyFormatSelection(false);
            BuildSecondFormatChecks();
            BuildThirdFormatChecks();

            NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();

            // ColorConverter throws on a string it cannot parse, and the unboxing cast needs a
            // Color. Each colour setting must therefore hold a valid colour text such as
            // "#FF00FF00".
            BackgroundColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorWaiting);
            ForegroundColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorNew);
            AccentColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorCurrent);
            HeaderColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorLate);
            BorderColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorVeryLate);
            SelectionColorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Settings.Default.ColorFinished);

            FontSizeTextBox.Text = Settings.Default.NewSearchEveryXHours.ToString();
            CurrentSearchEveryXHoursBox.Text = Settings.Default.CurrentSearchEveryXHours.ToString();
            LateSearchEveryXHoursBox.Text = Settings.Default.LateSearchEveryXHours.ToString();
            PaddingTextBox.Text = Settings.Default.VeryLateSearchEveryXHours.ToString();
            FinishedSearchEveryXHoursBox.Text = Settings.Default.FinishedSearchEveryXHours.ToString();

            PassLimitBox.Text = Settings.Default.PassLimit.ToString();
            PortTextBox.Text = Settings.Default.SearchTimeout.ToString();
            HostTextBox.Text = Settings.Default.SearchTimeoutAddSeconds.ToString();
            ApiKeyTextBox.Text = Settings.Default.DownloadTimeout.ToString();
            DownloadTimeoutAddSecondsBox.Text = Settings.Default.DownloadTimeoutAddSeconds.ToString();

            LimitByRatioCheck.IsChecked = Settings.Default.HidePeerlessTorrents;
            RatioLimitCheck.IsChecked = Settings.Default.HideSeedlessTorrents;
            RemoveTorrentsCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPoints;
            // The threshold text and the "unless none left" flag are loaded only when removal is
            // enabled. Otherwise the box is emptied and the flag is unchecked, whatever is saved.
            RemoveThresholdTextBox.Text = RemoveTorrentsCheck.IsChecked == true ? Settings.Default.RemoveTorrentsLessThanX.ToString() : string.Empty;
            RemoveUnlessNoneLeftCheck.IsChecked = RemoveTorrentsCheck.IsChecked == true ? Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft : false;

            ShowTooltipsCheck.IsChecked = Settings.Default.FilterPorn;
            ShowAllCheckBox.IsChecked = Settings.Default.FilterTitles;
            KeywordMatchCheck.IsChecked = Settings.Default.FilterFileNames;
            // The keyword text is shown only when ShowAllCheckBox (FilterTitles) is checked.
            // FilterFileNames alone does not bring it back.
            FilterKeywordsTextBox.Text = ShowAllCheckBox.IsChecked == true ? Settings.Default.FilterKeywords : string.Empty;

            // The browser list must be filled before a selection is made. If the default browser's
            // executable is not in the list, the first entry is picked, so a non-empty list never
            // stays unselected.
            RefreshBrowserList(null);

            BrowserComboBox.SelectedItem = AppActions.GetBrowserExecutable(AppActions.GetDefaultBrowser(false));
            if (BrowserComboBox.SelectedIndex == -1 && BrowserComboBox.Items.Count > 0)
            {
                BrowserComboBox.SelectedIndex = 0;
            }

            AutoUpdateToggle.IsChecked = Settings.Default.CheckForStableVersions;
            AutoUpdateCheckBox.IsChecked = Settings.Default.CheckForBetaVersions;
            CompactHelpCheck.IsChecked = Settings.Default.CheckForAppUpdatesOnSchedule;
            // The saved day count is shown only if the box is enabled. Its enabled state comes
            // from bindings or handlers outside this method, so it depends on the checkbox
            // assignment just above.
            CheckForAppUpdatesEveryXDaysBox.Text = CheckForAppUpdatesEveryXDaysBox.IsEnabled ? Settings.Default.CheckForAppUpdatesEveryXDays.ToString() : TrackerData.DecodeString4(1906302218);

            EnableHelpCheck.IsChecked = Settings.Default.CheckForDefinitionUpdates;
            KeywordFilterCheck.IsChecked = Settings.Default.CheckForDefinitionUpdatesOnSchedule;
            // Same rule as the app-update interval: the stored days are used only while the box is
            // enabled.
            CheckForDefinitionUpdatesEveryXDaysBox.Text = CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled ? Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString() : TrackerData.DecodeString(1703544081);

            // The proxy modes AppActions.CanUseSearchSite compares, in its order.
            KeywordScopeCombo.ItemsSource = new[] { TrackerData.DecodeString3(361327499), TrackerData.DecodeString(1703544319), TrackerData.DecryptString2(1140769318), TrackerData.DecodeString5(30271937), TrackerData.DecryptString(747579820) };
            KeywordScopeCombo.SelectedValue = Settings.Default.Proxy;

            KeywordListTextBox.Text = Settings.Default.MinManualActionLimit.ToString();

            CaseSensitiveCheck.IsChecked = Settings.Default.AutoOpenDownloadedTorrents;

            WholeWordCheck.IsChecked = Settings.Default.BanTorrentBidirectional;

            // An empty or null download folder is filled in by ApplyDownloadDirectory before it is
            // displayed. The box therefore shows whatever that call stored in Settings.
            if (string.IsNullOrEmpty(Settings.Default.DownloadDirectory))
            {
                AppActions.ApplyDownloadDirectory();
            }
            ExcludeTextBox.Text = Settings.Default.DownloadDirectory;
        }

        /// <summary>
        /// Saves with true and then closes. The other handler saves with false and leaves the
        /// window open.
        /// </summary>
        private void OnSelectAllClick(object sender, RoutedEventArgs e)
        {
            SaveSettings(true);
            Close();
        }

        private void OnDeselectAllClick(object sender, RoutedEventArgs e)
        {
            SaveSettings(false);
        }
    }
}
