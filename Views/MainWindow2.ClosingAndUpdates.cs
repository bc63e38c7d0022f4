/*
 * Handles the main window's closing, shutdown, icon refresh and update checks. Closing either
 * minimizes to the tray, asks for confirmation, or hands off to StartShutdownFlow, which queues a
 * ShutdownFlow's Watch on the dispatcher. RefreshMainView redraws the status bar, icons, title and
 * optional panels, and calls CheckStartupUpdates when stable-version checks are enabled.
 * StartUpdateCheck instead connects through Services, with an UpdateCheckHandler receiving
 * failures. A timer thread marshals RunRefreshTick onto the UI thread, and several methods reread
 * the current application object on each use, returning early when it is null.
 */
namespace Views
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Timers;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Threading;
    using TelraRix;
    using TelraRix.Properties;

    public partial class MainWindow2 : MainWindow5
    {
        #region Methods

        /// <summary>
        /// Puts the help browser into silent mode; any exception is swallowed, so a failure here
        /// never reaches the caller.
        /// </summary>
        private void SuppressBrowserErrors()
        {
            try
            {
                IntToStringConverter2.SetSilentMode(HelpBrowser, true, 961, 939);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stores the active trf name in Settings.Default.LastTrfActivated but does not save the
        /// settings itself, so the value is written out only when settings are saved elsewhere.
        /// </summary>
        private void SaveLastTrfActivated(object sender, EventArgs e)
        {
            Settings.Default.LastTrfActivated = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(84, 74)).GetActiveTrfName();
        }

        /// <summary>
        /// Each tracker link handler opens a page through AppActions.OpenPageInBrowser; the address
        /// is fetched from TrackerData by a fixed numeric key, and the handlers differ only in that
        /// key and the lookup method used.
        /// </summary>
        private void OnFirstTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecryptString(747579518));
        }

        private void OnSecondTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecodeString(1703543873));
        }

        private void OnThirdTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecodeString2(306486421));
        }

        private void OnFourthTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecryptString3(1354512654));
        }

        private void OnFifthTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecryptString2(1140769773));
        }

        private void OnSixthTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecryptString4(481311799));
        }

        private void OnSeventhTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecodeString6(2142989950));
        }

        private void OnEighthTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecodeString5(30271613));
        }

        private void OnNinthTrackerLinkClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenPageInBrowser(TrackerData.DecodeString3(361327229));
        }

        /// <summary>
        /// Unlike the link handlers above, this goes through AppActions.OpenInBrowser with an
        /// explicit browser choice, Browsers.IE, and a true flag.
        /// </summary>
        private void OnOpenInInternetExplorerClick(object sender, MouseButtonEventArgs e)
        {
            AppActions.OpenInBrowser(TrackerData.DecodeString4(1906302389), Browsers.IE, true);
        }

        private void OnQuickStartCheckBoxChanged(object sender, RoutedEventArgs e)
        {
            bool? isChecked = HelpShowCheckBox.IsChecked;
            // IsChecked is a nullable bool; both the unchecked and the indeterminate (null) states
            // leave ShowQuickStart untouched and only hide the panel, while a checked box clears
            // the setting and saves immediately.
            if (isChecked.HasValue && isChecked.GetValueOrDefault())
            {
                Settings.Default.ShowQuickStart = false;
                AppActions.SaveSettings();
            }
            FilterItem.SetVisibility(QuickStartGrid, Visibility.Collapsed, 156, 229);

            // Null is passed as the navigation target for the help browser; any exception is
            // ignored so the handler still reaches the next-panel or focus step.
            try { DateTimeToStringConverter.NavigateTo(HelpBrowser, null, 922, 990); }
            catch { }

            // When showGettingPreparedNext is set, the getting-prepared panel is shown next and the flag is
            // reset. Search focus is skipped so that the next panel keeps it.
            if (showGettingPreparedNext)
            {
                FilterItem.SetVisibility(GettingPreparedGrid, Visibility.Visible, 869, 796);
                showGettingPreparedNext = false;
                return;
            }
            SearchTextBox.Focus();
        }

        private void OnGettingPreparedCheckBoxChanged(object sender, RoutedEventArgs e)
        {
            // Same pattern as the quick-start handler, but this panel never chains to another one
            // and focus always returns to the search box.
            bool? isChecked = GettingPreparedCheckBox.IsChecked;
            if (isChecked.HasValue && isChecked.GetValueOrDefault())
            {
                Settings.Default.ShowGettingPrepared = false;
                AppActions.SaveSettings();
            }
            FilterItem.SetVisibility(GettingPreparedGrid, Visibility.Collapsed, 666, 739);
            SearchTextBox.Focus();
        }

        /// <summary>
        /// The handler always cancels the close or leaves it to another path. Either the window
        /// goes to the tray, or the user declines the prompt, or the shutdown runs through
        /// StartShutdownFlow, which itself sets Cancel.
        /// </summary>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // These early returns leave e.Cancel false, so with no application object or main
            // window the close proceeds without tray, prompt or shutdown flow.
            if (DoubleToStringConverter.GetCurrentApplication(35, 61) == null)
                return;
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(274, 268), 969, 1019) == null)
                return;

            // Holding either Shift key skips both the close-to-tray branch and the exit prompt,
            // going straight to the shutdown flow.
            bool shiftPressed = false;
            if (ScalingHost.IsKeyPressed(Key.LeftShift, 298, 262) || ScalingHost.IsKeyPressed(Key.RightShift, 350, 370))
                shiftPressed = true;

            // Close-to-tray applies only while AllowDownload is false; it turns notifications on,
            // minimizes the window and cancels the close, so the application keeps running.
            if (!((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(548, 570)).AllowDownload && !shiftPressed)
            {
                if (Settings.Default.CloseToTray)
                {
                    ((TelraRixApp)Application.Current).EnableNotifications = true;
                    WindowState = WindowState.Minimized;
                    e.Cancel = true;
                    return;
                }
            }

            // The exit prompt is skipped while AutoSearch is set; any result other than Yes clears
            // AllowDownload and cancels the close.
            if (Settings.Default.ConfirmOnExit && !AutoSearch && !shiftPressed)
            {
                if (MessageWindow.ShowDialog(this,
                    TrackerData.DecryptString(747579519), TrackerData.DecryptString4(481311796),
                    MessageBoxImage.Question, MessageBoxButton.YesNo,
                    MessageBoxResult.Yes, null, null, null, false) != MessageResult.Yes)
                {
                    ((TelraRixApp)Application.Current).AllowDownload = false;
                    e.Cancel = true;
                    return;
                }
            }

            // Shutdown is handed to StartShutdownFlow before Cancel is set, so on this path the
            // close event itself never completes.
            StartShutdownFlow(true, false);
            e.Cancel = true;
        }

        /// <summary>
        /// Prepares a ShutdownFlow owned by this window and logs a UI event. Outside auto-start
        /// mode it logs off through AppActions.LogOff(true) and the flow is never run. In
        /// auto-start mode, IsTrialMode works as a guard: the first call sets it and queues Watch,
        /// and later calls return early.
        /// </summary>
        public void StartShutdownFlow(bool exitRequested, bool keepWaiting)
        {
            ShutdownFlow flow = new ShutdownFlow();
            flow.Cancelled = exitRequested;
            flow.KeepWaiting = keepWaiting;
            flow.Owner = this;
            AppActions.LogUiEvent(TrackerData.DecryptString(747579512), (string)null);

            if (!((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(280, 262)).IsAutoStart)
            {
                AppActions.LogOff(true);
                return;
            }

            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(101, 123)).IsTrialMode)
                return;

            ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(540, 514)).IsTrialMode = true;
            if (DoubleToStringConverter.GetCurrentApplication(515, 541) == null)
                return;

            // BeginInvoke queues Watch asynchronously, so this method returns before the flow does
            // any work.
            Application.Current.Dispatcher.BeginInvoke(new Action(flow.Watch), new object[0]);
        }

        /// <summary>
        /// Sums the torrent lists of all rovers in the model, counting null or empty lists as zero;
        /// for example, rovers with 2, null and 5 torrents give 7. It returns -1 when the
        /// application or rover list is missing or empty, when the rover count changes during the
        /// loop, or when reading a rover throws.
        /// </summary>
        private int CountTorrents()
        {
            if (DoubleToStringConverter.GetCurrentApplication(166, 184) == null)
                return -1;

            int count = -1;
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(360, 374)).model.Rovers == null)
                return count;
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(652, 658)).model.Rovers.Count <= 0)
                return count;

            int roverCount = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(86, 72)).model.Rovers.Count;
            count = 0;
            for (int index = 0; index < roverCount; index++)
            {
                if (DoubleToStringConverter.GetCurrentApplication(38, 56) == null)
                    return -1;
                // The count is rechecked on every pass because a changed size would make the
                // partial sum meaningless, so -1 is returned instead of a wrong total.
                if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(717, 723)).model.Rovers.Count != roverCount)
                    return -1;

                try
                {
                    RoverData rover = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(183, 169)).model.Rovers[index];
                    List<TorrentData> torrents = rover.Torrents;
                    if (torrents != null && torrents.Count > 0)
                        count += torrents.Count;
                }
                catch
                {
                    return -1;
                }
            }
            return count;
        }

        /// <summary>
        /// Builds a ShutdownHandler carrying the restart flag, shutdown state and this window, then
        /// logs the event. It queues handler.Execute on the application's dispatcher, but with no
        /// application object it returns after logging and queues nothing.
        /// </summary>
        private void ApplyShutdownState(bool exitWithRestart, ShuttingDown shutdownState)
        {
            ShutdownHandler handler = new ShutdownHandler();
            handler.ExitWithRestart = exitWithRestart;
            handler.ShutdownState = shutdownState;
            handler.MainWindow = this;
            AppActions.LogUiEvent(TrackerData.DecodeString2(306486422), (string)null);

            if (DoubleToStringConverter.GetCurrentApplication(114, 108) == null)
                return;

            IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(531, 525), 505, 494).BeginInvoke(new Action(handler.Execute), new object[0]);
        }

        /// <summary>
        /// Sets the window icon from the default image, then the tray icon. A tray icon frame from
        /// the application is converted and used when present; otherwise a bitmap from a relative
        /// resource is turned into an icon. Each step swallows its own exceptions, so a failed
        /// window icon still lets the tray icon be set, and a missing taskbar icon ends the method
        /// after the window icon.
        /// </summary>
        private void LoadWindowIcon()
        {
            if (DoubleToStringConverter.GetCurrentApplication(497, 495) == null)
                return;

            try
            {
                ImageSource image = AppActions.LoadDefaultImage();
                IntValueConverter.SetWindowIcon(this, image, 956, 904);
            }
            catch { }

            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(473, 455)).GetTaskbarIcon() == null)
                return;

            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(86, 72)).GetTrayIconFrame() != null)
            {
                try
                {
                    System.Drawing.Icon trayIcon = ShuttingDown.ConvertFrameToIcon(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(585, 599)).GetTrayIconFrame(), 929, 989);
                    // A null result from ConvertFrameToIcon leaves the current tray icon
                    // unchanged.
                    if (trayIcon != null)
                        FilterItem.SetTrayIcon(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(484, 506)).GetTaskbarIcon(), trayIcon, 450, 467);
                }
                catch { }
            }
            else
            {
                try
                {
                    // The resource path comes from TrackerData; any failure while loading the
                    // resource or building the icon is caught below, leaving the tray icon
                    // unchanged.
                    System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(Application.GetResourceStream(new Uri(TrackerData.DecodeString4(1906302388), UriKind.Relative)).Stream);
                    if (bitmap != null)
                        ((TelraRixApp)Application.Current).GetTaskbarIcon().Icon = System.Drawing.Icon.FromHandle(bitmap.GetHicon());
                }
                catch { }
            }
        }

        public void RefreshMainView(bool force, bool showRates, long downloadsLeft, bool checkForUpdate)
        {
            // Refreshes every icon, text and panel that depends on application state, then saves
            // the settings at the end.
            UpdateStatusBar();
            ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(131, 157)).RefreshAppIcon();
            LoadWindowIcon();
            UpdateTitleAndTrayTooltip();
            SearchEngineInfo.SetToolTip(DonateImage, Settings.Default.DonateUrl, 648, 691);
            SearchEngineInfo.SetToolTip(this.LogoImage, Settings.Default.DonateUrl, 872, 851);

            if (Settings.Default.CheckForStableVersions)
            {
                // checkForUpdate both shows the result and forces the check, so an explicit check
                // ignores any stored ignored version. For example, checkForUpdate false with force
                // true still forces the prompt for a newer version but says nothing when the
                // current one is latest.
                CheckStartupUpdates(checkForUpdate, checkForUpdate ? true : force, this);
            }

            // A first run hides the optional panels; later runs show them.
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(540, 514)).IsFirstRun)
                CollapseOptionalPanels();
            else
                ShowOptionalPanels();

            _ = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(282, 260)).ContentLength;
            // The status border is visible only while UseProxy is set.
            StatusBorder.Visibility = ((TelraRixApp)Application.Current).UseProxy ? Visibility.Visible : Visibility.Collapsed;
            AppActions.SaveSettings();
        }

        public void UpdateStatusBar()
        {
            TimeSpan elapsed = MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(304, 356), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(754, 748)).ExpiryDate, 638, 638);
            MessageWindow.SubtractTimeSpan(LongToSizeConverter.GetTimeDownloadsLeft(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(841, 855)).CurrentSubscription, 862, 779), elapsed, 324, 287);

            int downloadsLeft = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(945, 943)).CurrentSubscription.DownloadsLeft;
            // A DownloadsLeft of -1 is shown as a fixed TrackerData text instead of a number; any
            // other value is shown as its digits.
            DownloadsLeftText.Text = downloadsLeft == -1 ? TrackerData.DecodeString(1703543878) : downloadsLeft.ToString();

            DownloadsPanel.ToolTip = TrackerData.DecodeString5(30271612);
        }

        /// <summary>
        /// Runs on a System.Timers.Timer thread, so the UI work must be marshalled; with no
        /// application object the tick is dropped.
        /// </summary>
        private void OnRefreshTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (DoubleToStringConverter.GetCurrentApplication(244, 234) == null)
                return;

            // Invoke at Send priority blocks the timer thread until RunRefreshTick has
            // finished on the UI thread, ahead of other queued work.
            IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(924, 898), 41, 62).Invoke(new Action(RunRefreshTick), DispatcherPriority.Send, new object[0]);
        }

        /// <summary>
        /// Starts a non-silent update check when stable checks are enabled and either both timing
        /// conditions hold or no search time has been recorded. The timing conditions are a last
        /// login older than CheckForAppUpdatesEveryXDays days and a last search more than 30
        /// minutes ago. For example, with a 7-day interval, a login 8 days ago and a search 45
        /// minutes ago start a check, but a search 10 minutes ago does not.
        /// </summary>
        private void CheckForScheduledUpdates()
        {
            if (DoubleToStringConverter.GetCurrentApplication(390, 408) == null)
                return;
            if (!Settings.Default.CheckForStableVersions)
                return;

            if (Settings.Default.CheckForAppUpdatesOnSchedule
                && RoverWindow.IsLongerThan(MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(363, 319), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(168, 182)).LastLoginTime, 103, 103), new TimeSpan(Settings.Default.CheckForAppUpdatesEveryXDays, 0, 0, 0), 824, 792)
                && MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(883, 807), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(737, 767)).LastSearchTime, 444, 444) > new TimeSpan(0, 30, 0))
            {
                StartUpdateCheck(false, this);
                return;
            }

            // A default LastSearchTime means no search time is set; this branch runs even when
            // scheduled checks are turned off.
            if (((TelraRixApp)Application.Current).LastSearchTime == default(DateTime))
            {
                StartUpdateCheck(false, this);
            }
        }

        public void StartUpdateCheck(bool silent, Window dialog)
        {
            // Wraps the silent flag, dialog and owner in an UpdateCheckHandler; its HandleFailure
            // is the callback passed to Services.Connect, and the handler's Silent value is also
            // passed on to the connect call.
            UpdateCheckHandler handler = new UpdateCheckHandler();
            handler.Silent = silent;
            handler.Dialog = dialog;
            handler.Owner = this;
            Services.Connect(false, false, handler.Silent, new ConnectCallback(handler.HandleFailure));
        }

        /// <summary>
        /// Runs on the server's answer to a connect: when its version is newer than the running
        /// one, asks whether to open the download page (UpdateChannelHandler: No stores the
        /// version as ignored, and an ignored version is asked again only when forced). Where
        /// showResult asks, a check that finds nothing newer says so.
        /// </summary>
        public void CheckStartupUpdates(bool showResult, bool force, Window dialog)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;
            if (!AppActions.IsUpdateAvailable())
            {
                // The "latest version" message appears only when showResult is true and uses the
                // version text from CreateVersionInfo(false).
                if (showResult)
                    MessageWindow.Show(dialog, "Version " + AppActions.CreateVersionInfo(false) + " is the latest version.", "Update check", MessageBoxImage.Information, null, null, null, null, null, false);
                return;
            }

            UpdateChannelHandler handler = new UpdateChannelHandler();
            // The beta channel is offered when it is chosen and its latest version is newer than
            // the stable one.
            handler.UseBeta = Settings.Default.CheckForBetaVersions && Event.CompareVersions(app.LatestVersion, app.CurrentVersion, 1004, 1006);
            // Without the beta channel, the version offered is CurrentVersion rather than
            // LatestVersion.
            handler.Version = handler.UseBeta ? app.LatestVersion : app.CurrentVersion;
            // The ignored-version match compares text from DetailsWindow.ToText with
            // IgnoreUpdateVersion, so both must be written in the same form to suppress the
            // prompt.
            if (!force && DetailsWindow.ToText(handler.Version, 188, 196) == Settings.Default.IgnoreUpdateVersion)
                return;
            // The user's answer goes to handler.SelectChannel, which decides between opening the
            // download page and storing the ignored version.
            MessageWindow.Show(dialog, "Version " + handler.Version + " is available. Open its download page?", "Update check", MessageBoxImage.Question, MessageBoxButton.YesNo, MessageBoxResult.Yes, new MessageCallback(handler.SelectChannel), null, null, false);
        }

        #endregion Methods
    }
}
