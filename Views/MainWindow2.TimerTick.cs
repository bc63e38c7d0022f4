/*
 * Runs the window's periodic refresh work and holds small notice, focus and pass-through helpers.
 * RunRefreshTick exits early when there is no application or main window, when FindBorder is
 * visible, or when under 500 ms have passed since lastUpdate. Otherwise it saves pending rover
 * changes, handles a pending TRF activation request, updates the status bar and schedules rover
 * scans and background work on their own intervals. When the settings save succeeded, it also
 * checks memory, at most once a minute. The static helpers forward to library calls; key1 and key2
 * change the result only in SetMaxSize and GetEnvironmentValue.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Windows;
using Amib.Threading;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;
using TelraRix.SVC;
namespace Views
{
    public partial class MainWindow2 : MainWindow5
    {
        private void RunRefreshTick()
        {
            TelraRixApp app = (TelraRixApp)DoubleToStringConverter.GetCurrentApplication(885, 875);
            if (app == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(456, 470), 336, 354) == null)
            {
                return;
            }
            if (ScalingHost.GetVisibility(FindBorder, 500, 419) == Visibility.Visible)
            {
                return;
            }
            // This throttles the tick. lastUpdate is reset only after this check passes, so a tick
            // 300 ms after the last run returns without work. The next tick is still measured from
            // that same run.
            if (IntValueConverter.IsLessThan(MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(96, 52), lastUpdate, 385, 385), new TimeSpan(0, 0, 0, 0, 500), 19, 39))
            {
                return;
            }
            lastUpdate = SubscriptionWindow.GetCurrentTime(963, 919);
            // The flag is cleared before the save starts, so the next tick starts no second save
            // unless something sets isDirty2 again. While paused or minimized, the flag stays set
            // and the save waits.
            if (isDirty2 && !app.IsPaused && !app.IsMinimized)
            {
                isDirty2 = false;
                SaveRoversToActiveFile(true, false, SaveCompleted, false);
            }
            // The closing check comes after the save, so pending rover changes are still written
            // while the window closes.
            if (isClosing)
            {
                return;
            }
            bool checkMemory = false;
            // checkMemory becomes true only when the app is not enabled and TrySaveSettings
            // succeeds. The memory section at the end runs only in that case.
            if (!app.IsEnabled && AppActions.TrySaveSettings())
            {
                checkMemory = true;
                string trfName = AppActions.GetTrfToActivate();
                // The request counts only when the TRF name is not empty and its parent directory
                // equals that of the active TRF. Clearing TrfToActivate and saving the settings
                // afterwards makes sure the request is handled once.
                if (!TelraRix.Properties.Resources.IsStringEmpty(trfName, 927, 931)
                    && FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(app.GetActiveTrfName(), 121, 110), SubscriptionDialog.GetParentDirectory(trfName, 385, 406), 379, 310))
                {
                    DateTimeToStringConverter2.CheckWindowActive(this, 320, 322);
                    Settings.Default.TrfToActivate = string.Empty;
                    AppActions.SaveSettings();
                }
            }
            UpdateStatusBar();
            if (app.IsAutoStart && !RoverPanel.IsElementEnabled(AddButton, 964, 1019))
            {
                IEnumerator windows = ElementAccessors.EnumerateWindows(ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(694, 680), 613, 608), 458, 390);
                try
                {
                    // For each MainWindow2 where CheckWindowActive returns true, focus is moved
                    // away and back. With no focus, or focus on SearchTextBox, it goes to
                    // CategoryComboBox and then SearchTextBox. Otherwise it goes to SearchTextBox
                    // and then back to the element that had it.
                    while (windows.MoveNext())
                    {
                        Window window = (Window)windows.Current;
                        if (!(window is MainWindow2))
                        {
                            continue;
                        }
                        if (!DateTimeToStringConverter2.CheckWindowActive(window, 837, 838))
                        {
                            continue;
                        }
                        DependencyObject focused = (DependencyObject)SearchFilterWindow.GetFocusedControl(window, 208, 128);
                        if (focused == null || focused == SearchTextBox)
                        {
                            Event.FocusElement(CategoryComboBox, 520, 584);
                            Event.FocusElement(SearchTextBox, 852, 788);
                        }
                        else
                        {
                            Event.FocusElement(SearchTextBox, 405, 469);
                            Event.FocusElement(focused as FrameworkElement, 1018, 954);
                        }
                    }
                }
                finally
                {
                    // This matches what foreach does: the enumerator is disposed even when the
                    // loop throws, if it implements IDisposable.
                    IDisposable disposable = windows as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }
            }
            if (!app.IsScanningRovers && !app.IsMinimized)
            {
                // A rover scan is due when none has run yet (default time) or when more than 5
                // seconds have passed. It is scheduled only while the large pool has fewer than 20
                // threads in use.
                if (IntValueConverter.AreDatesEqual(app.LastRoverScanTime, default(DateTime), 1004, 984)
                    || RoverWindow.IsLongerThan(MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(101, 49), app.LastRoverScanTime, 626, 626), new TimeSpan(0, 0, 5), 424, 392))
                {
                    SmartThreadPool pool = app.LargeWorkerPool;
                    if (Debug.GetInUseThreads(pool, 130, 168) < 20)
                    {
                        AppActions.ScheduleRefresh();
                    }
                }
            }
            CheckForScheduledUpdates();
            LoadDefinitions(null);
            // Background work starts when no scan time is recorded or when more than 10 seconds
            // have passed since LastScanTime.
            if (IntValueConverter.AreDatesEqual(app.LastScanTime, default(DateTime), 744, 732)
                || SubscriptionWindow.GetCurrentTime(341, 257) - app.LastScanTime > new TimeSpan(0, 0, 10))
            {
                AppActions.StartBackgroundWork(true);
            }
            if (!checkMemory)
            {
                return;
            }
            // This limits the memory checks to once a minute. If the last refresh was 40 seconds
            // ago, the method returns; if no refresh is recorded yet, the checks run.
            if (app.LastRefreshTime != default(DateTime) && !(DateTime.Now - app.LastRefreshTime > new TimeSpan(0, 1, 0)))
            {
                return;
            }
            app.LastRefreshTime = DateTime.Now;
            if (AppActions.GetProcessMemory(app.CurrentProcess) > Settings.Default.MaxMemoryUsage)
            {
                // Removing index 0 drops the oldest entries and keeps the last 1000. For example,
                // 1,250 entries lose 250.
                while (app.events.Count > 1000)
                {
                    app.events.RemoveAt(0);
                }
            }
            // Below the critical limit, an error dialog is shown and shutdown begins, and the
            // method returns without trimming.
            if (AppActions.GetTotalPhysicalMemory() < Settings.Default.CriticalMemoryLimit)
            {
                MessageWindow.ShowDialog(this, TrackerData.DecodeString6(2142990225), TrackerData.DecodeString(1703543906), MessageBoxImage.Error, null, null, null, null, null, false);
                StartShutdownFlow(false, false);
                return;
            }
            if (AppActions.GetTotalPhysicalMemory() >= Settings.Default.LowMemoryLimit)
            {
                return;
            }
            // This point is reached only below LowMemoryLimit. The events are trimmed, then memory
            // is read again, and the warning shows only if it is still below the limit.
            while (app.events.Count > 1000)
            {
                app.events.RemoveAt(0);
            }
            if (AppActions.GetTotalPhysicalMemory() < Settings.Default.LowMemoryLimit)
            {
                MessageWindow.Show(this, TrackerData.DecodeString2(306486524), TrackerData.DecodeString5(30271591), MessageBoxImage.Warning, null, null, null, null, null, false);
            }
        }
        /// <summary>
        /// Both notice methods return silently when there is no current application or main window,
        /// and then show a fixed message.
        /// </summary>
        private void ShowExportSavedNotice()
        {
            if (DoubleToStringConverter.GetCurrentApplication(459, 469) == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(132, 154), 445, 399) == null)
            {
                return;
            }
            MessageWindow.Show(this, TrackerData.DecodeString4(1906302038), TrackerData.DecryptString2(1140769734), MessageBoxImage.Information, null, null, null, null, null, false);
        }
        private void ShowDefinitionsSaveFailedNotice()
        {
            if (DoubleToStringConverter.GetCurrentApplication(532, 522) == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(507, 485), 485, 471) == null)
            {
                return;
            }
            MessageWindow.Show(this, TrackerData.DecryptString(747579460), TrackerData.DecryptString4(481311771), MessageBoxImage.Warning, null, null, null, null, null, false);
        }
        private static int GetRank(RoverData rover)
        {
            return rover.Rank;
        }
        private static int GetRankOrder(RoverData rover)
        {
            return rover.Rank;
        }
        /// <summary>
        /// The search box gets focus only in auto-start mode.
        /// </summary>
        private void FocusMainElement()
        {
            if (DoubleToStringConverter.GetCurrentApplication(958, 928) == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(146, 140), 1006, 988) == null)
            {
                return;
            }
            if (((TelraRixApp)Application.Current).IsAutoStart)
            {
                SearchTextBox.Focus();
            }
        }
        private void FocusSecondaryElement()
        {
            if (DoubleToStringConverter.GetCurrentApplication(129, 159) == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(944, 942), 785, 803) == null)
            {
                return;
            }
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(746, 756)).IsAutoStart)
            {
                SearchTextBox.Focus();
            }
            // ApplyRoverSorts runs whether or not auto-start is on.
            ApplyRoverSorts();
        }
        private void HandleDoubleClick()
        {
            if (DoubleToStringConverter.GetCurrentApplication(41, 55) == null)
            {
                return;
            }
            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(222, 192), 572, 526) == null)
            {
                return;
            }
            // The first match starts a download and returns. The second match shows details. Any
            // other setting value does nothing.
            if (FilterItem.AreStringsEqual(Settings.Default.TorrentDoubleClickAction, TrackerData.DecryptString2(1140769302), 835, 782))
            {
                OnExecuteStartDownload(null, null);
                return;
            }
            if (Settings.Default.TorrentDoubleClickAction == TrackerData.DecryptString4(481312221))
            {
                OnExecuteShowDetails(null, null);
            }
        }
        internal static void SetMaxSize(FrameworkElement element, double value, int key1, int key2)
        {
            // The two keys pick the dimension. For key1 = 10 and key2 = 50, 10 XOR 50 = 56, so
            // MaxHeight is set; any other result sets MaxWidth.
            if ((key2 ^ key1) == 56)
            {
                element.MaxHeight = value;
                return;
            }
            element.MaxWidth = value;
        }
        internal static string GetBaseUrlIp(ProxySite site, int key1, int key2)
        {
            return site.BaseUrlIp;
        }
        internal static void WriteBytes(Stream stream, byte[] buffer, int offset, int count, int key1, int key2)
        {
            stream.Write(buffer, offset, count);
        }
        internal static string GetEnvironmentValue(string value, int key1, int key2)
        {
            // For key1 = 4 and key2 = 56, 4 XOR 56 = 60, so the value is only trimmed. Otherwise
            // it is used as an environment variable name, whose value is returned.
            if ((key2 ^ key1) == 60)
            {
                return value.Trim();
            }
            return Environment.GetEnvironmentVariable(value);
        }
        /// <summary>
        /// The ref value is overwritten by the out result. On failure, TimeSpan.TryParse sets it to
        /// TimeSpan.Zero and the method returns false.
        /// </summary>
        internal static bool TryParseTimeout(string text, ref TimeSpan result, int key1, int key2)
        {
            return TimeSpan.TryParse(text, out result);
        }
        /// <summary>
        /// Returns the number of bytes read. This can be fewer than count, and it is 0 at the end
        /// of the stream.
        /// </summary>
        internal static int ReadBytes(Stream stream, byte[] buffer, int offset, int count, int key1, int key2)
        {
            return stream.Read(buffer, offset, count);
        }
        internal static bool FileExists(string path, int key1, int key2)
        {
            return File.Exists(path);
        }
        internal static IEnumerator GetSettingsEnumerator(SettingsPropertyValueCollection values, int key1, int key2)
        {
            return values.GetEnumerator();
        }
        internal static TimeSpan AddTimeSpans(TimeSpan first, TimeSpan second, int key1, int key2)
        {
            return first + second;
        }
        internal static long GetSubscriptionId(Subscription subscription, int key1, int key2)
        {
            return subscription.SubscriptionId;
        }
    }
}
