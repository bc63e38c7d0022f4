/*
 * Keeps two lists of file paths (open files and recently used files) and two lists of hidden
 * column names for a left and a right list view, all stored as '|'-split strings in the
 * application settings. It also looks up search sites and format endings in the dictionaries held
 * by the running TelraRixApp. Every add, remove, reset and save writes the changed setting and
 * then calls SaveSettings. AddOpenItem also records the path as recent, but LoadRecentList leaves
 * out any path still in the open list. Each lookup returns null when it finds nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelraRix.Properties;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using System.IO;
using TelraRix.Definition;
using TelraRix;
using TelraRix.Extension;
using System.ServiceModel;

namespace Views
{
	public static partial class AppActions
	{
		/// <summary>
		/// Returns the stored open paths that exist on disk, in stored order. For example,
		/// "a.trf|A.TRF|gone.trf" with gone.trf missing yields [a.trf].
		/// </summary>
		public static List<string> LoadOpenList()
        {
            if (!string.IsNullOrWhiteSpace(Settings.Default.OpenTrfs))
            {
                var _lst = new List<string>();
                var _FromStr = Settings.Default.OpenTrfs.Split('|');
                foreach (var _str in _FromStr)
                    if (File.Exists(_str))
                        _lst.Add(_str);
				// This removes later entries that match an earlier one, ignoring case. After a
				// removal, j is decremented so the entry that moved into slot j is checked too.
				// For [x, X, x], i=0 removes index 1 twice and leaves [x].
				for (int i = 0; i < _lst.Count; ++i)
					for (int j = i + 1; j < _lst.Count; ++j)
						if (_lst[i].SafeToLower() == _lst[j].SafeToLower())
						{
							_lst.RemoveAt(j);
							--j;
						}
                return _lst;
            }
            return new List<string>();
        }
        public static void ResetOpenList()
        {
			// Overwrites the setting with a value decoded from TrackerData, not with a literal.
			Settings.Default.OpenTrfs = TrackerData.DecodeString5(30271823);
            SaveSettings();
        }
		public static void AddOpenItem(string item)
		{
			if (string.IsNullOrWhiteSpace(item))
				return;

			// The path goes into the recent string as well. It is hidden there by LoadRecentList
			// until it leaves the open list.
			AddRecentItem(item);

			// An earlier occurrence is removed first, so the path ends up as the last entry and is
			// not stored twice.
			if (Settings.Default.OpenTrfs.Contains(item))
				RemoveOpenItem(item);

			// An empty setting takes the item alone. Otherwise the item is appended after a
			// joining string decoded from TrackerData.
			if (string.IsNullOrWhiteSpace(Settings.Default.OpenTrfs))
			{
				Settings.Default.OpenTrfs = item;
			}
			else
			{
				Settings.Default.OpenTrfs = Settings.Default.OpenTrfs + TrackerData.DecryptString2(1140769402) + item;
			}

			SaveSettings();
		}
		public static void RemoveOpenItem(string item)
		{
			if (string.IsNullOrWhiteSpace(item))
				return;

			// Three SafeReplace passes run on each other's output: first the item with a decoded
			// string before it, then the item with a decoded string after it, then the bare item.
			// Each match is replaced with its own decoded string.
			Settings.Default.OpenTrfs = Settings.Default.OpenTrfs.SafeReplace(TrackerData.DecodeString3(361327594) + item, (TrackerData.DecodeString4(1906302218)), false).SafeReplace(item + TrackerData.DecodeString(1703544287), (TrackerData.DecodeString(1703544081)), false).SafeReplace(item, TrackerData.DecryptString3(1354512414), false);

			SaveSettings();
		}
        /// <summary>
        /// Returns existing recent paths that are not in the open list. LoadOpenList is called
        /// again for every stored entry, so the disk checks repeat.
        /// </summary>
        public static List<string> LoadRecentList()
        {
            if (!string.IsNullOrWhiteSpace(Settings.Default.RecentFiles))
            {
                var _lst = new List<string>();
                var _FromStr = Settings.Default.RecentFiles.Split('|');
                foreach (var _str in _FromStr)
                    if (File.Exists(_str))
                        if (!LoadOpenList().SafeContains((_str), false))
                            _lst.Add(_str);
				// Same rule as the open list: a later entry is dropped when it names the same file
				// as an earlier one, compared without case.
				for (int i = 0; i < _lst.Count; ++i)
					for (int j = i + 1; j < _lst.Count; ++j)
						if (_lst[i].SafeToLower() == _lst[j].SafeToLower())
						{
							_lst.RemoveAt(j);
							--j;
						}
                // New items are appended at the end, so trimming from the front keeps the ten most
                // recent. With 13 entries, the first three are dropped.
                while (_lst.Count > 10)
                    _lst.RemoveAt(0);
                return _lst;
            }
            return new List<string>();
        }
        /// <summary>
        /// This uses the same move-to-end pattern as AddOpenItem, but it does not touch the open
        /// list.
        /// </summary>
        public static void AddRecentItem(string item)
        {
            if (string.IsNullOrWhiteSpace(item))
                return;

            if (Settings.Default.RecentFiles.Contains(item))
                RemoveRecentItem(item);

            if (string.IsNullOrWhiteSpace(Settings.Default.RecentFiles))
            {
                Settings.Default.RecentFiles = item;
            }
            else
            {
                Settings.Default.RecentFiles = Settings.Default.RecentFiles + TrackerData.DecodeString(1703544287) + item;
            }
            SaveSettings();
        }
        public static void RemoveRecentItem(string item)
        {
            if (string.IsNullOrWhiteSpace(item))
                return;

            // The same three-pass removal as RemoveOpenItem, using different decoded strings.
            Settings.Default.RecentFiles = Settings.Default.RecentFiles.SafeReplace(TrackerData.DecodeString(1703544287) + item, (TrackerData.DecodeString2(306486722)), false).SafeReplace(item + TrackerData.DecryptString2(1140769402), (TrackerData.DecryptString2(1140769476)), false).SafeReplace(item, TrackerData.DecodeString6(2142989985), false);
            SaveSettings();
        }
        /// <summary>
        /// Unlike the path lists, these entries are neither checked on disk nor de-duplicated.
        /// Split keeps empty pieces, so "a||b" gives ["a", "", "b"].
        /// </summary>
        public static List<string> LoadLeftHiddenColumns()
        {
            var _List = new List<string>();
            if (!string.IsNullOrWhiteSpace(Settings.Default.lvTHiddenColumns))
            {
                var _getstr = Settings.Default.lvTHiddenColumns.Split('|');
                foreach (var item in _getstr)
                    _List.Add(item);
            }
            return _List;
        }
        public static void SaveLeftHiddenColumns(List<string> settinglist)
        {
            if (settinglist != null && settinglist.Count >= 1)
            {
                // Starts from a decoded value. While the accumulated text is blank, an entry is
                // appended alone; after that, each entry is preceded by another decoded string.
                var settingstr = TrackerData.DecodeString3(361327468);
                foreach (var str in settinglist)
                    settingstr = settingstr + (string.IsNullOrWhiteSpace(settingstr) ? str : TrackerData.DecryptString(747579889) + str);
                Settings.Default.lvTHiddenColumns = settingstr;
            }
            else
            {
                // A null or empty list stores a decoded value instead.
                Settings.Default.lvTHiddenColumns = TrackerData.DecodeString6(2142989985);
            }
            SaveSettings();
        }
        /// <summary>
        /// Mirrors LoadLeftHiddenColumns for the lvRHiddenColumns setting.
        /// </summary>
        public static List<string> LoadRightHiddenColumns()
        {
            var _List = new List<string>();
            if (!string.IsNullOrWhiteSpace(Settings.Default.lvRHiddenColumns))
            {
                var _getstr = Settings.Default.lvRHiddenColumns.Split('|');
                foreach (var item in _getstr)
                    _List.Add(item);
            }
            return _List;
        }
        /// <summary>
        /// Mirrors SaveLeftHiddenColumns, using its own decoded strings.
        /// </summary>
        public static void SaveRightHiddenColumns(List<string> settinglist)
        {
            if (settinglist != null && settinglist.Count >= 1)
            {
                var settingstr = TrackerData.DecryptString(747579745);
                foreach (var str in settinglist)
                    settingstr = settingstr + (string.IsNullOrWhiteSpace(settingstr) ? str : TrackerData.DecodeString2(306486557) + str);
                Settings.Default.lvRHiddenColumns = settingstr;
            }
            else
            {
                Settings.Default.lvRHiddenColumns = TrackerData.DecodeString3(361327468);
            }
            SaveSettings();
        }
        /// <summary>
        /// Returns null for a negative id, a null or empty SearchSites collection, or an id missing
        /// from SearchSitesById. Application.Current is cast to TelraRixApp again on each access.
        /// </summary>
        public static TelraRix.Definition.SearchSite FindSearchSite(long searchtype)
        {
            if (searchtype < 0)
                return null;
            if ((Application.Current as TelraRixApp).SearchSites == null)
                return null;
            if ((Application.Current as TelraRixApp).SearchSites.Count < 1)
                return null;
            if (!(Application.Current as TelraRixApp).SearchSitesById.ContainsKey(searchtype))
                return null;
            return (Application.Current as TelraRixApp).SearchSitesById[searchtype];
        }
        /// <summary>
        /// Works like FindSearchSite, but keyed by name. A blank name returns null.
        /// </summary>
        public static TelraRix.Definition.SearchSite FindSearchSiteByName(string searchtype)
        {
            if (string.IsNullOrWhiteSpace(searchtype))
                return null;
            if ((Application.Current as TelraRixApp).SearchSites == null)
                return null;
            if ((Application.Current as TelraRixApp).SearchSites.Count < 1)
                return null;
            if (!(Application.Current as TelraRixApp).SearchSitesByName.ContainsKey(searchtype))
                return null;
            return (Application.Current as TelraRixApp).SearchSitesByName[searchtype];
        }
        /// <summary>
        /// Looks up by id in FormatEndingsById, after the same negative, null and empty checks on
        /// FormatEndings.
        /// </summary>
        public static TelraRix.Definition.FormatEnding FindFormatEnding(long fileformat)
        {
            if (fileformat < 0)
                return null;
            if ((Application.Current as TelraRixApp).FormatEndings == null)
                return null;
            if ((Application.Current as TelraRixApp).FormatEndings.Count < 1)
                return null;
            if (!(Application.Current as TelraRixApp).FormatEndingsById.ContainsKey(fileformat))
                return null;
            return (Application.Current as TelraRixApp).FormatEndingsById[fileformat];
        }
        /// <summary>
        /// Looks up by name in FormatEndingsByName. A blank name returns null.
        /// </summary>
        public static TelraRix.Definition.FormatEnding FindFormatEndingByName(string fileformat)
        {
            if (string.IsNullOrWhiteSpace(fileformat))
                return null;
            if ((Application.Current as TelraRixApp).FormatEndings == null)
                return null;
            if ((Application.Current as TelraRixApp).FormatEndings.Count < 1)
                return null;
            if (!(Application.Current as TelraRixApp).FormatEndingsByName.ContainsKey(fileformat))
                return null;
            return (Application.Current as TelraRixApp).FormatEndingsByName[fileformat];
        }
	}
}
