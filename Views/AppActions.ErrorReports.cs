/*
 * Lets the user choose a log folder, and builds and sends error reports. PickFolder opens a folder
 * dialog that starts at the current path or at a default subfolder. It checks permissions and path
 * length, and calls itself again whenever the user chooses to retry. QueueErrorReport wraps its
 * arguments in a SendErrorStruct and either calls ProcessErrorReport directly or hands it to the
 * application's worker pool. ProcessErrorReport builds a summary line and a full report through
 * BuildReport while holding the lock on the event collection, then passes both to
 * Services.SendErrorEmail. BuildReport appends diagnostics, up to ten events and, if asked, the
 * settings file text with one pattern match removed by StripRegexMatch.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using Amib.Threading;
using Ookii.Dialogs.Wpf;
using TelraRix;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Prompts for the folder the logs are kept in and checks that the chosen path is usable.
        /// </summary>
        /// <returns>The selected folder, or the current one when the user backs out.</returns>
        public static string PickFolder(string currentPath)
        {
            var dialog = new VistaFolderBrowserDialog();
            dialog.ShowNewFolderButton = true;
            dialog.Description = TrackerData.DecryptString4(481312234);
            dialog.UseDescriptionForTitle = true;

            // An existing current path is preselected. Otherwise a fixed subfolder under the
            // default directory is preselected, and it is created first when it is missing.
            if (!string.IsNullOrEmpty(currentPath) && Directory.Exists(currentPath))
            {
                dialog.SelectedPath = currentPath;
            }
            else
            {
                var defaultDirectory = GetDefaultDirectory();
                if (Directory.Exists(defaultDirectory + TrackerData.DecryptString2(1140769340)))
                {
                    dialog.SelectedPath = defaultDirectory + TrackerData.DecryptString3(1354512589);
                }
                else
                {
                    Directory.CreateDirectory(defaultDirectory + TrackerData.DecodeString(1703544215));
                    EnsureDirectory(defaultDirectory + TrackerData.DecodeString3(361327536));
                    dialog.SelectedPath = defaultDirectory + TrackerData.DecodeString6(2142989888);
                }
            }

            // Cancelling or closing the dialog gives a false or null result, and either one keeps
            // the current path unchanged.
            if (dialog.ShowDialog() != true)
            {
                return currentPath;
            }

            // When the permission check fails, OK reopens the dialog by calling PickFolder again
            // with the original path, so the user can keep retrying. Any other button keeps the
            // current path.
            if (!CheckFilePermissions(dialog.SelectedPath, false, true, true))
            {
                if (MessageWindow.ShowDialog(Application.Current.MainWindow, TrackerData.DecodeString3(361327539), TrackerData.DecryptString3(1354512588),
                        MessageBoxImage.Warning, MessageBoxButton.OKCancel, MessageBoxResult.OK, null, null, null, false) != MessageResult.Ok)
                {
                    return currentPath;
                }

                return PickFolder(currentPath);
            }

            // Paths longer than 247 characters are refused outright. The warning quotes the actual
            // length and the 247 limit, and OK again restarts the selection.
            if (dialog.SelectedPath.Length > 247)
            {
                var message = string.Concat(new[]
                {
                    TrackerData.DecodeString6(2142989891),
                    dialog.SelectedPath.Length.ToString(),
                    TrackerData.DecodeString4(1906302365),
                    247.ToString(),
                    TrackerData.DecodeString6(2142989890)
                });

                if (MessageWindow.ShowDialog(Application.Current.MainWindow, message, TrackerData.DecodeString4(1906302364),
                        MessageBoxImage.Warning, MessageBoxButton.OKCancel, MessageBoxResult.OK, null, null, null, false) != MessageResult.Ok)
                {
                    return currentPath;
                }

                return PickFolder(currentPath);
            }

            // Paths of up to 200 characters are accepted without a prompt. Lengths from 201 to 247
            // reach a Yes/No/Cancel question: Yes accepts, No picks again and Cancel keeps the
            // current path. For example, a 230-character path reaches the question.
            if (dialog.SelectedPath.Length <= 200)
            {
                return dialog.SelectedPath;
            }

            var answer = MessageWindow.ShowDialog(Application.Current.MainWindow,
                TrackerData.DecodeString3(361327538) + dialog.SelectedPath.Length.ToString() + TrackerData.DecryptString3(1354512627),
                TrackerData.DecryptString3(1354512626),
                MessageBoxImage.Question, MessageBoxButton.YesNoCancel, MessageBoxResult.Yes, null, null, null, false);

            if (answer == MessageResult.Yes)
            {
                return dialog.SelectedPath;
            }

            if (answer == MessageResult.No)
            {
                return PickFolder(currentPath);
            }

            return currentPath;
        }

        /// <summary>
        /// Passes the event on to be reported, either right away or on the worker pool.
        /// </summary>
        public static bool QueueErrorReport(Event newEvent, bool crash, bool runInBackground, bool forced = false, bool sendUserSettingsFile = false)
        {
            // Without a running application object there is no worker pool or event list, so
            // nothing is reported and false is returned.
            if (Application.Current == null)
            {
                return false;
            }

            var report = new SendErrorStruct();
            report.Event = newEvent;
            report.Crash = crash;
            report.Forced = forced;
            report.SendUserSettingsFile = sendUserSettingsFile;

            // A crash report is always processed synchronously, even when background running was
            // requested, and the send result is returned. Queued reports return true at once,
            // before anything is sent.
            if (!runInBackground || crash)
            {
                return (bool)ProcessErrorReport(report);
            }

            ((TelraRixApp)Application.Current).WorkerPool.QueueWorkItem(new WorkItemCallback(ProcessErrorReport), report, WorkItemPriority.Normal);
            return true;
        }

        /// <summary>
        /// Prepares the error report and sends it.
        /// </summary>
        private static object ProcessErrorReport(object state)
        {
            // Checked again here because a queued report runs later on the worker pool.
            if (Application.Current == null)
            {
                return false;
            }

            var app = (TelraRixApp)Application.Current;
            var parsedEvent = (SendErrorStruct)state;
            var sendEvent = parsedEvent.Event;
            var crash = parsedEvent.Crash;
            var forced = parsedEvent.Forced;
            var sendUserSettingsFile = parsedEvent.SendUserSettingsFile;
            string message = null;
            string report = null;
            var emailSubject = TrackerData.DecryptString3(1354512625);
            var emailBody = TrackerData.DecryptString(747579828);
            var userRequested = false;
            int eventId = 0;

            // The choice of event, the duplicate check and the report building all happen with
            // app.events locked. The email is sent after the lock is released.
            lock (app.events)
            {
                // With no event passed in, the application's last event is reported instead, and
                // eventId comes from whichever event is chosen.
                var theRealEvent = sendEvent ?? app.GetLastEvent();
                eventId = theRealEvent.Id;

                // An event already in DisabledEventIds is skipped unless the report is forced, so the
                // same event is not sent twice.
                if (app.DisabledEventIds.Contains(theRealEvent.Id) && !forced)
                {
                    return true;
                }

                // The summary alternates fixed TrackerData text with values. These are the crash
                // flag, whether an event was passed in, the forced flag, the event id and the
                // app's ContentLength, where -1 is replaced by fixed text.
                var parts = new string[8];
                parts[0] = TrackerData.DecryptString2(1140769479);
                parts[1] = crash ? TrackerData.DecryptString3(1354512624) : TrackerData.DecodeString6(2142989985);
                parts[2] = sendEvent != null ? TrackerData.DecodeString2(306486596) : TrackerData.DecryptString4(481312235);
                parts[3] = forced ? TrackerData.DecodeString(1703544212) : TrackerData.DecryptString2(1140769476);
                parts[4] = TrackerData.DecryptString(747579829);
                parts[5] = theRealEvent != null ? theRealEvent.Id.ToString() : TrackerData.DecodeString(1703544213);
                parts[6] = TrackerData.DecryptString(747579830);
                parts[7] = app.ContentLength == -1L ? TrackerData.DecryptString(747579831) : app.ContentLength.ToString();
                message = string.Concat(parts);

                // BuildReport receives the original sendEvent, which may be null, with envDeb set
                // to false.
                report = BuildReport(sendEvent, crash, false, sendUserSettingsFile);
            }

            return Services.SendErrorEmail(message, report, emailSubject, emailBody, userRequested, forced, crash, eventId);
        }

        /// <summary>
        /// Puts together the diagnostics, the last events and, if asked for, the settings file.
        /// </summary>
        public static string BuildReport(Event lastEvent, bool crash, bool envDeb, bool sendUserSettingsFile)
        {
            var app = (TelraRixApp)Application.Current;
            var builder = new StringBuilder();
            builder.Append(BuildDiagnostics(crash, envDeb));
            builder.Append(TrackerData.DecryptString4(481312232));
            // At most ten events are listed: with 25 events the count is 10, and with 4 it is 4.
            builder.Append(BuildEventList(lastEvent, app.events.Count > 10 ? 10 : app.events.Count));
            builder.Append(TrackerData.DecodeString3(361327541));

            // The settings file text is framed by opening and closing TrackerData strings.
            if (sendUserSettingsFile)
            {
                builder.Append(TrackerData.DecryptString3(1354512631));
                builder.Append(StripRegexMatch());
                builder.Append(TrackerData.DecodeString5(30271919));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Reads the settings file and removes the first part that matches the filter pattern.
        /// </summary>
        private static string StripRegexMatch()
        {
            string result;
            try
            {
                var settingsPath = GetSettingsFilePath();
                var text = File.ReadAllText(settingsPath, Encoding.UTF8);
                // Only the first match is removed, and any later matches stay in the text.
                var regex = new Regex(TrackerData.DecryptString3(1354512630), RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                var match = regex.Match(text);

                if (match != null && match.Success)
                {
                    result = text.Remove(match.Index, match.Length);
                }
                else
                {
                    result = text;
                }
            }
            catch (Exception)
            {
                result = TrackerData.DecryptString(747579824);
            }

            return result;
        }
    }
}
