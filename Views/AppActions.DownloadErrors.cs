/*
 * Handles a failed torrent-file download by removing any partial file at the target path, then
 * either retrying while the attempt count is within the pass limit or reporting the failure and
 * stopping the download. The report is chosen by testing the exception in a fixed order: first its
 * message against seven text patterns, then its type and WebException status, so the first match
 * wins. Each report goes through DispatchEvent with the torrent's site, format and url, plus a
 * detail line holding the title, the parent's search for the format and the file path. Some cases
 * also queue follow-up UI work on the application dispatcher.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.Windows;
using TelraRix;

namespace Views {
    static public partial class AppActions {
        /// <summary>
        /// Receives the number of the attempt that just failed. A retry re-enters DownloadFile with
        /// attempt + 1, so the pass limit bounds how many times a download can come back through
        /// here before its failure is reported. Only the paths that do not retry reach StopDownload
        /// at the end.
        /// </summary>
        static private void HandleDownloadFailure(TorrentData torrent, Exception exception, String filePath, Int32 attempt, Boolean isManual, String url) {
            // With no running WPF application there is no dispatcher to queue UI work on, so the
            // method returns at once: no cleanup, retry, event or StopDownload happens.
            if (Application.Current == null) return;

            // Any file left by the failed attempt is removed first, so both a retry and a final
            // report start with nothing at the target path.
            if (MainWindow2.FileExists(filePath, 542, 530)) {
                // A failed delete is only logged at Debug level and does not stop the handler; the
                // retry or the report still follows, even though the old file may remain.
                try { RegisterLogIn.DeleteFile(filePath, 219, 193); } catch (Exception d) { DispatchEvent(new Event(9025, TrackerData.DecryptString(747579867), EventLevels.Debug, TrackerData.DecodeString6(2142989952), null, null, d, torrent.Site, torrent.Format, url, TrackerData.DecodeString5(30271767) + torrent.Title + TrackerData.DecryptString2(1140769365) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString5(30271760) + filePath), false, false, true); }
            }

            // Example: if IsWithinPassLimit(2) is true, a failure on attempt 2 calls DownloadFile
            // with 3 and returns. No event is raised and the download is not stopped, so only the
            // failure of the last allowed attempt is reported.
            if (IsWithinPassLimit(attempt)) {
                // isManual, url and filePath are passed on unchanged, so the retry targets the
                // same path that was just cleared.
                DownloadFile(torrent, attempt + 1, isManual, url, filePath);
                return;
            }

            // The message checks come before the type checks, so an exception whose text matches
            // one of these patterns is reported here even if it is also a TimeoutException or
            // WebException handled further down.
            if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString(1703544301), true, 746, 721)) {
                DispatchEvent(new Event(9029, TrackerData.DecodeString2(306486648), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString(747579860) + torrent.Title + TrackerData.DecodeString4(1906302460) + torrent.Site.Name + TrackerData.DecryptString3(1354512490), TrackerData.DecodeString6(2142989868), exception, torrent.Site, torrent.Format, url, TrackerData.DecodeString5(30271767) + torrent.Title + TrackerData.DecodeString6(2142989871) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString(1703544306) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString4(1906302459), true, 815, 788)) {
                // This is the only branch that reports at Information rather than Warning level.
                DispatchEvent(new Event(9026, TrackerData.DecryptString(747579867), EventLevels.Information, torrent.Site.Name, TrackerData.DecodeString3(361327581) + torrent.Title + TrackerData.DecodeString5(30271947) + torrent.Site.Name + TrackerData.DecodeString(1703544307), TrackerData.DecryptString2(1140769362), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString4(481312138) + torrent.Title + TrackerData.DecryptString2(1140769365) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString4(1906302458) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString5(30271946), true, 192, 251)) {
                DispatchEvent(new Event(9030, TrackerData.DecodeString3(361327505), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString6(2142989870) + torrent.Title + TrackerData.DecryptString4(481312067) + torrent.Site.Name + TrackerData.DecodeString4(1906302457), TrackerData.DecodeString2(306486649), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString3(1354512553) + torrent.Title + TrackerData.DecodeString2(306486743) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString5(30271760) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecryptString4(481312139), true, 993, 986)) {
                DispatchEvent(new Event(9031, TrackerData.DecodeString6(2142989865), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString2(1140769421) + torrent.Title + TrackerData.DecryptString3(1354512552) + torrent.Site.Name + TrackerData.DecodeString5(30271766), TrackerData.DecryptString(747579861), exception, torrent.Site, torrent.Format, url, TrackerData.DecodeString(1703544113) + torrent.Title + TrackerData.DecryptString(747579862) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString4(481312136) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecryptString3(1354512559), true, 542, 549)) {
                DispatchEvent(new Event(9028, TrackerData.DecryptString2(1140769363), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString2(306486650) + torrent.Title + TrackerData.DecodeString(1703544304) + torrent.Site.Name + TrackerData.DecryptString4(481312137), TrackerData.DecodeString3(361327504), exception, torrent.Site, torrent.Format, url, TrackerData.DecodeString4(1906302456) + torrent.Title + TrackerData.DecodeString3(361327507) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString3(1354512558) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString(1703544305), true, 30, 37)) {
                // Several branches share the same event texts and differ only in event number and
                // detail argument, so the event number is what tells these cases apart.
                DispatchEvent(new Event(9027, TrackerData.DecodeString2(306486648), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString(747579860) + torrent.Title + TrackerData.DecodeString4(1906302460) + torrent.Site.Name + TrackerData.DecryptString3(1354512490), TrackerData.DecodeString6(2142989864), exception, torrent.Site, torrent.Format, url, TrackerData.DecodeString5(30271767) + torrent.Title + TrackerData.DecodeString6(2142989871) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString(1703544306) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString4(1906302455), true, 632, 579)) {
                DispatchEvent(new Event(9116, TrackerData.DecryptString(747579867), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString3(361327581) + torrent.Title + TrackerData.DecodeString5(30271947) + torrent.Site.Name + TrackerData.DecodeString(1703544307), TrackerData.DecryptString2(1140769360), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString4(481312138) + torrent.Title + TrackerData.DecryptString2(1140769365) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString4(1906302458) + filePath), false, false, true);
            } else if (MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString5(30271941), true, 643, 696)) {
                DispatchEvent(new Event(9114, TrackerData.DecodeString3(361327505), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString6(2142989870) + torrent.Title + TrackerData.DecryptString4(481312067) + torrent.Site.Name + TrackerData.DecodeString4(1906302457), TrackerData.DecodeString2(306486651), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString3(1354512553) + torrent.Title + TrackerData.DecodeString2(306486743) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString5(30271760) + filePath), false, false, true);
            } else if (exception is TimeoutException) {
                // Reached only when no message pattern matched; a TimeoutException then gets its
                // own event number and texts.
                DispatchEvent(new Event(9117, TrackerData.DecryptString4(481312134), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString3(1354512492) + torrent.Title + TrackerData.DecodeString2(306486652) + torrent.Site.Name + TrackerData.DecodeString6(2142989867), TrackerData.DecodeString4(1906302454), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString(747579863) + torrent.Title + TrackerData.DecodeString4(1906302262) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString2(1140769361) + filePath), false, false, true);
            } else if (exception is EndpointNotFoundException && (MainWindow5.ContainsText(exception.Message, TrackerData.DecryptString3(1354512557), true, 529, 554) || MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString2(306486653), true, 814, 789) || MainWindow5.ContainsText(exception.Message, TrackerData.DecodeString(1703544310), true, 950, 909))) {
                // An EndpointNotFoundException counts here only when its message matches one of
                // three patterns; otherwise it falls through to the generic report at the end.
                DispatchEvent(new Event(9118, TrackerData.DecodeString2(306486648), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString(747579860) + torrent.Title + TrackerData.DecodeString4(1906302460) + torrent.Site.Name + TrackerData.DecryptString3(1354512490), TrackerData.DecodeString6(2142989866), exception, torrent.Site, torrent.Format, url, TrackerData.DecodeString5(30271767) + torrent.Title + TrackerData.DecodeString6(2142989871) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString(1703544306) + filePath), false, false, true);
            } else if (exception is WebException && (((WebException)exception).Status == WebExceptionStatus.Timeout || ((WebException)exception).Status == WebExceptionStatus.ConnectionClosed || ((WebException)exception).Status == WebExceptionStatus.RequestCanceled || ((WebException)exception).Status == WebExceptionStatus.ConnectFailure || ((WebException)exception).Status == WebExceptionStatus.ReceiveFailure || ((WebException)exception).Status == WebExceptionStatus.SendFailure)) {
                // Covers WebException statuses for timeouts, closed or failed connections,
                // cancelled requests and send or receive failures; the detail argument appends
                // exception.Message to fixed text.
                DispatchEvent(new Event(9032, TrackerData.DecodeString5(30271940), EventLevels.Warning, torrent.Site.Name, TrackerData.DecryptString4(481312135) + torrent.Title + TrackerData.DecryptString2(1140769374) + torrent.Site.Name + TrackerData.DecodeString3(361327506), TrackerData.DecodeString(1703544311) + exception.Message, exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString3(1354512553) + torrent.Title + TrackerData.DecodeString2(306486743) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString5(30271760) + filePath), false, false, true);
            } else if (exception is WebException && (((WebException)exception).Status == WebExceptionStatus.NameResolutionFailure || ((WebException)exception).Status == WebExceptionStatus.ProxyNameResolutionFailure) && GetActiveProxy() != null && (MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(url, 551, 560), SubscriptionDialog.GetParentDirectory(TimeSpanToStringConverter.GetBaseUrl(GetActiveProxy(), 777, 886), 628, 611), true, 198, 253) || (!TelraRix.Properties.Resources.IsStringEmpty(MainWindow2.GetBaseUrlIp(GetActiveProxy(), 594, 532), 850, 878) && MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(url, 762, 749), SubscriptionDialog.GetParentDirectory(MainWindow2.GetBaseUrlIp(GetActiveProxy(), 602, 540), 457, 478), true, 691, 648)))) {
                // Name-resolution failures are split by whether the active proxy is involved. This
                // branch needs GetActiveProxy to return a proxy, and the url's parent directory
                // must match, through ContainsText, that of the proxy's base url or, when the
                // proxy's IP string is not empty, that of its IP. The detail line here starts with
                // the WebException status.
                DispatchEvent(new Event(9119, TrackerData.DecryptString(747579867), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString3(361327581) + torrent.Title + TrackerData.DecodeString5(30271947) + torrent.Site.Name + TrackerData.DecodeString(1703544307), TrackerData.DecryptString2(1140769366), exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString4(481312132) + ((WebException)exception).Status.ToString() + TrackerData.DecodeString4(1906302453) + torrent.Title + TrackerData.DecodeString3(361327507) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString3(1354512558) + filePath), false, false, true);

                // Application.Current is checked again because the application can shut down after
                // the check at the top. BeginInvoke queues CheckProxySite on the UI thread without
                // blocking this handler.
                if (Application.Current != null) {
                    Application.Current.Dispatcher.BeginInvoke(new Action(CheckProxySite), new object[0]);
                }
            } else if (exception is WebException && (((WebException)exception).Status == WebExceptionStatus.NameResolutionFailure || ((WebException)exception).Status == WebExceptionStatus.ProxyNameResolutionFailure)) {
                // Name-resolution failures with no active proxy, or whose url did not match it,
                // are reported here without any follow-up UI work.
                DispatchEvent(new Event(9120, TrackerData.DecryptString2(1140769363), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString2(306486650) + torrent.Title + TrackerData.DecodeString(1703544304) + torrent.Site.Name + TrackerData.DecryptString4(481312137), TrackerData.DecodeString3(361327509) + exception.Message, exception, torrent.Site, torrent.Format, url, (exception is WebException ? TrackerData.DecodeString(1703544308) + ((WebException)exception).Status.ToString() : null) + TrackerData.DecodeString6(2142989877) + torrent.Title + TrackerData.DecryptString4(481312133) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString(747579856) + filePath), false, false, true);
            } else if (exception is System.UnauthorizedAccessException) {
                // An access-denied failure is reported at Warning level and also queues
                // ShowWarningDialog on the UI thread, guarded by the same Application.Current
                // recheck.
                DispatchEvent(new Event(9033, TrackerData.DecodeString3(361327505), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString6(2142989870) + torrent.Title + TrackerData.DecryptString4(481312067) + torrent.Site.Name + TrackerData.DecodeString4(1906302457), TrackerData.DecodeString2(306486654) + exception.Message, exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString2(1140769375) + torrent.Title + TrackerData.DecryptString3(1354512530) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString3(361327508) + filePath), false, false, true);

                if (Application.Current != null) {
                    Application.Current.Dispatcher.BeginInvoke(new Action(ShowWarningDialog), new object[0]);
                }
            } else if (IsDiskFullException(exception)) {
                // IsDiskFullException is tested only after all the type checks, so an exception
                // that also matched an earlier test is reported by that branch instead. This
                // report uses Error level, passes null as the sixth argument and sets the first of
                // the three trailing flags to true, which only this branch and the fallback below
                // do.
                DispatchEvent(new Event(9072, TrackerData.DecodeString5(30271943), EventLevels.Error, TrackerData.DecryptString3(1354512433), TrackerData.DecodeString3(361327511), null, exception, torrent.Site, torrent.Format, url, TrackerData.DecryptString(747579863) + torrent.Title + TrackerData.DecodeString4(1906302262) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecryptString2(1140769361) + filePath), true, false, true);

                if (Application.Current != null) {
                    // The notice object carries the failing path into ShowDiskFullMessage, which
                    // runs later on the dispatcher thread, so unwritablePath has to be set before
                    // the BeginInvoke call.
                    var notice = new PasswordNotice();
                    notice.unwritablePath = filePath;
                    Application.Current.Dispatcher.BeginInvoke(new Action(notice.ShowDiskFullMessage), new object[0]);
                }
            } else {
                // Any other failure gets the generic report. Its detail line includes the
                // WebException status when the exception is a WebException, and otherwise uses the
                // plain title, search and path form.
                DispatchEvent(new Event(9034, TrackerData.DecryptString(747579867), EventLevels.Warning, torrent.Site.Name, TrackerData.DecodeString3(361327581) + torrent.Title + TrackerData.DecodeString5(30271947) + torrent.Site.Name + TrackerData.DecodeString(1703544307), TrackerData.DecryptString2(1140769372) + exception.Message, exception, torrent.Site, torrent.Format, url, exception is WebException ? TrackerData.DecryptString2(1140769373) + ((WebException)exception).Status.ToString() + TrackerData.DecodeString3(361327510) + torrent.Title + TrackerData.DecodeString5(30271942) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString2(306486741) + filePath : TrackerData.DecryptString2(1140769375) + torrent.Title + TrackerData.DecryptString3(1354512530) + torrent.Parent.GetSearch(torrent.Format.Format) + TrackerData.DecodeString3(361327508) + filePath), true, false, true);
            }

            // Every failure that was reported, whichever branch chose the event, ends by stopping
            // the download; the retry path and the early return never reach this call.
            StopDownload(torrent, false);
        }
    }
}
