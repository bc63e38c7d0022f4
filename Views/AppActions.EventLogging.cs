/*
 * Wraps log messages into Event objects and hands them to DispatchEvent, converts size strings
 * with unit suffixes into byte counts, checks whether a COM ProgID resolves to a type, and builds
 * a machine identifier string. The identifier is made of BIOS, board, OS and processor serials,
 * the product UUID and a network interface key. They are read once, guarded by systemIdsRead, and
 * cached on the running TelraRixApp. Timing checkpoints share LastUpdateTime and LastCheckTime
 * with that application object.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Diagnostics;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Definition;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Raises a Log-level event with id 9003. The title, site and format fields come from the
        /// torrent and are null when torrent is null. The message joins fixed text and the log
        /// type's text, and adds the details only when IsStringEmpty doesn't report them empty.
        /// </summary>
        public static void LogTorrentEvent(TorrentData torrent, LogTypes logType, string details = null)
        {
            DispatchEvent(new Event(9003, TrackerData.DecodeString2(306486544), EventLevels.Log, TrackerData.DecodeString3(361327449), torrent != null ? ChangePassword.ConcatStrings(TrackerData.DecodeString4(1906302414), torrent.Title, 65, 51) : null, null, null, torrent != null ? torrent.Site : null, torrent != null ? torrent.Format : null, null, TrackerData.DecodeString2(306486545) + DetailsWindow.ToText(logType, 325, 317) + (TelraRix.Properties.Resources.IsStringEmpty(details, 991, 995) ? TrackerData.DecodeString4(1906302218) : ChangePassword.ConcatStrings(TrackerData.DecodeString6(2142989842), details, 673, 723))), false, false, true);
        }

        /// <summary>
        /// Does the same as LogTorrentEvent with event id 9004, but without any torrent-derived
        /// fields.
        /// </summary>
        public static void LogTypedEvent(LogTypes logType, string details = null)
        {
            DispatchEvent(new Event(9004, TrackerData.DecryptString3(1354512565), EventLevels.Log, TrackerData.DecodeString4(1906302331), null, null, null, null, null, null, TrackerData.DecryptString(747579853) + DetailsWindow.ToText(logType, 415, 487) + (TelraRix.Properties.Resources.IsStringEmpty(details, 718, 754) ? TrackerData.DecodeString5(30271823) : ChangePassword.ConcatStrings(TrackerData.DecryptString2(1140769400), details, 911, 1021))), false, false, true);
        }

        /// <summary>
        /// The event title is derived from the caller's title, and the log type is fixed to
        /// UiEvent.
        /// </summary>
        public static void LogUiEvent(string title, string details = null)
        {
            DispatchEvent(new Event(9063, ChangePassword.ConcatStrings(TrackerData.DecryptString2(1140769401), title, 140, 254), EventLevels.Log, TrackerData.DecodeString6(2142989952), null, null, null, null, null, null, TrackerData.DecodeString5(30271967) + DetailsWindow.ToText(LogTypes.UiEvent, 74, 50) + (TelraRix.Properties.Resources.IsStringEmpty(details, 862, 866) ? TrackerData.DecryptString4(481312062) : ChangePassword.ConcatStrings(TrackerData.DecodeString2(306486559), details, 477, 431))), false, false, true);
        }

        /// <summary>
        /// Builds the message from five parts: fixed strings in slots 0, 2 and 4, and two TimeSpans
        /// in slots 1 and 3. The TimeSpans are computed from the current time against
        /// LastUpdateTime and against LastCheckTime.
        /// </summary>
        public static void LogTimingCheckpoint(string title)
        {
            string[] parts;
            string text;
            TimeSpan sinceUpdate, sinceCheck;

            parts = new string[5];
            parts[0] = TrackerData.DecodeString4(1906302413);
            sinceUpdate = MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(101, 49), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(772, 794)).LastUpdateTime, 975, 975);
            parts[1] = sinceUpdate.ToString();
            parts[2] = TrackerData.DecodeString4(1906302412);
            sinceCheck = MainWindow4.GetElapsed(SubscriptionWindow.GetCurrentTime(455, 403), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(390, 408)).LastCheckTime, 721, 721);
            parts[3] = sinceCheck.ToString();
            parts[4] = TrackerData.DecodeString4(1906302411);
            text = ShuttingDown.JoinStrings(parts, 35, 37);

            // After dispatch, LastUpdateTime is reset to now, so the next checkpoint measures its
            // first span from this call. LastCheckTime is left unchanged.
            DispatchEvent(new Event(9000, title, EventLevels.Log, TrackerData.DecodeString4(1906302331), null, null, null, null, null, null, text), false, false, true);

            ((TelraRixApp)System.Windows.Application.Current).LastUpdateTime = DateTime.Now;
        }
        /// <summary>
        /// Calculate number of bytes from different type of data units
        /// </summary>
        public static long ParseByteSize(string size)
        {
            // Every failure path ends at long.MinValue: a suffix that matches no branch, or an
            // exception. Callers must treat that value as "not parsed" rather than as a size.
            try
            {
                size = SubscriptionDialog.GetParentDirectory(size, 614, 625);

                // Suffix checks run in order and the first match returns. This branch scales the
                // numeric remainder by 1024. For example, 2.5 becomes 2560.
                if (UpdateProgress.EndsWithSafe(size, TrackerData.DecryptString(747579854), 282, 317) || UpdateProgress.EndsWithSafe(size, TrackerData.DecryptString3(1354512564), 571, 540))
                {
                    return DateTimeToStringConverter2.ToLong(PurchaseWindow.ParseDouble(TrayNotification.ReplaceWithPattern(size, TrackerData.DecodeString6(2142989853), TrackerData.DecodeString(1703544081), 949, 899), double.MinValue, 848, 885) * 1024d, 539, 539);
                }

                // Scales by 1048576 (1024²). For example, 1.5 becomes 1572864.
                if (UpdateProgress.EndsWithSafe(size, TrackerData.DecodeString5(30271966), 903, 928) || UpdateProgress.EndsWithSafe(size, TrackerData.DecryptString(747579855), 428, 395))
                {
                    return DateTimeToStringConverter2.ToLong(PurchaseWindow.ParseDouble(TrayNotification.ReplaceWithPattern(size, TrackerData.DecryptString3(1354512571), TrackerData.DecodeString3(361327468), 749, 731), double.MinValue, 329, 364) * 1048576d, 916, 916);
                }

                // Scales by 1073741824 (1024³).
                if (UpdateProgress.EndsWithSafe(size, TrackerData.DecryptString2(1140769350), 600, 639) || UpdateProgress.EndsWithSafe(size, TrackerData.DecodeString5(30271961), 277, 306))
                {
                    return DateTimeToStringConverter2.ToLong(PurchaseWindow.ParseDouble(TrayNotification.ReplaceWithPattern(size, TrackerData.DecryptString(747579848), TrackerData.DecryptString4(481312062), 110, 88), double.MinValue, 709, 736) * 1073741824d, 510, 510);
                }

                // Scales by 1099511627776 (1024⁴). Here the conversion goes through SafeToDouble
                // and Convert.ToInt64 directly.
                if (UpdateProgress.EndsWithSafe(size, TrackerData.DecodeString(1703544285), 308, 275) || UpdateProgress.EndsWithSafe(size, TrackerData.DecryptString2(1140769351), 715, 748))
                {
                    return Convert.ToInt64(TrayNotification.ReplaceWithPattern(size, TrackerData.DecodeString5(30271960), TrackerData.DecodeString2(306486722), 559, 537).SafeToDouble(double.MinValue) * 1099511627776d);
                }

                // This is the unscaled branch: the regex strips text and the remainder is
                // converted as a whole number. Input that isn't numeric makes Convert.ToInt64
                // throw, which the catch below handles.
                if (size.SafeEndsWith(TrackerData.DecryptString4(481312154)) || size.SafeEndsWith(TrackerData.DecodeString3(361327598)) || size.SafeEndsWith(TrackerData.DecodeString(1703544290)))
                {
                    return Convert.ToInt64(Regex.Replace(size, TrackerData.DecryptString2(1140769348), TrackerData.DecodeString4(1906302218)));
                }
            }
            catch (Exception ex)
            {
                // Logs at Debug level with the exception and the size string. At this point the
                // string has already been transformed by GetParentDirectory. Unlike the log
                // methods above, the first flag passed to DispatchEvent is true.
                DispatchEvent(new Event(9005, TrackerData.DecryptString4(481312155), EventLevels.Debug, TrackerData.DecodeString(1703544280), null, null, ex, null, null, null, size), true, false, true);
            }

            return long.MinValue;
        }
        /// <summary>
        /// Returns true only when the ProgID lookup yields a non-null type.
        /// </summary>
        public static bool IsProgIdRegistered()
        {
            return SearchSiteIconConverter.GetTypeFromProgId(TrackerData.DecodeString2(306486546), 795, 821) == null ? false : true;
        }

        /// <summary>
        /// Uses the second entry of Statics.Separators as the joining separator.
        /// </summary>
        public static string GetSecondarySeparator()
        {
            return BuildSystemFingerprint(Statics.Separators[1]);
        }

        /// <summary>
        /// Reads the machine's identifiers into the application's fields that the server requests
        /// carry (BIOS, board, OS serial, processor, UUID, network address) and returns them
        /// joined by separator. An identifier that can't be read stays null. The identifiers don't
        /// change while the program runs, so they are read once.
        /// </summary>
        private static string BuildSystemFingerprint(string separator)
        {
            // The cast assumes Application.Current is a TelraRixApp.
            TelraRixApp app = (TelraRixApp)Application.Current;
            // The flag is set before any read. A read that returns null is therefore never
            // retried, and later calls join the cached values as they are.
            if (!systemIdsRead)
            {
                systemIdsRead = true;
                app.SearchQuery = ReadWmiValue("Win32_BIOS", "SerialNumber");
                app.FilterText = ReadWmiValue("Win32_BaseBoard", "SerialNumber");
                app.SavePath = ReadWmiValue("Win32_OperatingSystem", "SerialNumber");
                app.ProxyHost = ReadWmiValue("Win32_Processor", "ProcessorId");
                app.UserName = ReadWmiValue("Win32_ComputerSystemProduct", "UUID");
                // Takes the key of the first interface that passes both filters, and null if none
                // does.
                app.UserEmail = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .Where(IsUsableInterface).Where(HasInterfaceName).Select(GetInterfaceKey).FirstOrDefault();
            }
            // string.Join writes a null value as empty, so all five separators remain in place and
            // positions stay fixed.
            return string.Join(separator, app.SearchQuery, app.FilterText, app.SavePath, app.ProxyHost, app.UserName, app.UserEmail);
        }

        /// <summary>
        /// This flag is static and shared by every caller in the process.
        /// </summary>
        private static bool systemIdsRead;

        /// <summary>
        /// Returns the first non-null value of the property, trimmed. It returns null when no
        /// instance has the property or when the query throws, because exceptions are swallowed.
        /// </summary>
        private static string ReadWmiValue(string wmiClass, string property)
        {
            try
            {
                // The WQL text is built by concatenation from the class and property names, and
                // Get() runs the query.
                foreach (System.Management.ManagementObject item in new System.Management.ManagementObjectSearcher("SELECT " + property + " FROM " + wmiClass).Get())
                {
                    if (item[property] != null)
                        return item[property].ToString().Trim();
                }
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
