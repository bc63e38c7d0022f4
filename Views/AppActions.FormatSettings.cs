using System;
using System.Collections.Generic;
using System.Windows;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Loads the daily format ids from the settings, without the deprecated ones
        /// </summary>
        public static List<long> LoadDailyFormats(bool reloaded = false)
        {
            // An empty setting is filled from the known daily formats before parsing, so a first
            // run gets the defaults instead of an empty list.
            if (String.IsNullOrEmpty(Settings.Default.DailyFormats))
                RebuildDailyFormats();

            List<long> FormatList = new List<long>();
            string[] split_format = Settings.Default.DailyFormats.Split(',');
            if (split_format != null && split_format.Length > 0)
            {
                // If the first entry is empty, for example a stored value of ",12,15", the whole
                // value is ignored and the list stays empty, which leads to a rebuild below.
                if (!String.IsNullOrEmpty(split_format[0]))
                {
                    foreach (string Format in split_format)
                    {
                        if (!String.IsNullOrEmpty(Format))
                        {
                            // Numeric entries are taken as ids. Any other entry is treated as a
                            // format name, and every ending whose name matches adds its id, so one
                            // name can add several ids. Duplicates are not removed.
                            if (CryptoHelper.IsDigits(Format, 781, 859))
                                FormatList.Add(Convert.ToInt64(Format));
                            else
                            {
                                // Stored by format name - look up its id
                                List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetDailyFormatEndings();
                                if (endings != null && endings.Count > 0)
                                    foreach (FormatEnding ending in endings)
                                        if (RoverWindow.GetFormat(ending, 892, 855) == Format)
                                            FormatList.Add(ending.SeriesId);
                            }
                        }
                    }
                }
            }

            if (FormatList != null && FormatList.Count > 0)
            {
                // Remove deprecated formats
                int position = 0;
                // The index only moves forward when nothing was removed, because RemoveAt shifts
                // the next entry into the current slot. Advancing after a removal would skip that
                // entry.
                while (position < FormatList.Count)
                {
                    if (Services.IsDeprecatedDefinition(FindFormatEnding(FormatList[position]), 783, 769))
                        FormatList.RemoveAt(position);
                    else
                        position++;
                }
            }

            // At least one id that is not deprecated survived, so the stored value is used as is.
            if (FormatList.Count >= 1)
                return FormatList;

            // Nothing usable left - rebuild the setting and read it again
            RebuildDailyFormats();
            // The reload runs at most once, and only when the rebuild produced a value. When there
            // are no known daily endings, the setting stays empty and the method returns null
            // rather than loading again.
            if (!String.IsNullOrEmpty(Settings.Default.DailyFormats) && !reloaded)
                return LoadDailyFormats(true);
            return null;
        }
        /// <summary>
        /// Stores the given daily format ids, or rebuilds the setting when there are none
        /// </summary>
        /// <param name="formats"></param>
        public static bool SaveDailyFormats(List<long> formats)
        {
            // A null or empty list is never stored. The setting is reset to the defaults instead,
            // and false tells the caller that its list was not saved.
            if (formats == null || formats.Count < 1)
            {
                RebuildDailyFormats();
                return false;
            }
            string new_formats = String.Empty;
            // The first id is written without a separator, and every later id is prefixed with
            // one. Three ids give "a", "a?b" and "a?b?c", with the separator between the ids.
            foreach (long Format in formats)
                new_formats += (String.IsNullOrEmpty(new_formats) ? Format.ToString() : TrackerData.DecodeString(1703544284) + Format.ToString());

            Settings.Default.DailyFormats = new_formats;
            SaveSettings();
            return true;
        }
        /// <summary>
        /// Rebuilds the Daily formats setting from the known daily formats
        /// </summary>
        public static void RebuildDailyFormats()
        {
            string new_formats = string.Empty;

            // Only ids are written here, never names, so a rebuilt value always takes the numeric
            // branch when it is loaded.
            if (((TelraRixApp)Application.Current).GetDailyFormatEndings() != null && ((TelraRixApp)Application.Current).GetDailyFormatEndings().Count > 0)
            {
                // Add all default, not deprecated Dailies:
                foreach (FormatEnding Format in ((TelraRixApp)Application.Current).GetDailyFormatEndings())
                    if (MainWindow4.IsDefaultDefinition(Format, 926, 921) && !Services.IsDeprecatedDefinition(Format, 86, 88))
                        new_formats += (!String.IsNullOrEmpty(new_formats) ? TrackerData.DecodeString4(1906302427) : null) + Format.SeriesId;

                // None of them qualified - add all the Dailies
                if (String.IsNullOrEmpty(new_formats))
                    foreach (FormatEnding Format in ((TelraRixApp)Application.Current).GetDailyFormatEndings())
                        new_formats += (!String.IsNullOrEmpty(new_formats) ? TrackerData.DecodeString(1703544284) : null) + Format.SeriesId;
            }

            // When no daily endings are known, an empty string is saved. The next load then
            // rebuilds again.
            Settings.Default.DailyFormats = new_formats;
            SaveSettings();
        }
        /// <summary>
        /// Loads the once format ids from the settings, without the deprecated ones
        /// </summary>
        public static List<long> LoadOnceFormats(bool reloaded = false)
        {
            // An empty setting is filled from the known once formats before parsing, so a first
            // run gets the defaults instead of an empty list.
            if (String.IsNullOrEmpty(Settings.Default.OnceFormats))
                RebuildOnceFormats();

            List<long> FormatList = new List<long>();
            string[] split_format = Settings.Default.OnceFormats.Split(',');
            if (split_format != null && split_format.Length > 0)
            {
                // If the first entry is empty, the whole value is ignored and the list stays
                // empty, which leads to a rebuild below.
                if (!String.IsNullOrEmpty(split_format[0]))
                {
                    foreach (string Format in split_format)
                    {
                        if (!String.IsNullOrEmpty(Format))
                        {
                            // Numeric entries are taken as ids. A name entry adds the id of every
                            // ending whose name matches, so one name can add several ids.
                            if (CryptoHelper.IsDigits(Format, 371, 293))
                                FormatList.Add(Convert.ToInt64(Format));
                            else
                            {
                                // Stored by format name - look up its id
                                List<FormatEnding> endings = ((TelraRixApp)Application.Current).GetOnceFormatEndings();
                                if (endings != null && endings.Count > 0)
                                    foreach (FormatEnding ending in endings)
                                        if (RoverWindow.GetFormat(ending, 785, 826) == Format)
                                            FormatList.Add(ending.SeriesId);
                            }
                        }
                    }
                }
            }

            if (FormatList != null && FormatList.Count > 0)
            {
                // Remove deprecated formats
                int position = 0;
                // The index only moves forward when nothing was removed, because RemoveAt shifts
                // the next entry into the current slot.
                while (position < FormatList.Count)
                    if (Services.IsDeprecatedDefinition(FindFormatEnding(FormatList[position]), 317, 307))
                        FormatList.RemoveAt(position);
                    else
                        position++;
            }

            if (FormatList.Count >= 1)
                return FormatList;

            // Nothing usable left - rebuild the setting and read it again
            RebuildOnceFormats();
            // The reload runs at most once, and only when the rebuild produced a value. When there
            // are no known once endings, the method returns null.
            if (!String.IsNullOrEmpty(Settings.Default.OnceFormats) && !reloaded)
                return LoadOnceFormats(true);
            return null;
        }
        /// <summary>
        /// Stores the given once format ids, or rebuilds the setting when there are none
        /// </summary>
        /// <param name="formats"></param>
        public static bool SaveOnceFormats(List<long> formats)
        {
            // A null or empty list is not stored. The setting is reset to the defaults, and false
            // reports that the caller's list was not saved.
            if (formats == null || formats.Count < 1)
            {
                RebuildOnceFormats();
                return false;
            }
            string new_formats = String.Empty;
            // The first id is written without a separator, and every later id is prefixed with
            // one.
            foreach (long Format in formats)
                new_formats += (String.IsNullOrEmpty(new_formats) ? Format.ToString() : TrackerData.DecryptString2(1140769403) + Format.ToString());

            Settings.Default.OnceFormats = new_formats;
            SaveSettings();
            return true;
        }
        /// <summary>
        /// Rebuilds the Once formats setting from the known once formats
        /// </summary>
        public static void RebuildOnceFormats()
        {
            string new_formats = string.Empty;

            // Default formats that are not deprecated are preferred. Only if none qualify are all
            // known once formats written, so the setting is not left empty while endings exist.
            if (((TelraRixApp)Application.Current).GetOnceFormatEndings() != null && ((TelraRixApp)Application.Current).GetOnceFormatEndings().Count > 0)
            {
                // Add all default, not deprecated Once formats:
                foreach (FormatEnding Format in ((TelraRixApp)Application.Current).GetOnceFormatEndings())
                    if (MainWindow4.IsDefaultDefinition(Format, 176, 183) && !Services.IsDeprecatedDefinition(Format, 11, 5))
                        new_formats += (!String.IsNullOrEmpty(new_formats) ? TrackerData.DecodeString2(306486558) : null) + Format.SeriesId;

                // None of them qualified - add all the Once formats
                if (String.IsNullOrEmpty(new_formats))
                    foreach (FormatEnding Format in ((TelraRixApp)Application.Current).GetOnceFormatEndings())
                        new_formats += (!String.IsNullOrEmpty(new_formats) ? TrackerData.DecryptString2(1140769403) : null) + Format.SeriesId;
            }

            // When no once endings are known, an empty string is saved. The next load then
            // rebuilds again.
            Settings.Default.OnceFormats = new_formats;
            SaveSettings();
        }

        /// <summary>
        /// Logs an event about a rover and its search.
        /// </summary>
        /// <param name="rover"></param>
        /// <param name="Log"></param>
        /// <param name="Resolution"></param>
        public static void LogRoverEvent(RoverData rover, LogTypes Log, string Resolution = null)
        {
            // Event id 9001 marks rover events and 9002 marks search events, so the two kinds can
            // be told apart in the log. A null rover leaves out the search text.
            DispatchEvent(new Event(
                9001,
                TrackerData.DecryptString(747579891),
                EventLevels.Log,
                TrackerData.DecodeString6(2142989952),
                (rover != null ? TrackerData.DecodeString5(30271965) + rover.Search : null)
                , null,
                null,
                null,
                null,
                null,
                TrackerData.DecodeString3(361327596) + Log + (String.IsNullOrEmpty(Resolution) ? TrackerData.DecryptString4(481312062) : TrackerData.DecodeString2(306486559) + Resolution)),
                false, false, true);
        }
        /// <summary>
        /// Logs an event about a search, with the sites and formats it uses.
        /// </summary>
        /// <param name="rover"></param>
        /// <param name="Log"></param>
        /// <param name="Resolution"></param>
        public static void LogSearchEvent(RoverSearch rover, LogTypes Log, string Resolution = null)
        {
            // The sites are listed first and the formats after them, both in the order their
            // collections give.
            string SearchSites = TrackerData.DecodeString6(2142989843);
            foreach (SearchSite search in rover.Parent.Sites)
                SearchSites += (TrackerData.DecryptString(747579664) + search);
            SearchSites += TrackerData.DecryptString3(1354512566);
            foreach (FormatEnding format in rover.Parent.Formats)
                SearchSites += (TrackerData.DecryptString3(1354512495) + format);

            // The resolution and the site and format list are each added only when present. A null
            // or empty resolution uses the fixed alternative text instead.
            DispatchEvent(new Event(
                9002,
                TrackerData.DecryptString(747579852),
                EventLevels.Log,
                TrackerData.DecodeString6(2142989952),
                (rover != null ? TrackerData.DecodeString5(30271964) + rover.SimpleSearch : null)
                , null,
                null,
                null,
                null,
                null,
                TrackerData.DecodeString3(361327596) + Log +
                (String.IsNullOrEmpty(Resolution) ? TrackerData.DecryptString4(481312062) : TrackerData.DecodeString2(306486559) + Resolution) +
                (String.IsNullOrEmpty(SearchSites) ? TrackerData.DecodeString(1703544081) : TrackerData.DecodeString3(361327599) + SearchSites)),
                false, false, true);
        }
    }
}
