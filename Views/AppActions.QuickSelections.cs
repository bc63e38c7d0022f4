/*
 * Keeps two quick-selection settings, the selected search sites and the once-format endings, as
 * strings of ids, and rebuilds the app's lookup dictionaries from its loaded lists. Each parse
 * method reads its setting, rebuilds it from defaults when it is empty, and turns entries into
 * ids. It then drops deprecated ids and, if none are left, resets the setting and parses once
 * more. The save methods join ids into the setting, or fall back to the rebuild when given
 * nothing. All state is shared through Settings.Default and the TelraRixApp instance, and every
 * change to a setting is saved at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Rebuilds the name and id lookups from the loaded lists. Each lookup is cleared first so
        /// a second sync does not hit existing keys. Add throws on a repeated key, so Name,
        /// Format and SeriesId must each be unique within their list.
        /// </summary>
        public static void SyncSitesToApplication()
        {
            (Application.Current as TelraRixApp).SearchSitesByName.Clear();
            (Application.Current as TelraRixApp).SearchSitesById.Clear();

            // One loop fills both site lookups, so each site can be found under its Name and under
            // its SeriesId.
            var searchSites = (Application.Current as TelraRixApp).SearchSites;
            foreach (var searchSite in searchSites)
            {
                (Application.Current as TelraRixApp).SearchSitesByName.Add(searchSite.Name, searchSite);
                (Application.Current as TelraRixApp).SearchSitesById.Add(searchSite.SeriesId, searchSite);
            }


            (Application.Current as TelraRixApp).FormatEndingsByName.Clear();
            (Application.Current as TelraRixApp).FormatEndingsById.Clear();

            // Format endings are keyed by their Format text, where search sites use Name.
            var formatEndings = (Application.Current as TelraRixApp).FormatEndings;
            foreach (var formatEnding in formatEndings)
            {
                (Application.Current as TelraRixApp).FormatEndingsByName.Add(formatEnding.Format, formatEnding);
                (Application.Current as TelraRixApp).FormatEndingsById.Add(formatEnding.SeriesId, formatEnding);
            }


            (Application.Current as TelraRixApp).PluginSitesById.Clear();
            // Plugin and proxy sites get only an id lookup; nothing here looks them up by name.
            var pluginSites = (Application.Current as TelraRixApp).PluginSites;
            foreach (var pluginSite in pluginSites)
            {
                (Application.Current as TelraRixApp).PluginSitesById.Add(pluginSite.SeriesId, pluginSite);
            }

            (Application.Current as TelraRixApp).ProxySitesById.Clear();
            var proxySites = (Application.Current as TelraRixApp).ProxySites;
            foreach (var proxySite in proxySites)
            {
                (Application.Current as TelraRixApp).ProxySitesById.Add(proxySite.SeriesId, proxySite);
            }
        }

        /// <summary>
        /// Builds the selected site ids from the SelectedSites setting. The reloaded flag marks the
        /// retry after a reset, so the method calls itself at most once. For example, if site Foo
        /// has SeriesId 7, the setting "12|Foo|" gives [12, 7], and the trailing empty entry is
        /// skipped.
        /// </summary>
        public static List<long> ParseSelectedSiteIds(bool reloaded = false)
        {
            List<long> SeriesIds = null;
            // A missing setting is filled from the defaults first, so the Split below always has a
            // string to work on.
            if (string.IsNullOrEmpty(Settings.Default.SelectedSites))
            {
                RebuildSelectedSitesSetting();
            }

            SeriesIds = new List<long>();
            // 站点检查
            var strArr = Settings.Default.SelectedSites.Split('|');
            // The whole setting is ignored when its first entry is empty. For example, "|5" splits
            // into ["", "5"], so no ids are read and the reset path below runs.
            if (strArr != null && strArr.Length > 0 && !string.IsNullOrEmpty(strArr[0]))
            {
                foreach (var str in strArr)
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    // An entry is either a numeric id or a site name. A name adds every site whose
                    // Name matches it exactly, using a case-sensitive ordinal comparison.
                    if (long.TryParse(str, out var seriesId))
                    {
                        SeriesIds.Add(seriesId);
                        continue;
                    }

                    // Names are matched against SearchSites. A null or empty list skips the entry
                    // instead of failing.
                    var list = (Application.Current as TelraRixApp).SearchSites;
                    if (list == null)
                    {
                        continue;
                    }

                    if (list.Count <= 0)
                    {
                        continue;
                    }

                    foreach (var searchSite in list)
                    {
                        if (!string.Equals(searchSite.Name, str))
                        {
                            continue;
                        }

                        SeriesIds.Add(searchSite.SeriesId);
                    }
                }
            }

            if (SeriesIds != null && SeriesIds.Count > 0)
            {
                // After RemoveAt, i-- keeps the index on the element that moved into the freed
                // slot. For [3, 4] with both deprecated, index 0 is removed, i goes to -1 and then
                // back to 0, and 4 is checked.
                for (var i = 0; i < SeriesIds.Count; i++)
                {
                    if (FindSearchSite(SeriesIds[i]).IsDeprecated)
                    {
                        SeriesIds.RemoveAt(i);
                        i--;
                    }
                }
            }

            // When nothing valid is left, the setting is rebuilt from the defaults and parsed
            // again, at most once. When the rebuilt setting is empty or holds only retired sites,
            // the method returns null, so callers must handle null as well as a list.
            if (SeriesIds.Count < 1)
            {
                // *未设置过站点，尝试重置
                RebuildSelectedSitesSetting();
                // On the retry, reloaded is true, so a setting that parses to nothing again ends
                // in null instead of endless recursion.
                if (!string.IsNullOrEmpty(Settings.Default.SelectedSites) && !reloaded)
                {
                    // 递归重新检查
                    return ParseSelectedSiteIds(true);
                }

                return null;
            }

            return SeriesIds;
        }

        /// <summary>
        /// An empty or null list resets the setting to the defaults and returns false. Otherwise
        /// the ids are joined with a separator taken from TrackerData, with no separator before the
        /// first, so [5, 9] becomes "5", then the separator, then "9". Duplicate ids are kept as
        /// given.
        /// </summary>
        public static bool SaveSelectedSites(List<long> siteIds)
        {
            if (siteIds == null || siteIds.Count < 1)
            {
                RebuildSelectedSitesSetting();
                return false;
            }

            var result = string.Empty;
            foreach (var number in siteIds)
            {
                result += string.IsNullOrEmpty(result) ? number.ToString() : $"{TrackerData.DecodeString4(1906302415)}{number}";
            }

            Settings.Default.SelectedSites = result;
            SaveSettings();
            return true;
        }


        /// <summary>
        /// Writes the default selection. Sites that are both default and not deprecated come first.
        /// If there are none, every site is taken, including non-default and deprecated ones.
        /// </summary>
        private static void RebuildSelectedSitesSetting()
        {
            var result = string.Empty;

            var list = (Application.Current as TelraRixApp).SearchSites;
            // With a null or empty SearchSites list, the setting is saved as an empty string, and
            // ParseSelectedSiteIds then returns null.
            var flag = list != null && list.Count > 0;
            if (flag)
            {
                foreach (var searchSite in list)
                {
                    if (!searchSite.IsDefault)
                    {
                        continue;
                    }

                    if (searchSite.IsDeprecated)
                    {
                        continue;
                    }

                    result += string.IsNullOrEmpty(result)
                        ? searchSite.SeriesId.ToString()
                        : $"{TrackerData.DecodeString5(30271970)}{searchSite.SeriesId}";
                }

                // This fallback does not skip deprecated sites, so the parse that follows can
                // still drop them all and return null.
                if (string.IsNullOrEmpty(result))
                {
                    foreach (var searchSite in list)
                    {
                        result += string.IsNullOrEmpty(result)
                            ? searchSite.SeriesId.ToString()
                            : $"{TrackerData.DecodeString4(1906302415)}{searchSite.SeriesId}";
                    }
                }
            }

            Settings.Default.SelectedSites = result;
            SaveSettings();
        }

        /// <summary>
        /// Works like ParseSelectedSiteIds, but splits OnceFormatsQuick on commas and matches names
        /// against the Format of GetOnceFormatEndings entries. It also returns null after one
        /// failed retry.
        /// </summary>
        public static List<long> ParseOnceFormatIds(bool reloaded = false)
        {
            List<long> SeriesIds = null;
            if (string.IsNullOrEmpty(Settings.Default.OnceFormatsQuick))
            {
                RebuildQuickOnceFormats();
            }

            SeriesIds = new List<long>();
            // 格式检查
            var strArr = Settings.Default.OnceFormatsQuick.Split(',');
            if (strArr != null && strArr.Length > 0 && !string.IsNullOrEmpty(strArr[0]))
            {
                var array = strArr;
                for (var i = 0; i < array.Length; i++)
                {
                    var str = array[i];
                    if (string.IsNullOrEmpty(str))
                    {
                        continue;
                    }

                    if (long.TryParse(str, out var seriesId))
                    {
                        SeriesIds.Add(seriesId);
                        continue;
                    }

                    var list = (Application.Current as TelraRixApp).GetOnceFormatEndings();
                    if (list == null)
                    {
                        continue;
                    }

                    if (list.Count <= 0)
                    {
                        continue;
                    }

                    foreach (var formatEnding in list)
                    {
                        if (!string.Equals(formatEnding.Format, str))
                        {
                            continue;
                        }

                        SeriesIds.Add(formatEnding.SeriesId);
                    }
                }
            }

            if (SeriesIds != null && SeriesIds.Count > 0)
            {
                for (var i = 0; i < SeriesIds.Count; i++)
                {
                    // Same backward step as in the site parse, so consecutive deprecated formats
                    // are all removed.
                    if (FindFormatEnding(SeriesIds[i]).IsDeprecated)
                    {
                        SeriesIds.RemoveAt(i);
                        i--;
                    }
                }
            }

            // An empty result triggers a reset through RebuildQuickOnceFormats and one fresh
            // parse. If the reset leaves the setting empty or holds only retired formats, the
            // method returns null.
            if (SeriesIds.Count < 1)
            {
                // 与 ParseSelectedSiteIds 相同刷新逻辑
                RebuildQuickOnceFormats();
                if (!string.IsNullOrEmpty(Settings.Default.OnceFormatsQuick) && !reloaded)
                {
                    return ParseOnceFormatIds(true);
                }

                return null;
            }

            return SeriesIds;
        }

        /// <summary>
        /// Mirrors SaveSelectedSites for format ids. It returns false and restores the defaults on
        /// empty input, and otherwise saves the joined ids and returns true.
        /// </summary>
        public static bool SaveOnceFormats2(List<long> formatIds)
        {
            if (formatIds == null || formatIds.Count < 1)
            {
                RebuildQuickOnceFormats();
                return false;
            }

            var result = string.Empty;
            foreach (var number in formatIds)
            {
                result += string.IsNullOrEmpty(result) ? number.ToString() : $"{TrackerData.DecodeString2(306486558)}{number}";
            }

            Settings.Default.OnceFormatsQuick = result;
            SaveSettings();
            return true;
        }
    }
}
