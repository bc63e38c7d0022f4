/*
 * Reads install details from registry keys under LocalMachine and ClassesRoot, and works out
 * whole-day offsets for daily schedules from a day mask. Each registry reader opens a root key,
 * checks its subkey names, reads values from subkeys, and closes the root key, if one was opened,
 * in a finally block. The key and value names come from TrackerData decoding calls. The schedule
 * helpers turn a search's date and its parent's DailyDays mask into a forward or backward
 * TimeSpan. GetHomeVariable picks an environment variable by process bitness, and RunBrowserProbes
 * calls TryGetBrowserPath once for each of five browsers.
 */
using System;
using System.Linq;

namespace Views {
    public static partial class AppActions {

        /// <summary>
        /// Returns true only when the expected subkey is listed, the stored version text is at
        /// least the minimum version, and the flag read from the other subkey is above zero. A
        /// missing subkey gives false. Exceptions from the reads or from Version parsing are not
        /// caught here, so they reach the caller after the finally block closes the root key.
        /// </summary>
        public static bool IsSupportedVersionInstalled() {
            Microsoft.Win32.RegistryKey key = null;
            try {
                key = RoverPanel2.OpenRegistrySubKey(Microsoft.Win32.Registry.LocalMachine, TelraRix.TrackerData.DecodeString5(30271909), 704, 702);
                string[] subKeyNames = OptionsWindow.ListSubKeys(key, 940, 939);
                if (subKeyNames.Contains(TelraRix.TrackerData.DecodeString6(2142989899))) {
                    string version = DetailsWindow.ToText(RoverPanel2.OpenRegistrySubKey(key, TelraRix.TrackerData.DecodeString4(1906302360), 477, 419).GetValue(TelraRix.TrackerData.DecodeString4(1906302359)), 376, 256);
                    // The flag is read before the version comparison, so a failing read here
                    // surfaces even when the version would have failed the check.
                    Int32 flag = HoverBubbleAdorner.ConvertToInt(TelraRix.Alert.GetRegistryValue(RoverPanel2.OpenRegistrySubKey(key, TelraRix.TrackerData.DecodeString6(2142989899), 669, 739), TelraRix.TrackerData.DecodeString6(2142989898), 0, 412, 479), 871, 865);
                    // Version compares numerically part by part, so 10.0 counts as newer than 9.5,
                    // which a plain string comparison would not give. Null or malformed text
                    // throws.
                    if (new Version(version) >= new Version(TelraRix.TrackerData.DecryptString2(1140769336))) {
                        return flag > 0;
                    }
                    return false;
                }
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the text of one value when the expected subkey name is listed, otherwise null.
        /// The presence check and the subkey actually opened use separate decoding calls.
        /// </summary>
        public static string FindInstalledPath() {
            Microsoft.Win32.RegistryKey key = null;
            try {
                key = RoverPanel2.OpenRegistrySubKey(Microsoft.Win32.Registry.LocalMachine, TelraRix.TrackerData.DecodeString3(361327533), 736, 670);
                string[] subKeyNames = OptionsWindow.ListSubKeys(key, 901, 898);
                if (subKeyNames.Contains(TelraRix.TrackerData.DecodeString5(30271908))) {
                    string value = DetailsWindow.ToText(RoverPanel2.OpenRegistrySubKey(key, TelraRix.TrackerData.DecryptString(747579784), 759, 649).GetValue(TelraRix.TrackerData.DecryptString(747579785)), 511, 391);
                    return value;
                }
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// Works like FindInstalledPath, but the value is read through
        /// TelraRix.Alert.GetRegistryValue with an extra 0 argument instead of GetValue.
        /// </summary>
        public static string FindExecutablePath() {
            Microsoft.Win32.RegistryKey key = null;
            try {
                key = RoverPanel2.OpenRegistrySubKey(Microsoft.Win32.Registry.LocalMachine, TelraRix.TrackerData.DecodeString4(1906302358), 122, 4);
                string[] subKeyNames = OptionsWindow.ListSubKeys(key, 149, 146);
                if (subKeyNames.Contains(TelraRix.TrackerData.DecodeString3(361327532))) {
                    string value = DetailsWindow.ToText(TelraRix.Alert.GetRegistryValue(RoverPanel2.OpenRegistrySubKey(key, TelraRix.TrackerData.DecodeString(1703544222), 135, 249), TelraRix.TrackerData.DecodeString(1703544223), 0, 849, 786), 513, 633);
                    return value;
                }
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
            return null;
        }
        #region Helper functions

        public static string GetHomeVariable() {
            // A pointer size of 8 means a 64-bit process and takes the first variable. In a 32-bit
            // process the second variable is used only when the looked-up environment value is
            // empty; otherwise the result matches the 64-bit branch.
            if (8 == SubscriptionWindow.GetIntPtrSize(44, 77)) {
                return Environment.GetEnvironmentVariable(TelraRix.TrackerData.DecodeString3(361327535));
            }
            else if (TelraRix.Properties.Resources.IsStringEmpty(MainWindow2.GetEnvironmentValue(TelraRix.TrackerData.DecodeString(1703544220), 171, 150), 302, 274)) {
                return Environment.GetEnvironmentVariable(TelraRix.TrackerData.DecodeString4(1906302357));
            }
            else {
                return Environment.GetEnvironmentVariable(TelraRix.TrackerData.DecodeString3(361327535));
            }
        }

        /// <summary>
        /// Returns the next valid time, starting from tomorrow
        /// </summary>
        public static TimeSpan GetNextRunDelay(TelraRix.RoverSearch search) {
            // Only the Daily schedule is handled. Any other HowOften value throws, so callers must
            // check the schedule type first.
            if (search.Parent.HowOften == TelraRix.HowOftens.Daily) {
                return GetDelayToNextDay(search.EpisodeDate, search.Parent.DailyDays);
            }
            else {
                throw new Exception(TelraRix.TrackerData.DecodeString3(361327534));
            }
        }

        /// <summary>
        /// Returns the next valid time, starting from tomorrow
        /// </summary>
        public static TimeSpan GetDelayToNextDay(DateTime date, string days) {
            // Offsets 1 to 7 are tried, so the same weekday one week later serves a mask with only
            // the start day marked; an empty mask throws.
            Int32 offset = 1;

            // Step forward
            while (true) {
                // The mask is indexed 0 to 6 by the day value from
                // SubscriptionWindow.GetDayOfWeek, so days needs at least seven characters.
                // Example: a start value of 5 with only index 0 marked. Offset 1 gives 6,
                // unmarked; offset 2 gives 7, wrapped to 0, marked, so two days are returned.
                Int32 dayIndex = (Int32)SubscriptionWindow.GetDayOfWeek(ref date, 794, 873) + offset;

                // Make sure we have a valid wrap around
                if (dayIndex <= 6) {

                    // If we have a valid day, then return this day
                    if (days[dayIndex] == 'y') {
                        // Only whole days are returned; the time of day in date plays no part.
                        return new TimeSpan(offset, 0, 0, 0);
                    }
                }
                else {
                    dayIndex -= 7;
                    // If we have a valid day, then return this day
                    if (days[dayIndex] == 'y') {
                        return new TimeSpan(offset, 0, 0, 0);
                    }
                }
                offset += 1;
                if (offset > 7) {
                    throw new Exception(TelraRix.TrackerData.DecodeString6(2142989909));
                }
            }
        }

        /// <summary>
        /// Returns the time back to the previous valid day
        /// </summary>
        public static TimeSpan GetPreviousRunDelay(TelraRix.RoverSearch search) {
            if (search.Parent.HowOften == TelraRix.HowOftens.Daily) {
                return GetDelayToPreviousDay(search.EpisodeDate, search.Parent.DailyDays);
            }
            else {
                throw new Exception(TelraRix.TrackerData.DecryptString(747579786));
            }
        }

        /// <summary>
        /// Returns the time back to the previous valid day
        /// </summary>
        public static TimeSpan GetDelayToPreviousDay(DateTime date, string days) {
            // Mirrors the forward search: it subtracts the offset and wraps negative indexes by
            // adding 7.
            Int32 offset = 1;

            // Step backward
            while (true) {
                // Example: a start value of 1 with only index 6 marked. Offset 1 gives 0,
                // unmarked; offset 2 gives -1, wrapped to 6, marked, so two days back are
                // returned.
                Int32 dayIndex = (Int32)SubscriptionWindow.GetDayOfWeek(ref date, 931, 976) - offset;
                if (dayIndex >= 0) {

                    // If we have a valid day, then return this day
                    if (days[dayIndex] == 'y') {
                        return new TimeSpan(offset, 0, 0, 0);
                    }
                }
                else {
                    dayIndex += 7;
                    // If we have a valid day, then return this day
                    if (days[dayIndex] == 'y') {
                        return new TimeSpan(offset, 0, 0, 0);
                    }
                }
                offset += 1;
                // Offsets 1 to 7 are tried, so the same weekday one week before serves a mask with
                // only that day marked; an empty mask throws.
                if (offset > 7) {
                    throw new Exception(TelraRix.TrackerData.DecodeString3(361327521));
                }
            }
        }

        /// <summary>
        /// Each call's out path overwrites the previous one, and none is returned. This method
        /// matters only for whatever TryGetBrowserPath does while looking up each browser.
        /// </summary>
        public static void RunBrowserProbes() {
            String path = null;
            TryGetBrowserPath(TelraRix.Browsers.Chrome, out path, null, true);
            TryGetBrowserPath(TelraRix.Browsers.Firefox, out path, null, true);
            TryGetBrowserPath(TelraRix.Browsers.Opera, out path, null, true);
            TryGetBrowserPath(TelraRix.Browsers.IE, out path, null, true);
            TryGetBrowserPath(TelraRix.Browsers.Safari, out path, null, true);
        }
        #endregion

        /// <summary>
        /// Returns the full torrent application in the registry
        /// </summary>
        public static string GetDefaultBrowserPath() {
            // Starts empty so that any failure before the first assignment returns an empty
            // string.
            String path = String.Empty;
            Microsoft.Win32.RegistryKey key = null;
            try {
                try {
                    // Any exception in this block is swallowed, including a null key at the next
                    // line. Path is left as it stood when the failure happened: empty, or the
                    // quote-replaced text if only the cut failed.
                    key = RoverPanel2.OpenRegistrySubKey(Microsoft.Win32.Registry.ClassesRoot, TelraRix.TrackerData.DecodeString2(306486618), 753, 655);
                    // The key's default value is lowercased, and each double quote is replaced
                    // with the decoded text, all in one assignment.
                    path = HowOftenToVisibilityConverter.ReplaceText(MainWindow3.ToLowerCase(DetailsWindow.ToText(key.GetValue(null), 279, 367), 1010, 917), IntValueConverter.ConvertToString((object)'"', 467, 410), TelraRix.TrackerData.DecodeString2(306486722), 794, 871);
                    if (!TelraRix.Services.EndsWithText(path, TelraRix.TrackerData.DecryptString2(1140769337), 543, 580)) {
                        // Cuts the text four characters past the start of the last marker match.
                        // For a match at index 10, the first 14 characters remain. With no match
                        // LastIndexOf gives -1, which keeps the first three characters, or throws
                        // if the text is shorter.
                        path = path.Substring(0, path.LastIndexOf(TelraRix.TrackerData.DecodeString4(1906302356)) + 4);
                    }
                }
                catch (Exception) {
                }
            }
            finally {
                if (key != null) {
                    key.Close();
                }
            }
            // Callers get an empty string, not null, when nothing could be read.
            return path;
        }
    }
}
