using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.Toolkit;
using TelraRix.Properties;

namespace Views
{
    public partial class OptionsWindow : SizeRestoringWindow, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        ///     InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (keywordsLoaded)
                return;

            keywordsLoaded = true;
            var resourceLocater = new System.Uri("/TelraRix;component/settings/basicsettings.xaml", System.UriKind.Relative);
            // Load
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        internal System.Delegate CreateDelegate(System.Type delegateType, string handler)
        {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        public void LoadSettingsControls()
        {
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
            FirstComboBox.SelectedItem = Settings.Default.TorrentDoubleClickAction;

            ShowLeechersCheck.IsChecked = Settings.Default.ShowQuickStart;
            ConfirmDeleteCheck.IsChecked = Settings.Default.ShowGettingPrepared;
            LanguageCombo.SelectedValue = Settings.Default.TelraRixOpen;

            if (((TelraRixApp)Application.Current).IsInitialized)
            {
                EnableFiltersCheck.IsEnabled = false;
                EnableFiltersCheck.IsChecked = false;
            }
            else
                EnableFiltersCheck.IsChecked = AppActions.ShortcutExists();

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
            OptionCheckBox19.IsChecked = Settings.Default.ShowRecentTRFsInJumpList;
            OptionCheckBox20.IsChecked = Settings.Default.ShowFrequentTRFsInJumpList;
            ArchiveCheck.IsChecked = Settings.Default.ShowQuickLinkInJumpList;

            ShowHiddenCheck.IsChecked = Settings.Default.QueueRoverQuick;
            ShowSystemCheck.IsChecked = Settings.Default.AddToTopQuick;
            DurationCombo.SelectedItem = Settings.Default.ResolutionQuick;
            // As in LoadSettings: a value that names no item selects the first.
            if (DurationCombo.SelectedIndex == -1) DurationCombo.SelectedIndex = 0;
            LanguageComboBox.SelectedItem = Enum.Parse(typeof(TelraRix.Actions), Settings.Default.ActionQuick);
            AutoActionManualPointLimitQuickBox.Text = Settings.Default.AutoActionManualPointLimitQuick.ToString();
            ExcludeCheck.IsChecked = Settings.Default.DownloadAllQuick;
            IncludeCheck.IsChecked = Settings.Default.DontStopQuick;

            PopulateSitesPanel();
            BuildFourthFormatChecks();

            NotifyCheck.IsChecked = Settings.Default.QueueRover;
            LogCheck.IsChecked = Settings.Default.AddToTop;
            LogLevelCombo.SelectedItem = Settings.Default.Label;
            if (LogLevelCombo.SelectedIndex == -1) LogLevelCombo.SelectedIndex = 0;
            LogTargetCombo.SelectedItem = Settings.Default.Resolution;
            if (LogTargetCombo.SelectedIndex == -1) LogTargetCombo.SelectedIndex = 0;
            SelectorComboBox.SelectedItem = Enum.Parse(typeof(TelraRix.HowOftens), Settings.Default.HowOften);
            FontCombo.SelectedItem = Enum.Parse(typeof(TelraRix.Actions), Settings.Default.Action);
            WordWrapCheck.IsChecked = Settings.Default.AutoGenerateAutoActionPointLimit;
            CompactCheck.IsChecked = Settings.Default.DownloadAll;
            TrayIconCheck.IsChecked = Settings.Default.DontStop;

            PopulateSourcesPanel();
            BuildThirdFormatChecks();
            BuildSecondFormatChecks();
            ApplyFilters();

            NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();

            BackgroundColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorWaiting, 345, 264);
            ForegroundColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorNew, 661, 708);
            AccentColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorCurrent, 115, 34);
            HeaderColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorLate, 908, 989);
            BorderColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorVeryLate, 88, 9);
            SelectionColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorFinished, 872, 825);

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
            RemoveThresholdTextBox.Text = RemoveTorrentsCheck.IsChecked == true
                ? Settings.Default.RemoveTorrentsLessThanX.ToString()
                : string.Empty;
            RemoveUnlessNoneLeftCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft;
            ShowTooltipsCheck.IsChecked = Settings.Default.FilterPorn;
            ShowAllCheckBox.IsChecked = Settings.Default.FilterTitles;
            KeywordMatchCheck.IsChecked = Settings.Default.FilterFileNames;
            FilterKeywordsTextBox.Text = ShowAllCheckBox.IsChecked == true
                ? Settings.Default.FilterKeywords
                : string.Empty;

            BrowserComboBox.SelectedItem = AppActions.GetBrowserExecutable(AppActions.GetDefaultBrowser(false));
            PrivateModeCheckBox.IsChecked = Settings.Default.PrivateMode;

            if (BrowserComboBox.SelectedIndex == -1 && BrowserComboBox.Items.Count > 0)
                BrowserComboBox.SelectedIndex = 0;

            AutoUpdateToggle.IsChecked = Settings.Default.CheckForStableVersions;
            AutoUpdateCheckBox.IsChecked = Settings.Default.CheckForBetaVersions;
            CompactHelpCheck.IsChecked = Settings.Default.CheckForAppUpdatesOnSchedule;
            CheckForAppUpdatesEveryXDaysBox.Text = CheckForAppUpdatesEveryXDaysBox.IsEnabled
                ? Settings.Default.CheckForAppUpdatesEveryXDays.ToString()
                : TelraRix.TrackerData.DecodeString6(2142989985);

            EnableHelpCheck.IsChecked = Settings.Default.CheckForDefinitionUpdates;
            KeywordFilterCheck.IsChecked = Settings.Default.CheckForDefinitionUpdatesOnSchedule;
            CheckForDefinitionUpdatesEveryXDaysBox.Text = CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled
                ? Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString()
                : TelraRix.TrackerData.DecodeString3(361327468);

            KeywordScopeCombo.SelectedValue = Settings.Default.Proxy;
            KeywordListTextBox.Text = Settings.Default.MinManualActionLimit.ToString();
            CaseSensitiveCheck.IsChecked = Settings.Default.AutoOpenDownloadedTorrents;
            WholeWordCheck.IsChecked = Settings.Default.BanTorrentBidirectional;

            if (string.IsNullOrEmpty(Settings.Default.DownloadDirectory))
                AppActions.ApplyDownloadDirectory();

            ExcludeTextBox.Text = Settings.Default.DownloadDirectory;
        }

        #region Event Methods

        private void OnHelpClick(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }

        private void OnShiftConfirmClick(object sender, RoutedEventArgs e)
        {
            var shiftPressed = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);

            if (!shiftPressed)
            {
                if (MessageWindow.ShowDialog(this,
                        TelraRix.TrackerData.DecryptString4(481312076),
                        TelraRix.TrackerData.DecryptString(747579679), MessageBoxImage.Question,
                        new System.Nullable<System.Windows.MessageBoxButton>(MessageBoxButton.YesNo),
                        new System.Nullable<System.Windows.MessageBoxResult>(MessageBoxResult.No),
                        null, null, null, false) !=
                    TelraRix.MessageResult.Yes)
                    return;
            }

            AppActions.QueueBackgroundAction(QueueRefresh);
        }
        #endregion
    }
}
