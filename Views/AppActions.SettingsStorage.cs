/*
 * Builds free file names, decides whether an update is available, and saves, resets and locates
 * the settings file. Settings writes and resets share settingsSaveLock, while the plain file read
 * and the temp-file copy use SettingsLock. A failed save is retried once, either after a short
 * sleep or later on the UI dispatcher, and a second failure is reported and a notice is shown. A
 * failed try-save, or a failed background reset, queues a forced reset on the application's worker
 * pool at highest priority, which then hands the settings path to ForceResetHandler on the
 * dispatcher. The background reset paths return early when there is no current application.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Amib.Threading;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public static partial class AppActions
    {
        // Created once on first use, then reused.
        private static Action onSettingsSaved;

        /// <summary>
        /// Returns path itself when it is free, meaning no file exists there and it is not in
        /// LoadOpenList. Otherwise it recurses with a counter added to the name, raising index by
        /// one each time, so the first candidate with the default index carries 2. The result is
        /// null for an empty path or an over-long folder.
        /// </summary>
        public static string BuildUniqueFileName(string path, int index = 2)
        {
            if (TelraRix.Properties.Resources.IsStringEmpty(path, 893, 833))
            {
                return null;
            }
            string name = null;
            string extension = string.Empty;
            // The folder is the part of path before the last backslash. The name below is taken
            // from position 0, so it still includes the folder.
            string folder = TelraRix.FilterItem.GetSubstring(path, 0, RoverPanel.FindLastIndexOfChar(path, '\\', 796, 769), 1015, 948);
            // Without a dot the whole path is the name and the extension stays empty. With a dot,
            // the name ends at the last dot and the extension keeps that dot and what follows.
            if (OptionsWindow.IndexOfChar(path, '.', 563, 540) == -1)
            {
                name = path;
            }
            else
            {
                name = TelraRix.FilterItem.GetSubstring(path, 0, RoverPanel.FindLastIndexOfChar(path, '.', 497, 492), 157, 222);
                extension = SearchSiteIconConverter.SubstringFrom(path, RoverPanel.FindLastIndexOfChar(path, '.', 245, 232), 585, 638);
            }
            // A folder longer than 247 characters is refused with a warning dialog, and null is
            // returned instead of a name.
            if (DoubleToStringConverter.GetStringLength(folder, 447, 419) > 247)
            {
                MessageWindow.ShowDialog(null, MainPanel.JoinThree(TelraRix.TrackerData.DecodeString6(2142989855), folder, TelraRix.TrackerData.DecodeString2(306486550), 491, 434), TelraRix.TrackerData.DecodeString2(306486551), MessageBoxImage.Warning, MessageBoxButton.OK, null, null, null, null, false);
                return null;
            }
            // A path over 259 characters is shortened by trimming the end of the name and keeping
            // the extension.
            if (DoubleToStringConverter.GetStringLength(path, 695, 683) > 259)
            {
                // For example, a 270-character path gives an excess of 11 characters to cut from
                // the name.
                int excess = DoubleToStringConverter.GetStringLength(path, 559, 563) - 259;
                string counter = string.Empty;
                Regex counterRegex = new Regex(TelraRix.TrackerData.DecryptString(747579851), RegexOptions.CultureInvariant);
                Match match = HowOftenToVisibilityConverter.MatchPattern(counterRegex, name, 109, 43);
                // When the regex finds a non-empty capture in the name, its length is added to the
                // excess and its text is re-appended after the cut, so that part survives the
                // trimming.
                if (DateTimeToStringConverter2.IsSuccess(match, 983, 998) && !TelraRix.Properties.Resources.IsStringEmpty(NullableBoolToIntConverter.GetCaptureValue(match, 3, 69), 87, 107))
                {
                    excess += TelraRix.RegisterLogIn.GetCaptureLength(match, 893, 804);
                    counter = NullableBoolToIntConverter.GetCaptureValue(match, 560, 630);
                }
                // The shortened path is the trimmed name, then the kept capture text, then the
                // extension.
                path = MainPanel.JoinThree(TelraRix.FilterItem.GetSubstring(name, 0, DoubleToStringConverter.GetStringLength(name, 997, 1017) - excess, 490, 425), counter, extension, 39, 126);
            }
            // The file system and the list from LoadOpenList are both checked, so a name that is
            // still in that list is not reused even before its file exists.
            if (!MainWindow2.FileExists(path, 697, 693) && !StringExtension.SafeContains((IEnumerable<string>)LoadOpenList(), path, false))
            {
                return path;
            }
            // When the name contains the decoded marker, the regex replacement rewrites it before
            // the new counter is appended.
            if (!TelraRix.Properties.Resources.IsStringEmpty(name, 74, 118) && MainWindow3.ContainsOrMatch(name, TelraRix.TrackerData.DecodeString5(30271962), 666, 668))
            {
                name = Regex.Replace(name, TelraRix.TrackerData.DecryptString(747579844), TelraRix.TrackerData.DecryptString4(481312062));
            }
            // This dot test runs on the current path, which may be the shortened one. With no dot,
            // no extension is appended and the counter is wrapped in other separators.
            if (path.LastIndexOf('.') == -1)
            {
                return BuildUniqueFileName(string.Concat(name, TelraRix.TrackerData.DecryptString4(481312151), index, TelraRix.TrackerData.DecryptString2(1140769410)), index + 1);
            }
            return BuildUniqueFileName(string.Concat(name, TelraRix.TrackerData.DecryptString3(1354512570), index, TelraRix.TrackerData.DecodeString2(306486632), extension), index + 1);
        }

        /// <summary>
        /// Three rules are checked in order, and the first that holds returns true. The first needs
        /// beta checks to be enabled and LatestVersion to pass CompareVersions against both the
        /// built version info and CurrentVersion. The second needs stable checks to be enabled and
        /// CurrentVersion to pass against the built version info. The third needs the label text to
        /// contain the decoded string and MinimumVersion to be greater than the built version info.
        /// </summary>
        public static bool IsUpdateAvailable()
        {
            if (TelraRix.Properties.Settings.Default.CheckForBetaVersions
                && TelraRix.Event.CompareVersions(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(555, 565)).LatestVersion, CreateVersionInfo(false), 944, 946)
                && TelraRix.Event.CompareVersions(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(588, 594)).LatestVersion, ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(684, 690)).CurrentVersion, 1004, 1006))
            {
                return true;
            }
            if (TelraRix.Properties.Settings.Default.CheckForStableVersions
                && TelraRix.Event.CompareVersions(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(353, 383)).CurrentVersion, CreateVersionInfo(false), 906, 904))
            {
                return true;
            }
            if (StringExtension.SafeContains(BuildLabelText(true, false), TelraRix.TrackerData.DecryptString2(1140769347), true)
                && ((TelraRixApp)Application.Current).MinimumVersion > CreateVersionInfo(false))
            {
                return true;
            }
            return false;
        }

        public static bool SaveSettings()
        {
            // Both overloads start at attempt 1. Without retryNow, a failure is retried later on
            // the dispatcher instead of blocking the caller.
            return SaveSettingsWithRetry(1, false);
        }

        public static bool SaveSettings(bool retryNow)
        {
            return SaveSettingsWithRetry(1, retryNow);
        }

        /// <summary>
        /// Before writing, CurrentVersion is refreshed and LastSave is stamped with the local time
        /// and the UTC offset. The return value reflects only this call's own write, so it is false
        /// whenever the first write throws, even if a retry later succeeds.
        /// </summary>
        private static bool SaveSettingsWithRetry(int attempt, bool retryNow)
        {
            bool saved = false;
            try
            {
                TelraRix.Properties.Settings.Default.CurrentVersion = DetailsWindow.ToText(CreateVersionInfo(false), 891, 771);
                TelraRix.Properties.Settings settings = TelraRix.Properties.Settings.Default;
                DateTime savedAt = SubscriptionWindow.GetCurrentTime(110, 58);
                DateTimeOffset offsetNow = NullableBoolToVisibilityConverter.GetCurrentTime(561, 577);
                settings.LastSave = MainPanel.JoinThree(savedAt.ToString(), TelraRix.TrackerData.DecodeString5(30271957), PurchaseWindow.GetOffset(ref offsetNow, 409, 389).ToString(), 785, 840);
                object syncRoot;
                // settingsSaveLock serializes this write with the other settings operations below that
                // take the same lock.
                MainWindow3.LockObject(syncRoot = settingsSaveLock, 570, 637);
                try
                {
                    // The write runs under settingsSaveLock, the same lock that TrySaveSettings
                    // and ResetSettingsThenRun take, so a save never overlaps another settings
                    // write or a reset.
                    TelraRix.FileData.SaveSettings(TelraRix.Properties.Settings.Default, 1014, 927);
                }
                finally
                {
                    TelraRix.Event.ReleaseLock(syncRoot, 649, 708);
                }
                saved = true;
            }
            catch (Exception ex)
            {
                // Only a second failure is reported. It raises an error event that carries the
                // attempt number and shows the notice, so there are at most two attempts in all.
                if (attempt > 1)
                {
                    DispatchEvent(new TelraRix.Event(9052, TelraRix.TrackerData.DecryptString3(1354512569), EventLevels.Error, TelraRix.TrackerData.DecodeString4(1906302331), TelraRix.TrackerData.DecryptString2(1140769344), null, ex, null, null, null, TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecryptString2(1140769345), attempt.ToString(), 18, 96)), true, false, true);
                    if (onSettingsSaved == null)
                    {
                        onSettingsSaved = new Action(ShowNotice);
                    }
                    Action showNotice = onSettingsSaved;
                    // On the dispatcher thread the notice runs at once. Elsewhere it is posted to
                    // the dispatcher, and it is skipped when no application exists.
                    if (TelraRix.UpdateProgress.IsOnDispatcherThread(IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(174, 176), 359, 368), 636, 613))
                    {
                        showNotice();
                    }
                    else if (DoubleToStringConverter.GetCurrentApplication(185, 167) != null)
                    {
                        IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(700, 674), 823, 800).BeginInvoke(new Action(() => showNotice()), new object[0]);
                    }
                }
                else if (retryNow)
                {
                    // The synchronous retry waits 500 ms and runs as attempt 2. Its result is not
                    // used.
                    Thread.Sleep(500);
                    attempt++;
                    SaveSettingsWithRetry(attempt, retryNow);
                }
                else if (Application.Current != null)
                {
                    // The deferred retry runs as attempt 2 at ContextIdle priority, after the
                    // dispatcher's pending work. Nothing is retried when Application.Current is
                    // null.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => SaveSettingsWithRetry(attempt + 1, retryNow)), DispatcherPriority.ContextIdle, new object[0]);
                }
                saved = false;
            }
            return saved;
        }

        /// <summary>
        /// Saves through EventLogWindow under settingsSaveLock. On failure it logs an event and
        /// queues a forced reset with the question enabled and no callback, then returns false.
        /// </summary>
        public static bool TrySaveSettings()
        {
            bool result;
            try
            {
                object syncRoot;
                MainWindow3.LockObject(syncRoot = settingsSaveLock, 525, 586);
                try
                {
                    EventLogWindow.SaveSettings(TelraRix.Properties.Settings.Default, 524, 621);
                }
                finally
                {
                    TelraRix.Event.ReleaseLock(syncRoot, 823, 890);
                }
                result = true;
            }
            catch (Exception ex)
            {
                DispatchEvent(new TelraRix.Event(2113, TelraRix.TrackerData.DecodeString(1703544289), EventLevels.Log, TelraRix.TrackerData.DecodeString5(30271862), TelraRix.TrackerData.DecodeString2(306486633), null, ex, null, null, null, null), true, false, true);
                QueueSettingsReset(null, true, ex);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Does nothing without a current application. Otherwise the reset and then the action run
        /// on the worker pool at highest priority, with the action passed as the work item's state.
        /// </summary>
        public static void ResetSettingsInBackground(Action action)
        {
            if (DoubleToStringConverter.GetCurrentApplication(82, 76) == null)
            {
                return;
            }
            ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(602, 580)).WorkerPool.QueueWorkItem(new WorkItemCallback(ResetSettingsThenRun), action, WorkItemPriority.Highest);
        }

        /// <summary>
        /// The settings are reset under settingsSaveLock before the caller's action runs. If either step
        /// throws, the error is reported with the action attached as the callback.
        /// </summary>
        private static object ResetSettingsThenRun(object state)
        {
            // Returns null on every path, because the work item's result is not needed.
            if (DoubleToStringConverter.GetCurrentApplication(29, 3) == null)
            {
                return null;
            }
            Action action = null;
            if (state != null)
            {
                action = (Action)state;
            }
            try
            {
                object syncRoot;
                MainWindow3.LockObject(syncRoot = settingsSaveLock, 655, 712);
                try
                {
                    CommentView.ResetSettings(TelraRix.Properties.Settings.Default, 696, 665);
                }
                finally
                {
                    TelraRix.Event.ReleaseLock(syncRoot, 467, 414);
                }
                // The action runs only after the reset has finished and the lock is released, and
                // it is skipped for null state.
                if (action != null)
                {
                    action();
                }
            }
            catch (Exception exception)
            {
                QueueSettingsReset(action, true, exception);
            }
            return null;
        }

        /// <summary>
        /// The three arguments are packed into one ForceResetSettingsStruct, because a pool work
        /// item takes a single state object.
        /// </summary>
        public static void QueueSettingsReset(Action callback, bool showQuestion, Exception exception)
        {
            if (DoubleToStringConverter.GetCurrentApplication(774, 792) == null)
            {
                return;
            }
            ForceResetSettingsStruct parameter = new ForceResetSettingsStruct
            {
                ShowQuestion = showQuestion,
                Callback = callback,
                Exception = exception
            };
            ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(994, 1020)).WorkerPool.QueueWorkItem(new WorkItemCallback(RunSettingsReset), parameter, WorkItemPriority.Highest);
        }

        /// <summary>
        /// The reset of the settings file (ForceResetHandler), and then the callback, if any, run
        /// on the UI dispatcher. The application is checked again
        /// after the path lookup because shutdown may happen in between.
        /// </summary>
        private static object RunSettingsReset(object state)
        {
            if (DoubleToStringConverter.GetCurrentApplication(448, 478) == null)
            {
                return null;
            }
            ForceResetSettingsStruct resetInfo = (ForceResetSettingsStruct)state;
            string settingsPath = GetSettingsFilePath();
            if (DoubleToStringConverter.GetCurrentApplication(1002, 1012) == null)
            {
                return null;
            }
            // The handler gets the reset info and the settings path, the latter in its field named
            // userName.
            ForceResetHandler handler = new ForceResetHandler { resetSettings = resetInfo, userName = settingsPath };
            // ExecuteReset is posted with BeginInvoke, so this worker thread does not wait for the
            // reset.
            IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(674, 700), 205, 218).BeginInvoke(new Action(handler.ExecuteReset), new object[0]);
            return null;
        }

        /// <summary>
        /// Once the application is initialized, the path comes from the portable settings provider,
        /// found under the decoded key, as its folder combined with its file name. Before that, it
        /// falls back to the per-user roaming-and-local configuration file of the executable.
        /// </summary>
        public static string GetSettingsFilePath()
        {
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(353, 383)).IsInitialized)
            {
                return Path.Combine(((PortableSettingsProvider)DoubleToStringConverter.GetSettingsProvider(TelraRix.HoverBubble.GetProviders(TelraRix.Properties.Settings.Default, 146, 253), TelraRix.TrackerData.DecodeString2(306486672), 426, 457)).GetAppSettingsPath(), ((PortableSettingsProvider)TelraRix.HoverBubble.GetProviders(TelraRix.Properties.Settings.Default, 34, 77)[TelraRix.TrackerData.DecodeString2(306486672)]).GetAppSettingsFilename());
            }
            return ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath;
        }

        public static string ReadSanitizedFile(string path)
        {
            string result;
            object syncRoot;
            // Only the read runs under SettingsLock. Characters that are not visible ASCII are
            // removed after the lock is released.
            MainWindow3.LockObject(syncRoot = SettingsLock, 430, 489);
            try
            {
                result = RoverWindow.ReadFileText(path, 537, 539);
            }
            finally
            {
                TelraRix.Event.ReleaseLock(syncRoot, 641, 716);
            }
            result = StringExtension.CleanNonVisibleAsciiCharacters(result);
            return result;
        }

        /// <summary>
        /// Writes content to a temp file beside filePath and then copies it over filePath. The
        /// target is therefore replaced only after the write has completed and the temp file has
        /// been confirmed to exist.
        /// </summary>
        public static void CopyFileAndDelete(string content, string filePath)
        {
            int folderEnd = RoverPanel.FindLastIndexOfChar(filePath, '\\', 327, 346);
            int extensionStart = RoverPanel.FindLastIndexOfChar(filePath, '.', 411, 390);
            string folder = TelraRix.FilterItem.GetSubstring(filePath, 0, folderEnd, 838, 773);
            // The name is the text between the last backslash and the last dot, and it is
            // sanitized before it is used in the temp file name.
            string name = TelraRix.FilterItem.GetSubstring(filePath, folderEnd + 1, extensionStart - folderEnd - 1, 403, 464);
            name = TelraRix.Properties.Resources.SanitizeFileName(name, 381, 279);
            // BuildUniqueFileName picks a free temp name in the same folder, so an existing file
            // is never overwritten by the temp write.
            string tempFileName = BuildUniqueFileName(TelraRix.SVC.ServicesClient.ConcatenateStrings(folder, TelraRix.TrackerData.DecodeString5(30271956), name, TelraRix.TrackerData.DecryptString3(1354512568), 67, 43), 2);
            object syncRoot;
            MainWindow3.LockObject(syncRoot = SettingsLock, 27, 92);
            try
            {
                tempFileName.WriteAllTextTo(content);
                if (!File.Exists(tempFileName))
                {
                    throw new Exception(TelraRix.TrackerData.DecodeString4(1906302408));
                }
                FileInfo tempFile = new FileInfo(tempFileName);
                // Overwriting is allowed, so an existing target is replaced. The temp file is
                // deleted only after a successful copy.
                tempFile.CopyTo(filePath, true);
                tempFile.Delete();
            }
            finally
            {
                // The lock taken above on SettingsLock is released here.
                Monitor.Exit(syncRoot);
            }
        }

        public static bool IsDiskFullException(Exception ex)
        {
            // Only the low 16 bits of the error code are compared. For example, a code of
            // 0x80070070 masks to 0x70, which is 112, so the method returns true.
            long errorCode = MainPanel.GetErrorCode(ex, 566, 603) & 65535;
            if (errorCode == 39L)
            {
                return true;
            }
            return errorCode == 112L;
        }
    }
}
