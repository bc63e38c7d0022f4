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
            if (componentLoaded)
                return;

            componentLoaded = true;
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
            FirstComboBox.SelectedItem = Settings.Default.TorrentDoubleClickAction;

            ShowQuickStartCheck.IsChecked = Settings.Default.ShowQuickStart;
            ShowGettingPreparedCheck.IsChecked = Settings.Default.ShowGettingPrepared;
            TelraRixOpenCombo.SelectedValue = Settings.Default.TelraRixOpen;

            if (((TelraRixApp)Application.Current).IsInitialized)
            {
                StartWithWindowsCheck.IsEnabled = false;
                StartWithWindowsCheck.IsChecked = false;
            }
            else
                StartWithWindowsCheck.IsChecked = AppActions.ShortcutExists();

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
            OptionCheckBox19.IsChecked = Settings.Default.ShowRecentTRFsInJumpList;
            OptionCheckBox20.IsChecked = Settings.Default.ShowFrequentTRFsInJumpList;
            ShowQuickLinkInJumpListCheck.IsChecked = Settings.Default.ShowQuickLinkInJumpList;

            QueueRoverQuickCheck.IsChecked = Settings.Default.QueueRoverQuick;
            AddToTopQuickCheck.IsChecked = Settings.Default.AddToTopQuick;
            ResolutionQuickCombo.SelectedItem = Settings.Default.ResolutionQuick;
            // As in LoadSettings: a value that names no item selects the first.
            if (ResolutionQuickCombo.SelectedIndex == -1) ResolutionQuickCombo.SelectedIndex = 0;
            ActionQuickCombo.SelectedItem = Enum.Parse(typeof(TelraRix.Actions), Settings.Default.ActionQuick);
            AutoActionManualPointLimitQuickBox.Text = Settings.Default.AutoActionManualPointLimitQuick.ToString();
            DownloadAllQuickCheck.IsChecked = Settings.Default.DownloadAllQuick;
            DontStopQuickCheck.IsChecked = Settings.Default.DontStopQuick;

            PopulateSitesPanel();
            BuildFourthFormatChecks();

            QueueRoverCheck.IsChecked = Settings.Default.QueueRover;
            AddToTopCheck.IsChecked = Settings.Default.AddToTop;
            LabelCombo.SelectedItem = Settings.Default.Label;
            if (LabelCombo.SelectedIndex == -1) LabelCombo.SelectedIndex = 0;
            ResolutionCombo.SelectedItem = Settings.Default.Resolution;
            if (ResolutionCombo.SelectedIndex == -1) ResolutionCombo.SelectedIndex = 0;
            SelectorComboBox.SelectedItem = Enum.Parse(typeof(TelraRix.HowOftens), Settings.Default.HowOften);
            ActionCombo.SelectedItem = Enum.Parse(typeof(TelraRix.Actions), Settings.Default.Action);
            AutoGenerateAutoActionPointLimitCheck.IsChecked = Settings.Default.AutoGenerateAutoActionPointLimit;
            DownloadAllCheck.IsChecked = Settings.Default.DownloadAll;
            DontStopCheck.IsChecked = Settings.Default.DontStop;

            PopulateSourcesPanel();
            BuildThirdFormatChecks();
            BuildSecondFormatChecks();
            ApplyFilters();

            NewLessThanXHoursBox.Text = Settings.Default.NewLessThanXHours.ToString();
            CurrentLessThanXHoursBox.Text = Settings.Default.CurrentLessThanXHours.ToString();
            LateLessThanXHoursBox.Text = Settings.Default.LateLessThanXHours.ToString();

            WaitingColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorWaiting, 345, 264);
            NewColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorNew, 661, 708);
            CurrentColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorCurrent, 115, 34);
            LateColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorLate, 908, 989);
            VeryLateColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorVeryLate, 88, 9);
            FinishedColorPicker.SelectedColor = DateTimeToStringConverter2.ParseColor(Settings.Default.ColorFinished, 872, 825);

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
            RemoveThresholdTextBox.Text = RemoveTorrentsCheck.IsChecked == true
                ? Settings.Default.RemoveTorrentsLessThanX.ToString()
                : string.Empty;
            RemoveUnlessNoneLeftCheck.IsChecked = Settings.Default.RemoveTorrentsLessThanXPointsUnlessNoneLeft;
            FilterPornCheck.IsChecked = Settings.Default.FilterPorn;
            FilterTitlesCheck.IsChecked = Settings.Default.FilterTitles;
            FilterFileNamesCheck.IsChecked = Settings.Default.FilterFileNames;
            FilterKeywordsTextBox.Text = FilterTitlesCheck.IsChecked == true
                ? Settings.Default.FilterKeywords
                : string.Empty;

            BrowserComboBox.SelectedItem = AppActions.GetBrowserExecutable(AppActions.GetDefaultBrowser(false));
            PrivateModeCheckBox.IsChecked = Settings.Default.PrivateMode;

            if (BrowserComboBox.SelectedIndex == -1 && BrowserComboBox.Items.Count > 0)
                BrowserComboBox.SelectedIndex = 0;

            CheckForStableVersionsCheck.IsChecked = Settings.Default.CheckForStableVersions;
            CheckForBetaVersionsCheck.IsChecked = Settings.Default.CheckForBetaVersions;
            CheckForAppUpdatesOnScheduleCheck.IsChecked = Settings.Default.CheckForAppUpdatesOnSchedule;
            CheckForAppUpdatesEveryXDaysBox.Text = CheckForAppUpdatesEveryXDaysBox.IsEnabled
                ? Settings.Default.CheckForAppUpdatesEveryXDays.ToString()
                : TelraRix.TrackerData.DecodeString6(2142989985);

            CheckForDefinitionUpdatesCheck.IsChecked = Settings.Default.CheckForDefinitionUpdates;
            CheckForDefinitionUpdatesOnScheduleCheck.IsChecked = Settings.Default.CheckForDefinitionUpdatesOnSchedule;
            CheckForDefinitionUpdatesEveryXDaysBox.Text = CheckForDefinitionUpdatesEveryXDaysBox.IsEnabled
                ? Settings.Default.CheckForDefinitionUpdatesEveryXDays.ToString()
                : TelraRix.TrackerData.DecodeString3(361327468);

            ProxyCombo.SelectedValue = Settings.Default.Proxy;
            MinManualActionLimitBox.Text = Settings.Default.MinManualActionLimit.ToString();
            AutoOpenDownloadedTorrentsCheck.IsChecked = Settings.Default.AutoOpenDownloadedTorrents;
            BanTorrentBidirectionalCheck.IsChecked = Settings.Default.BanTorrentBidirectional;

            if (string.IsNullOrEmpty(Settings.Default.DownloadDirectory))
                AppActions.ApplyDownloadDirectory();

            DownloadDirectoryBox.Text = Settings.Default.DownloadDirectory;
        }

        #region Event Methods

        private void OnOptionsCancelClick(object sender, System.Windows.RoutedEventArgs e)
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

            AppActions.ResetSettingsInBackground(QueueRefresh);
        }
        #endregion
    }
}
