/*
 * Checks a file that a download has just saved and decides whether to accept it, retry it or give
 * up. ProcessTorrentFile reads the file's text and tests it against strings from TrackerData. A
 * passing file goes to FinishDownload. Otherwise the file is deleted and DownloadFile is called
 * again with a higher attempt count, until IsWithinPassLimit refuses and the download is stopped.
 * FinishDownload records the finish time, may open the file through LaunchTorrentClient, and
 * queues the notifier on the UI dispatcher. LaunchTorrentClient checks the registry before
 * starting anything and checks for a named process after a successful start, posting cached prompt
 * actions to the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using TelraRix.Extension;
using System.Windows.Threading;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.Win32;
using TelraRix;

namespace Views
{
    public static partial class AppActions
    {
        // Created once on first use, then reused.
        private static System.Action NoClientDialogAction;
        /// <summary>
        /// Runs ShowFilterPrompt; it is posted only when the shell start throws Win32Exception.
        /// </summary>
        private static System.Action ReportFailureAction;
        /// <summary>
        /// Runs ShowPeerBlockPrompt; it is posted only after a successful start, when the setting
        /// does not suppress it and no matching process is found.
        /// </summary>
        private static System.Action PeerBlockWarningAction;

        /// <summary>
        /// Not really logging per se, but more checking HTML for errors, then acting appropriately
        /// </summary>
        private static void ProcessTorrentFile(TelraRix.TorrentData site, string file, int saveAttempt, bool directUserAction, string format)
        {
            // With no WPF application, the method returns before reading anything, so no event is
            // logged, no retry happens and StopDownload is not called.
            if (Application.Current == null) { return; }

            string html = null;
            try
            {
                // FileMode.Open throws if the file is missing. That, or any read failure, lands in
                // the catch below, which logs error 9035 and stops the download without trying
                // again.
                using (FileStream fs = new FileStream(file, FileMode.Open))
                {
                    using (StreamReader sr = new StreamReader(fs))
                    {
                        html = sr.ReadToEnd();
                    }
                }
            }
            catch (Exception e)
            {
                DispatchEvent(new Event(9035, TelraRix.TrackerData.DecodeString5(30271943), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecryptString3(1354512433), TelraRix.TrackerData.DecodeString3(361327511), null, e, site.Site, site.Format, format,
                    string.Concat(new string[] { TelraRix.TrackerData.DecryptString(747579863), site.Title, TelraRix.TrackerData.DecodeString4(1906302262),
                        site.Parent.GetSearch(site.Format.Format), TelraRix.TrackerData.DecryptString2(1140769361), file })), true, false, true);
                StopDownload(site, false);
                return;
            }

            // Compares the lower-cased text against TrackerData strings. The file is accepted only
            // when it begins with none of three prefixes and also contains the marker string.
            // Failing either test counts as a bad download and falls through to deletion and
            // retry.
            if (!html.ToLower().StartsWith(TelraRix.TrackerData.DecryptString2(1140769370)) &&
                !html.ToLower().StartsWith(TelraRix.TrackerData.DecodeString2(306486655)) &&
                !html.ToLower().StartsWith(TelraRix.TrackerData.DecryptString(747579857)) &&
                StringExtension.SafeContains(html.ToLower(), TelraRix.TrackerData.DecodeString3(361327497), true))
            {
                FinishDownload(site, file, format, directUserAction);
                return;
            }

            // The rejected file is removed before DownloadFile is called again with the same path.
            // A failed delete is logged only at Debug level (9036), and the retry still goes
            // ahead.
            if (File.Exists(file))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    DispatchEvent(new Event(9036, TelraRix.TrackerData.DecryptString3(1354512556), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString4(1906302331), null, null, e, site.Site, site.Format, format,
                        string.Concat(new string[] { TelraRix.TrackerData.DecryptString3(1354512553), site.Title, TelraRix.TrackerData.DecodeString2(306486743),
                            site.Parent.GetSearch(site.Format.Format), TelraRix.TrackerData.DecodeString5(30271760), file })), false, false, true);
                }
            }

            // The current attempt number is checked, and the retry passes saveAttempt + 1. For
            // example, a call made with 0 leads to a call with 1, and the chain ends at the first
            // count IsWithinPassLimit rejects.
            if (IsWithinPassLimit(saveAttempt))
            {
                DownloadFile(site, saveAttempt + 1, directUserAction, format, file);
                return;
            }

            // All attempts are used up, so error 9037 is logged with the site's name and the
            // download is stopped.
            DispatchEvent(new Event(9037, TelraRix.TrackerData.DecodeString(1703544309), TelraRix.EventLevels.Error, site.Site.Name,
                string.Concat(new string[] { TelraRix.TrackerData.DecodeString4(1906302452), site.Title, TelraRix.TrackerData.DecodeString3(361327496), site.Site.Name, TelraRix.TrackerData.DecodeString2(306486740) }),
                string.Concat(TelraRix.TrackerData.DecryptString4(481312130), site.Site.Name, TelraRix.TrackerData.DecodeString(1703544314)), null, site.Site, site.Format, format,
                TelraRix.TrackerData.DecodeString5(30271767) + site.Title + TelraRix.TrackerData.DecodeString6(2142989871) + site.Parent.GetSearch(site.Format.Format) + TelraRix.TrackerData.DecodeString(1703544306) + file), false, false, true);

            StopDownload(site, false);
        }

        /// <summary>
        /// Accepts a downloaded file: it logs event 9038, sets or refreshes the finish time, may
        /// open the file, and queues the user notification.
        /// </summary>
        private static void FinishDownload(TelraRix.TorrentData site, string file, string format, bool directUserAction)
        {
            DownloadNotifier notifier = new DownloadNotifier();
            notifier.Torrent = site;
            // This writes to the TorrentData object held by the notifier, which is the same object
            // passed in as site, so later readers of that torrent see the flag too.
            notifier.Torrent.downloadDirectUserAction = directUserAction;

            DispatchEvent(new Event(9038, TelraRix.TrackerData.DecodeString(1703544309), TelraRix.EventLevels.Information, notifier.Torrent.Site.Name,
                string.Concat(new string[] { TelraRix.TrackerData.DecodeString2(306486640), notifier.Torrent.Title, TelraRix.TrackerData.DecryptString2(1140769374), notifier.Torrent.Site.Name, TelraRix.TrackerData.DecodeString(1703544315) }),
                null, null, notifier.Torrent.Site, notifier.Torrent.Format, format,
                string.Concat(new string[] { TelraRix.TrackerData.DecodeString5(30271767), notifier.Torrent.Title, TelraRix.TrackerData.DecodeString4(1906302262),
                    notifier.Torrent.Parent.GetSearch(notifier.Torrent.Format.Format), TelraRix.TrackerData.DecodeString2(306486741), file })), false, false, true);

            // A default or MaxValue date counts as unset and is replaced with the current time. A
            // date that is already set is left as it is, and PublicUpdate is called with a
            // TrackerData string instead.
            if (notifier.Torrent.DateFinished == default(DateTime) || notifier.Torrent.DateFinished == DateTime.MaxValue)
            {
                notifier.Torrent.DateFinished = DateTime.Now;
            }
            else
            {
                notifier.Torrent.PublicUpdate(TelraRix.TrackerData.DecodeString6(2142990012));
            }

            // The file is opened when the auto-open setting is on, or, regardless of that setting,
            // when the lower-cased format starts with a TrackerData prefix.
            if (TelraRix.Properties.Settings.Default.AutoOpenDownloadedTorrents || StringExtension.SafeStartsWith(StringExtension.SafeToLower(format), TelraRix.TrackerData.DecryptString2(1140769371)))
            {
                LaunchTorrentClient(notifier.Torrent, file, format);
            }

            if (Application.Current != null)
            {
                // Notify runs later on the UI thread, after this method has returned.
                Application.Current.Dispatcher.BeginInvoke(new System.Action(notifier.Notify), new object[0]);
            }
        }

        /// <summary>
        /// Opens file through the shell, or opens format when file is null, once a handler appears
        /// to be registered. Each failure is logged under its own event code, chosen by exception
        /// type.
        /// </summary>
        private static void LaunchTorrentClient(TelraRix.TorrentData site, string file, string format)
        {
            if (Application.Current == null) { return; }

            // The no-client prompt is posted only when the setting does not suppress it and
            // IsTorrentClientInstalled returns false. In that case the method returns without
            // starting anything.
            if (!(TelraRix.Properties.Settings.Default.DontShowDontHaveTorrentClient || IsTorrentClientInstalled()))
            {
                if (Application.Current != null)
                {
                    if (NoClientDialogAction == null)
                    {
                        // Built on the first prompt and reused for every later post.
                        NoClientDialogAction = new System.Action(ShowTorrentClientPrompt);
                    }
                    Application.Current.Dispatcher.BeginInvoke(NoClientDialogAction, new object[0]);
                }
                return;
            }
            bool success = false;
            try
            {
                using (Process p = new Process())
                {
                    // With UseShellExecute set, the target is opened by whatever program the
                    // system associates with it.
                    p.StartInfo.FileName = file == null ? format : file;
                    p.StartInfo.UseShellExecute = true;
                    p.Start();
                }
                // Reached only if Start returned without throwing. Disposing p releases the handle
                // and does not end the program that was started.
                success = true;
            }
            catch (FileNotFoundException exc)
            {
                // A missing target is logged as 9040, and no prompt follows.
                DispatchEvent(new Event(9040, TelraRix.TrackerData.DecodeString(1703544312), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString5(30271862),
                    string.Concat(TelraRix.TrackerData.DecodeString2(306486640), site.Title, TelraRix.TrackerData.DecryptString3(1354512595)), TelraRix.TrackerData.DecryptString3(1354512594),
                    exc, site.Site, site.Format, format, string.Concat(
                    new string[] { TelraRix.TrackerData.DecryptString3(1354512553), site.Title, TelraRix.TrackerData.DecodeString2(306486743), site.Parent.GetSearch(site.Format.Format), TelraRix.TrackerData.DecodeString5(30271760), file })), false, false, true);
            }
            catch (Win32Exception exc)
            {
                // Process.Start raises Win32Exception when the shell cannot open the target.
                // Besides logging 9039, this posts the ShowFilterPrompt action.
                DispatchEvent(new Event(9039, TelraRix.TrackerData.DecryptString(747579858), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecodeString6(2142989952),
                    string.Concat(TelraRix.TrackerData.DecodeString(1703544165), site.Title, TelraRix.TrackerData.DecodeString2(306486641)), TelraRix.TrackerData.DecodeString2(306486642),
                    exc, site.Site, site.Format, format, string.Concat(
                    new string[] { TelraRix.TrackerData.DecodeString2(306486643), site.Title, TelraRix.TrackerData.DecodeString(1703544313), site.Parent.GetSearch(site.Format.Format), TelraRix.TrackerData.DecodeString6(2142990056), file })), false, false, true);
                if (Application.Current != null)
                {
                    if (ReportFailureAction == null)
                    {
                        ReportFailureAction = new System.Action(ShowFilterPrompt);
                    }
                    Application.Current.Dispatcher.BeginInvoke(ReportFailureAction, new object[0]);
                }
            }
            catch (Exception exc)
            {
                // Chooses between events 9141 and 9041 by whether the lower-cased path starts with
                // a TrackerData prefix. Both are errors, and neither posts a prompt.
                if (file.ToLower().StartsWith(TelraRix.TrackerData.DecodeString4(1906302451)))
                {
                    DispatchEvent(new Event(9141, TelraRix.TrackerData.DecodeString4(1906302450), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecryptString4(481312048),
                        string.Concat(TelraRix.TrackerData.DecryptString(747579859), site.Title, TelraRix.TrackerData.DecodeString(1703544318)), null, exc,
                        site.Site, site.Format, format, string.Concat(
                        new string[] { TelraRix.TrackerData.DecodeString3(361327583), site.Title, TelraRix.TrackerData.DecodeString5(30271942), site.Parent.GetSearch(site.Format.Format), TelraRix.TrackerData.DecodeString2(306486741), file })), true, false, true);
                }
                else
                {
                    DispatchEvent(new Event(9041, TelraRix.TrackerData.DecryptString2(1140769368), TelraRix.EventLevels.Error, TelraRix.TrackerData.DecryptString(747579751),
                        string.Concat(TelraRix.TrackerData.DecryptString4(481312060), site.Title, TelraRix.TrackerData.DecodeString6(2142989876)), null, exc,
                        site.Site, site.Format, format, TelraRix.TrackerData.DecryptString3(1354512553) + site.Title + TelraRix.TrackerData.DecodeString2(306486743) + site.Parent.GetSearch(site.Format.Format) + TelraRix.TrackerData.DecodeString5(30271760) + file), true, false, true);
                }
            }

            if (success)
            {
                // The process check runs only after a successful start, and only when the setting
                // does not suppress the warning.
                if (!TelraRix.Properties.Settings.Default.DontShowDontHavePeerBlockRunning && !IsPeerBlockRunning())
                {
                    if (Application.Current != null)
                    {
                        if (PeerBlockWarningAction == null)
                        {
                            PeerBlockWarningAction = new System.Action(ShowPeerBlockPrompt);
                        }
                        Application.Current.Dispatcher.BeginInvoke(PeerBlockWarningAction, new object[0]);
                    }
                }
            }
        }

        private static bool IsTorrentClientInstalled()
        {
            // Reads every top-level key name under HKEY_CLASSES_ROOT. The result is true only when
            // both of two names from TrackerData appear in that list.
            string[] OpenWithEntry = Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames();
            return StringExtension.SafeContains((IEnumerable<string>)OpenWithEntry, TelraRix.TrackerData.DecryptString4(481312131), false) && StringExtension.SafeContains((IEnumerable<string>)OpenWithEntry, TelraRix.TrackerData.DecodeString4(1906302449), false);
        }

        public static bool IsPeerBlockRunning()
        {
            // True when at least one running process has the name from TrackerData.
            // GetProcessesByName matches names without the .exe extension.
            return Process.GetProcessesByName(TelraRix.TrackerData.DecryptString2(1140769369)).Length > 0;
        }
    }
}
