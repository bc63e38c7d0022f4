/*
 * Holds shared helpers and state for the AppActions partial class: prompt methods that show a
 * warning and may call LogOff, static string lists, two lock objects, a startup-folder path, and
 * private sealed classes that carry captured values into callbacks. Most of these methods return
 * early when GetCurrentApplication yields null or GetMainWindow finds no window for it, so they do
 * nothing once the application or its main window is gone. RetryState feeds SaveSettingsWithRetry
 * an incremented attempt count. TorrentCallback parses a fetched page and then starts or stops a
 * download. FailureHandler2 sorts a download result into an error, refusal, empty-source or
 * DownloadFile path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Shows an ownerless warning and then calls LogOff(true), but only when both the current
        /// application and its main window exist; otherwise neither happens.
        /// </summary>
        static void ShowStartupPrompt()
        {
            if (DoubleToStringConverter.GetCurrentApplication(527, 529) == null)
                return;

            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(401, 399), 902, 948) == null)
                return;

            // The ShowDialog result is not read, so any way of closing the dialog is followed by
            // LogOff(true).
            MessageWindow.ShowDialog(null, TelraRix.TrackerData.DecodeString6(2142989907), TelraRix.TrackerData.DecodeString(1703544231), MessageBoxImage.Warning, null, null, null, null, null, false);
            LogOff(true);
        }

        /// <summary>
        /// Callback with an untyped state: it must be a CultureHolder, or the cast throws
        /// InvalidCastException, and a null state throws NullReferenceException on the assignment;
        /// it stores the CurrentCulture of the thread returned by GetCurrentThread.
        /// </summary>
        static void ApplyCulture(object state)
        {
            ((CultureHolder)state).Culture = TelraRix.Alert.GetCurrentThread(533, 596).CurrentCulture;
        }

        /// <summary>
        /// Shows the warning with the main window as owner, then calls LogOff(false); unlike
        /// ShowStartupPrompt it runs no application or main-window check first and passes false to
        /// LogOff.
        /// </summary>
        private static void ShowStartupDisabled()
        {
            MessageWindow.ShowDialog(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(506, 484), 294, 276), TelraRix.TrackerData.DecodeString5(30271906), TelraRix.TrackerData.DecodeString2(306486613), MessageBoxImage.Warning, null, null, null, null, null, false);

            LogOff(false);
        }

        /// <summary>
        /// Same guards as ShowStartupPrompt, but uses MessageWindow.Show instead of ShowDialog and
        /// does not log off afterwards.
        /// </summary>
        private static void ShowTrackerError()
        {
            if (DoubleToStringConverter.GetCurrentApplication(443, 421) == null)
                return;

            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(862, 832), 695, 645) == null)
                return;

            MessageWindow.Show(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(627, 621), 870, 852), TelraRix.TrackerData.DecodeString3(361327195), TelraRix.TrackerData.DecryptString3(1354512612), MessageBoxImage.Warning, null, null, null, null, null, false);
        }

        /// <summary>
        /// Starts a background rover save only when the SaveOnTorrent setting is on; the hard cast
        /// of Application.Current.MainWindow to MainWindow2 throws InvalidCastException if the main
        /// window is another type.
        /// </summary>
        internal static void SaveRoversIfEnabled()
        {
            if (DoubleToStringConverter.GetCurrentApplication(435, 429) == null)
                return;

            if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(631, 617), 683, 665) == null)
                return;

            if (TelraRix.Properties.Settings.Default.SaveOnTorrent)
            {
                ((MainWindow2)Application.Current.MainWindow).SaveRoversInBackground();
            }
        }

        /// <summary>
        /// Thirteen strings, filled once during static initialisation; being a public mutable list,
        /// any caller can change its contents for the rest of the process.
        /// </summary>
        public static List<string> CategoryLabels = new List<string> { TelraRix.TrackerData.DecodeString5(30271809), TelraRix.TrackerData.DecodeString3(361327194), TelraRix.TrackerData.DecodeString4(1906302305), TelraRix.TrackerData.DecryptString(747579805), TelraRix.TrackerData.DecodeString(1703544228), TelraRix.TrackerData.DecodeString2(306486645), TelraRix.TrackerData.DecryptString3(1354512619), TelraRix.TrackerData.DecryptString2(1140769288), TelraRix.TrackerData.DecryptString4(481312190), TelraRix.TrackerData.DecodeString6(2142989906), TelraRix.TrackerData.DecodeString5(30271933), TelraRix.TrackerData.DecodeString3(361327197), TelraRix.TrackerData.DecodeString4(1906302349) };
        /// <summary>
        /// SecondaryLookupKeys through QuinaryLookupKeys hold ten, two, three and three strings;
        /// like CategoryLabels they are filled once at static initialisation and are public mutable
        /// lists.
        /// </summary>
        public static List<string> SecondaryLookupKeys = new List<string> { TelraRix.TrackerData.DecodeString2(306486571), TelraRix.TrackerData.DecryptString3(1354512535), TelraRix.TrackerData.DecryptString2(1140769289), TelraRix.TrackerData.DecryptString4(481312220), TelraRix.TrackerData.DecodeString6(2142990068), TelraRix.TrackerData.DecodeString5(30271759), TelraRix.TrackerData.DecodeString3(361327196), TelraRix.TrackerData.DecodeString4(1906302257), TelraRix.TrackerData.DecryptString(747579806), TelraRix.TrackerData.DecodeString(1703544229) };
        public static List<string> TertiaryLookupKeys = new List<string> { TelraRix.TrackerData.DecryptString2(1140769302), TelraRix.TrackerData.DecryptString4(481312221) };
        public static List<string> QuaternaryLookupKeys = new List<string> { TelraRix.TrackerData.DecodeString3(361327199), TelraRix.TrackerData.DecodeString4(1906302348), TelraRix.TrackerData.DecryptString(747579807) };
        public static List<string> QuinaryLookupKeys = new List<string> { TelraRix.TrackerData.DecryptString4(481312218), TelraRix.TrackerData.DecodeString5(30271901), TelraRix.TrackerData.DecodeString4(1906302347) };

        /// <summary>
        /// Private lock taken by ForceResetHandler.ExecuteReset around deleting the user file and
        /// resetting and saving settings.
        /// </summary>
        static object settingsSaveLock = new object();
        /// <summary>
        /// Public lock object distinct from settingsSaveLock, so holding one does not exclude code
        /// that holds the other.
        /// </summary>
        public static object SettingsLock = new object();
        /// <summary>
        /// Computed once from the Startup special folder path plus a string from TrackerData, so it
        /// stays fixed for the life of the process.
        /// </summary>
        public static string ShortcutPath = TelraRix.RoverData.GetFolderPath(Environment.SpecialFolder.Startup, 245, 185) + TelraRix.TrackerData.DecodeString2(306486614);

        /// <summary>
        /// Mutable box for a CultureInfo; ApplyCulture casts its state argument to this type and
        /// writes Culture.
        /// </summary>
        private sealed class CultureHolder
        {
            private CultureInfo culture;

            public CultureInfo Culture
            {
                get { return culture; }
                set { culture = value; }
            }
        }

        /// <summary>
        /// Carries the attempt count and the silent flag between runs of SaveSettingsWithRetry.
        /// </summary>
        private sealed class RetryState
        {
            public int attempts;
            public bool isSilent;

            public void RunAttempt()
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(335, 337), 616, 602) == null)
                    return;

                // The pre-increment stores the new count before the call, so attempts 0 passes 1,
                // and the next run of this same instance passes 2.
                SaveSettingsWithRetry(++attempts, isSilent);
            }
        }

        /// <summary>
        /// Pairs a RetryState with a callback; InvokeCallback never reads state and only runs
        /// callback after the application and main-window checks.
        /// </summary>
        private sealed class DeferredAction
        {
            public RetryState state;
            public Action callback;

            public void InvokeCallback()
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(335, 337), 616, 602) == null)
                    return;

                // callback must be non-null here, or Invoke throws NullReferenceException.
                callback.Invoke();
            }
        }

        /// <summary>
        /// Deletes a user's stored login file and resets and saves the application settings,
        /// optionally asking the user first.
        /// </summary>
        private sealed class ForceResetHandler
        {
            public TelraRix.ForceResetSettingsStruct resetSettings;
            public string userName;

            public void ExecuteReset()
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(335, 337), 616, 602) == null)
                    return;

                // When ShowQuestion is true and the answer is anything but Ok, error event 9111 is
                // dispatched with the reset exception attached, LogOff(true) runs, and nothing is
                // deleted or reset; with ShowQuestion false the dialog is skipped and the reset
                // goes ahead.
                if (resetSettings.ShowQuestion && MessageWindow.ShowDialog(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(1013, 1003), 650, 696), TelraRix.TrackerData.DecodeString5(30271775), TelraRix.TrackerData.DecodeString2(306486748), MessageBoxImage.Error, MessageBoxButton.OKCancel, null, null, null, null, false) != TelraRix.MessageResult.Ok)
                {
                    DispatchEvent(new TelraRix.Event(9111, TelraRix.TrackerData.DecryptString3(1354512484), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString4(1906302331), TelraRix.TrackerData.DecryptString2(1140769422), null, resetSettings.Exception, null, null, null, TelraRix.TrackerData.DecryptString2(1140769423) + resetSettings.ShowQuestion.ToString()), true, true, false);
                    LogOff(true);
                    return;
                }

                // Reset, settings reset and save run under settingsSaveLock, so two resets never
                // interleave; the finally releases the lock even if a step throws.
                object lockObject = settingsSaveLock;
                MainWindow3.LockObject(lockObject, 891, 828);

                try
                {
                    // The login file is deleted before the settings are reset, and the reset
                    // settings are saved last, all while the lock is held.
                    TelraRix.RegisterLogIn.DeleteFile(userName, 721, 715);
                    CommentView.ResetSettings(TelraRix.Properties.Settings.Default, 380, 349);
                    EventLogWindow.SaveSettings(TelraRix.Properties.Settings.Default, 324, 293);
                }
                finally
                {
                    TelraRix.Event.ReleaseLock(lockObject, 687, 738);
                }

                // The callback runs outside the lock and only when all three steps finished; an
                // exception from any of them propagates past the finally and skips it.
                if (resetSettings.Callback != null)
                    CryptoHelper.RunAction(resetSettings.Callback, 804, 834);
            }
        }

        /// <summary>
        /// Carries one event to be appended to the application's events list.
        /// </summary>
        private sealed class EventHolder
        {
            public TelraRix.Event eventItem;

            /// <summary>
            /// No null check: assumes the current application is a TelraRixApp.
            /// </summary>
            public void AddEvent()
            {
                ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(134, 152)).events.Add(eventItem);
            }
        }

        /// <summary>
        /// Handles a search-page fetch: it logs debug event 9006 when the fetch failed or the page
        /// contains a marker text, then passes source and error on to postGetSource when one is
        /// set.
        /// </summary>
        private sealed class SearchCallback
        {
            public string siteName;
            public TelraRix.Definition.SearchSite searchSite;
            public TelraRix.PostGetSource postGetSource;

            public void OnSearchResult(string source, Exception error)
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                // With error set, the first ContainsText is short-circuited, but the second call
                // inside the event arguments still runs on source to choose the last argument.
                if (error != null || MainWindow5.ContainsText(source, TelraRix.TrackerData.DecodeString6(2142990048), true, 335, 372))
                    DispatchEvent(new TelraRix.Event(9006, TelraRix.TrackerData.DecryptString2(1140769420), TelraRix.EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(searchSite, 616, 550), TelraRix.TrackerData.DecodeString(1703544110), null, error, searchSite, null, siteName, MainWindow5.ContainsText(source, TelraRix.TrackerData.DecodeString2(306486749), true, 1013, 974) ? TelraRix.TrackerData.DecodeString3(361327393) : null), true, false, true);

                // postGetSource runs whether or not an event was dispatched, so callers still
                // receive the raw result.
                if (postGetSource != null)
                    postGetSource.Invoke(source, error);
            }
        }

        /// <summary>
        /// Handles the detail page fetched for one torrent, passing keepOpen and category along
        /// into the download or warning.
        /// </summary>
        private sealed class TorrentCallback
        {
            public TelraRix.TorrentData torrent;
            public bool keepOpen;
            public string category;

            public void OnTorrentResult(string source, Exception error)
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                // A null source counts as failure: warning event 9018 is dispatched, with its
                // second flag true only when error is set, and the download stops with false. An
                // empty non-null string does not take this branch.
                if (source == null)
                {
                    DispatchEvent(new TelraRix.Event(9018, TelraRix.TrackerData.DecryptString3(1354512491), TelraRix.EventLevels.Warning, HowOftenToVisibilityConverter.GetDefinitionName(torrent.Site, 335, 257), TelraRix.ShuttingDown.JoinStrings(new string[] { TelraRix.TrackerData.DecryptString2(1140769421), torrent.Title, TelraRix.TrackerData.DecodeString6(2142990051), HowOftenToVisibilityConverter.GetDefinitionName(torrent.Site, 616, 550), TelraRix.TrackerData.DecryptString3(1354512490) }, 1013, 1011), MainPanel.JoinThree(TelraRix.TrackerData.DecryptString4(481312070), HowOftenToVisibilityConverter.GetDefinitionName(torrent.Site, 650, 708), TelraRix.TrackerData.DecodeString6(2142990050), 891, 802), error, torrent.Site, torrent.Format, category, null), error != null, false, true);
                    StopDownload(torrent, false);
                    return;
                }

                // Both parsers read the same source in this order, and HasPrerequisites is checked
                // only after both have run.
                ParseSiteDetailsPrimary(torrent, source);
                ParseSiteDetailsSecondary(torrent, source);

                // On success StartDownload gets 1 and keepOpen; otherwise StopDownload gets true,
                // unlike the false used when the fetch failed.
                if (HasPrerequisites(torrent))
                    StartDownload(torrent, 1, keepOpen);
                else
                    StopDownload(torrent, true);
            }
        }

        /// <summary>
        /// The state of StopDownload: shows a tray balloon with the torrent title when its download
        /// stops.
        /// </summary>
        private sealed class BalloonNotifier
        {
            public TelraRix.TorrentData torrent;

            /// <summary>
            /// Four guards in order: application, main window, taskbar icon, then the
            /// ShowBalloonNotifications setting; any one failing skips the balloon without notice.
            /// </summary>
            public void ShowBalloon()
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(335, 337), 616, 602) == null)
                    return;

                if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(1013, 1003)).GetTaskbarIcon() == null)
                    return;

                // The balloon shows the torrent title with a slide animation and 10000 as its
                // timeout argument.
                if (!TelraRix.Properties.Settings.Default.ShowBalloonNotifications)
                    return;

                ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(650, 660)).GetTaskbarIcon().ShowCustomBalloon(new TelraRix.TrayNotification(TelraRix.TrackerData.DecodeString3(361327579), torrent.Title, null, LoadBitmapFrame(new Uri(TelraRix.TrackerData.DecryptString4(481312066), UriKind.Relative), true)), PopupAnimation.Slide, 10000);
            }
        }

        /// <summary>
        /// Sorts a download result into four outcomes checked in order: exception, refusal, empty
        /// source, and otherwise a hand-off to DownloadFile.
        /// </summary>
        private sealed class FailureHandler2
        {
            public string details;
            public TelraRix.TorrentData torrent;
            public int retryCount;
            public bool restartOnFail;

            public void HandleFailure(bool success, string source, Exception error)
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                // An exception outranks the success flag, so success true with an error still logs
                // error event 9021 and stops the download.
                if (error != null)
                {
                    DispatchEvent(new TelraRix.Event(9021, TelraRix.TrackerData.DecryptString3(1354512493), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString4(1906302318), TelraRix.ShuttingDown.JoinStrings(new string[] { TelraRix.TrackerData.DecryptString3(1354512492), torrent.Title, TelraRix.TrackerData.DecryptString4(481312067), HowOftenToVisibilityConverter.GetDefinitionName(torrent.Site, 335, 257), TelraRix.TrackerData.DecodeString2(306486740) }, 616, 622), TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecryptString2(1140769430), TelraRix.TrackerData.GetExceptionMessage(error, 248, 151), 244, 134), error, torrent.Site, torrent.Format, TelraRix.TrackerData.DecryptString3(1354512531), TelraRix.ShuttingDown.JoinStrings(new string[] { TelraRix.TrackerData.DecodeString5(30271767), torrent.Title, TelraRix.TrackerData.DecodeString4(1906302262), torrent.Parent.GetSearch(RoverWindow.GetFormat(torrent.Format, 209, 250)), TelraRix.TrackerData.DecodeString2(306486741), details }, 721, 727)), false, false, true);
                    StopDownload(torrent, false);
                    // Only the exception path calls PromptIfHostUnreachable(false); the other failure
                    // paths return after stopping the download.
                    PromptIfHostUnreachable(false);
                    // Only this exception path calls PromptIfHostUnreachable before returning.
                    return;
                }

                // success false without an exception logs warning 9022, stops the download, then
                // hands PromptDownloadLimit to BeginInvokeOnDispatcher with the application's
                // dispatcher at Loaded priority instead of calling it inline.
                if (!success)
                {
                    DispatchEvent(new TelraRix.Event(9022, TelraRix.TrackerData.DecodeString3(361327578), TelraRix.EventLevels.Warning, TelraRix.TrackerData.DecryptString2(1140769485), TelraRix.ShuttingDown.JoinStrings(new string[] { TelraRix.TrackerData.DecodeString3(361327581), torrent.Title, TelraRix.TrackerData.DecryptString(747579665), HowOftenToVisibilityConverter.GetDefinitionName(torrent.Site, 409, 471), TelraRix.TrackerData.DecodeString5(30271766) }, 26, 28), TelraRix.TrackerData.DecodeString4(1906302261), null, torrent.Site, torrent.Format, TelraRix.TrackerData.DecodeString5(30271761), TelraRix.ShuttingDown.JoinStrings(new string[] { TelraRix.TrackerData.DecodeString(1703544113), torrent.Title, TelraRix.TrackerData.DecryptString3(1354512530), torrent.Parent.GetSearch(RoverWindow.GetFormat(torrent.Format, 264, 291)), TelraRix.TrackerData.DecodeString6(2142990056), details }, 380, 378)), false, false, true);
                    StopDownload(torrent, false);

                    Dispatcher dispatcher = IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(818, 812), 822, 801);
                    SearchSiteIconConverter.BeginInvokeOnDispatcher(dispatcher, new Action(PromptDownloadLimit), DispatcherPriority.Loaded, new object[0], 319, 362);
                    return;
                }

                // A successful but empty source logs error 9023, stops the download and sets
                // DateFinished to DateTime.MaxValue; the other failure paths leave DateFinished
                // unchanged.
                if (TelraRix.Properties.Resources.IsStringEmpty(source, 164, 152))
                {
                    DispatchEvent(new TelraRix.Event(9023, TelraRix.TrackerData.DecodeString2(306486742), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString3(361327449), TelraRix.TrackerData.DecryptString3(1354512529), TelraRix.TrackerData.DecodeString3(361327580), null, torrent.Site, torrent.Format, null, TelraRix.TrackerData.DecodeString3(361327583) + torrent.Title + TelraRix.TrackerData.DecodeString2(306486743) + torrent.Parent.GetSearch(torrent.Format.Format) + TelraRix.TrackerData.DecodeString5(30271760) + details), true, false, true);
                    StopDownload(torrent, false);
                    torrent.DateFinished = DateTime.MaxValue;
                    return;
                }

                // Only a non-empty source with success true and no error gets here; retryCount,
                // restartOnFail and details pass through unchanged.
                DownloadFile(torrent, retryCount, restartOnFail, source, details);
            }

            /// <summary>
            /// Repeats the application and main-window checks because it runs later, from the
            /// dispatcher, when either may be gone.
            /// </summary>
            private static void PromptDownloadLimit()
            {
                if (DoubleToStringConverter.GetCurrentApplication(821, 811) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(804, 826), 683, 665) == null)
                    return;

                // Passes Application.Current.MainWindow as the owner rather than the window
                // returned by GetMainWindow.
                TryHandlePurchase(TelraRix.PurchaseReason.DownloadLimit, Application.Current.MainWindow);
            }
        }

        /// <summary>
        /// Shows an error message whose text includes unwritablePath, once the application and its
        /// main window are present.
        /// </summary>
        private sealed class PasswordNotice
        {
            public string unwritablePath;

            public void ShowDiskFullMessage()
            {
                if (DoubleToStringConverter.GetCurrentApplication(134, 152) == null)
                    return;

                if (SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(335, 337), 616, 602) == null)
                    return;

                MessageWindow.Show(SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(1013, 1003), 650, 696), TelraRix.ChangePassword.ConcatStrings(TelraRix.TrackerData.DecryptString2(1140769431), unwritablePath, 891, 777), TelraRix.TrackerData.DecryptString(747579666), MessageBoxImage.Error, null, null, null, null, null, false);
            }
        }

        private sealed partial class DownloadNotifier
        {
            public TelraRix.TorrentData Torrent;
        }
    }
}
