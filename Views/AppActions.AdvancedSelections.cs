/*
 * Stores three user selections (quick once formats, advanced search sites and weekly formats) as
 * delimited id strings in application settings, and reads the sites and weekly formats back as id
 * lists. Each Rebuild method makes a default string from the app's current items. It takes the
 * items that pass IsDefaultDefinition and are not deprecated, or every item if none pass, then
 * saves the settings. Load methods rebuild an empty setting first, parse each token, drop
 * deprecated ids, and on an empty result rebuild and retry once. Save methods join the given ids,
 * and reset to the defaults when handed none.
 */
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
		/// When no ending passes the filters, the fallback loop adds every ending, so deprecated
		/// endings can end up in the quick setting.
		/// </summary>
		private static void RebuildQuickOnceFormats()
		{
			string text = string.Empty;
			TelraRixApp app = (TelraRixApp)Application.Current;
			if (app.GetOnceFormatEndings() != null && app.GetOnceFormatEndings().Count > 0)
			{
				foreach (FormatEnding current in app.GetOnceFormatEndings())
				{
					if (MainWindow4.IsDefaultDefinition(current, 600, 607) && !TelraRix.Services.IsDeprecatedDefinition(current, 1018, 1012))
					{
						// The first id goes in bare and each later one gets a separator from
						// TrackerData in front, so the string never starts with a separator.
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecryptString(747579890) + current.SeriesId.ToString();
					}
				}
				if (string.IsNullOrEmpty(text))
				{
					foreach (FormatEnding current in app.GetOnceFormatEndings())
					{
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecodeString2(306486558) + current.SeriesId.ToString();
					}
				}
			}
			// This runs even with no endings at all, which leaves OnceFormatsQuick empty.
			Settings.Default.OnceFormatsQuick = text;
			SaveSettings();
		}

		public static List<long> LoadSelectedSiteIds(bool reloaded = false)
		{
			// Rebuilding first means the split below always works on a default string rather than
			// an unset one.
			if (string.IsNullOrEmpty(Settings.Default.SelectedSitesAdvanced))
			{
				RebuildAdvancedSitesSetting();
			}
			List<long> list = new List<long>();
			string[] array = Settings.Default.SelectedSitesAdvanced.Split(new char[] { '|' });
			// Splitting an empty string yields one empty token, so this check skips parsing when
			// there is nothing to read.
			if (array != null && array.Length > 0 && !string.IsNullOrEmpty(array[0]))
			{
				foreach (string text in array)
				{
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}
					long id;
					// Numeric tokens are taken directly as ids. Any other token is compared with
					// each site's definition name and can add several ids or none; for example
					// "12|abc" yields 12 plus the SeriesId of every site whose name is "abc".
					if (long.TryParse(text, out id))
					{
						list.Add(id);
						continue;
					}
					List<SearchSite> list2 = ((TelraRixApp)Application.Current).SearchSites;
					if (list2 == null || list2.Count <= 0)
					{
						continue;
					}
					foreach (SearchSite site in list2)
					{
						if (HowOftenToVisibilityConverter.GetDefinitionName(site, 938, 996) == text)
						{
							list.Add(site.SeriesId);
						}
					}
				}
			}
			if (list != null && list.Count > 0)
			{
				// Removal happens in place, and i-- stops the next element from being skipped: for
				// [5,7,9] with 5 deprecated, 5 is removed, i drops to -1, and the next pass checks
				// 7 at index 0.
				for (int i = 0; i < list.Count; i++)
				{
					if (TelraRix.Services.IsDeprecatedDefinition(FindSearchSite(list[i]), 605, 595))
					{
						list.RemoveAt(i);
						i--;
					}
				}
			}
			if (list.Count >= 1)
			{
				return list;
			}
			// Nothing usable was left, so rewrite the setting from the defaults and parse that
			// instead, at most once. If the app has no sites at all, the setting stays empty and
			// the caller gets null, not an empty list.
			RebuildAdvancedSitesSetting();
			if (!string.IsNullOrEmpty(Settings.Default.SelectedSitesAdvanced) && !reloaded)
			{
				return LoadSelectedSiteIds(true);
			}
			return null;
		}

		public static bool SaveSelectedSiteIds(List<long> ids)
		{
			// A null or empty list is not saved as an empty selection; the setting is reset to the
			// defaults and false tells the caller its input was not stored.
			if (ids == null || ids.Count < 1)
			{
				RebuildAdvancedSitesSetting();
				return false;
			}
			string text = string.Empty;
			foreach (long current in ids)
			{
				// Ids are written in the order given, duplicates included.
				text += string.IsNullOrEmpty(text) ? current.ToString() : TrackerData.DecryptString4(481312157) + current.ToString();
			}
			Settings.Default.SelectedSitesAdvanced = text;
			SaveSettings();
			return true;
		}

		/// <summary>
		/// Uses the same default-then-fallback rule as RebuildQuickOnceFormats, over the app's
		/// SearchSites and into SelectedSitesAdvanced.
		/// </summary>
		private static void RebuildAdvancedSitesSetting()
		{
			string text = string.Empty;
			TelraRixApp app = (TelraRixApp)Application.Current;
			if (app.SearchSites != null && app.SearchSites.Count > 0)
			{
				foreach (SearchSite current in app.SearchSites)
				{
					if (MainWindow4.IsDefaultDefinition(current, 355, 356) && !TelraRix.Services.IsDeprecatedDefinition(current, 440, 438))
					{
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecryptString3(1354512567) + current.SeriesId.ToString();
					}
				}
				if (string.IsNullOrEmpty(text))
				{
					foreach (SearchSite current in app.SearchSites)
					{
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecryptString4(481312157) + current.SeriesId.ToString();
					}
				}
			}
			Settings.Default.SelectedSitesAdvanced = text;
			SaveSettings();
		}

		public static List<long> LoadWeeklyFormatIds(bool reloaded = false)
		{
			if (string.IsNullOrEmpty(Settings.Default.WeeklyFormats))
			{
				RebuildWeeklyFormats();
			}
			List<long> result = new List<long>();
			// Weekly tokens are split on ',' rather than '|'.
			string[] array = Settings.Default.WeeklyFormats.Split(new char[] { ',' });
			if (array != null && array.Length > 0 && !string.IsNullOrEmpty(array[0]))
			{
				foreach (string text in array)
				{
					if (string.IsNullOrEmpty(text))
					{
						continue;
					}
					long id;
					// Non-numeric tokens are compared with RoverWindow.GetFormat of each weekly
					// ending, so one token may match several endings.
					if (long.TryParse(text, out id))
					{
						result.Add(id);
						continue;
					}
					List<FormatEnding> list = ((TelraRixApp)Application.Current).GetWeeklyFormatEndings();
					if (list == null || list.Count <= 0)
					{
						continue;
					}
					foreach (FormatEnding ending in list)
					{
						if (RoverWindow.GetFormat(ending, 196, 239) == text)
						{
							result.Add(ending.SeriesId);
						}
					}
				}
			}
			if (result != null && result.Count > 0)
			{
				// Removes in place in the same way as the site list, looking each id up through
				// FindFormatEnding.
				for (int i = 0; i < result.Count; i++)
				{
					if (TelraRix.Services.IsDeprecatedDefinition(FindFormatEnding(result[i]), 308, 314))
					{
						result.RemoveAt(i);
						i--;
					}
				}
			}
			if (result.Count >= 1)
			{
				return result;
			}
			// Empty after filtering: save the defaults and reload them, at most once. Returns null
			// when there are no weekly format endings at all, or when all of them are retired.
			RebuildWeeklyFormats();
			if (!string.IsNullOrEmpty(Settings.Default.WeeklyFormats) && !reloaded)
			{
				return LoadWeeklyFormatIds(true);
			}
			return null;
		}

		/// <summary>
		/// Mirrors SaveSelectedSiteIds: an empty or null list resets WeeklyFormats to the defaults
		/// and returns false.
		/// </summary>
		public static bool SaveWeeklyFormatIds(List<long> ids)
		{
			if (ids == null || ids.Count < 1)
			{
				RebuildWeeklyFormats();
				return false;
			}
			string text = string.Empty;
			foreach (long current in ids)
			{
				text += string.IsNullOrEmpty(text) ? current.ToString() : TrackerData.DecodeString3(361327597) + current.ToString();
			}
			Settings.Default.WeeklyFormats = text;
			SaveSettings();
			return true;
		}

		/// <summary>
		/// When no weekly ending passes the filters, all of them are written, deprecated ones
		/// included. LoadWeeklyFormatIds then filters those out again, and that is how it can still
		/// return null.
		/// </summary>
		private static void RebuildWeeklyFormats()
		{
			string text = string.Empty;
			TelraRixApp app = (TelraRixApp)Application.Current;
			if (app.GetWeeklyFormatEndings() != null && app.GetWeeklyFormatEndings().Count > 0)
			{
				foreach (FormatEnding current in app.GetWeeklyFormatEndings())
				{
					if (MainWindow4.IsDefaultDefinition(current, 392, 399) && !TelraRix.Services.IsDeprecatedDefinition(current, 564, 570))
					{
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecodeString6(2142989840) + current.SeriesId.ToString();
					}
				}
				if (string.IsNullOrEmpty(text))
				{
					foreach (FormatEnding current in app.GetWeeklyFormatEndings())
					{
						text += string.IsNullOrEmpty(text) ? current.SeriesId.ToString() : TrackerData.DecodeString3(361327597) + current.SeriesId.ToString();
					}
				}
			}
			Settings.Default.WeeklyFormats = text;
			SaveSettings();
		}
	}
}
