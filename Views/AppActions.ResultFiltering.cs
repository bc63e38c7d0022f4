/*
 * Turns one search site's result page HTML into TorrentData records, dropping rows that fail a
 * chain of filters and counting each dropped row in engineInfo.filteredCount. FilterTorrents
 * matches the site's results pattern against the page and builds one record per match. It then
 * runs filters in a fixed order: keywords, search terms, resolution, subscription format and
 * episode, peers and category. Fields are filled from named groups between these steps, so a row
 * rejected early never has its later fields parsed. After the loop it updates paging figures on
 * engineInfo from the site's paging pattern, and it passes the kept list to torrentDataCallback.
 * It depends on FilterWorker state (roverSearch, searchSite, formatEnding, engineInfo, query,
 * torrentDataCallback) being set before it is called.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TelraRix;
using TelraRix.Extension;
using TelraRix.Properties;

namespace Views
{
	public static partial class AppActions
	{
		private sealed partial class FilterWorker
		{
			/// <summary>
			/// The error argument is only read when a row's date cannot be parsed, where it goes
			/// into the debug event. A null html leads to a callback with no list and leaves
			/// SuccessfulCount unchanged; a parsed page always increments SuccessfulCount.
			/// </summary>
			public void FilterTorrents(string html, Exception error)
			{
				// With no WPF Application instance the method returns before the callback, so the
				// caller gets no notification at all for this page.
				if (System.Windows.Application.Current == null)
				{
					return;
				}
				if (html == null)
				{
					// A null html is passed on as a null result list. Only the failed-fetch path
					// and the no-kept-rows path send null, and only the latter also counts as
					// successful.
					if (torrentDataCallback != null)
					{
						torrentDataCallback.Invoke(null, engineInfo, null);
					}
					return;
				}
				// The search terms are read once per page and reused for every row's term check.
				List<string> searchTerms = roverSearch.GetSearchTerms(null);
				// IgnorePatternWhitespace makes unescaped whitespace in the site pattern
				// insignificant and lets # start a comment. Multiline lets ^ and $ match at each
				// line of the HTML.
				Regex resultRegex = new Regex(PortableSettingsProvider.GetResultsPattern(searchSite, 89, 37), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
				MatchCollection results = resultRegex.Matches(html);
				List<TorrentData> torrents = new List<TorrentData>();
				// Each match is one candidate row; every "continue" below drops the row after
				// adding one to filteredCount, so a row is counted at most once.
				for (int i = 0; i < results.Count; i++)
				{
					Match match = results[i];
					TorrentData torrent = new TorrentData();
					torrent.Parent = roverSearch;
					torrent.SiteSeriesId = PurchaseWindow.GetSeriesId(searchSite, 417, 470);
					torrent.FormatSeriesId = PurchaseWindow.GetSeriesId(formatEnding, 1002, 925);
					// Title is set only when the pattern defines the group and it captured
					// non-empty text; otherwise the record keeps whatever Title TorrentData starts
					// with, and the later title checks run on that value.
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString(747579885)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString5(30271762))].Value))
					{
						torrent.Title = NullableBoolToIntConverter.ReplaceSafely(TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString(747579885))].Value, 79, 117), TrackerData.DecryptString4(481312065), TrackerData.DecryptString(747579685), true, 123, 63);
					}

					bool filteredByKeyword = false;
					// Keyword filtering runs only when the keyword setting is non-empty and title
					// filtering is switched on.
					if (!string.IsNullOrEmpty(Settings.Default.FilterKeywords) && Settings.Default.FilterTitles)
					{
						// Keywords are comma-separated; for "a, ,b" the middle entry " " is
						// skipped by the Trim test, and any one of "a" or "b" hitting is enough to
						// drop the row.
						string[] keywords = Settings.Default.FilterKeywords.Split(new char[] { ',' });
						for (int k = 0; k < keywords.Length; k++)
						{
							string keyword = keywords[k];
							if (!string.IsNullOrEmpty(keyword.Trim())
								&& FilterItem.IsTextDifferent(SubscriptionDialog.GetParentDirectory(torrent.Title, 435, 420), SubscriptionDialog.GetParentDirectory(keyword, 226, 245), 314, 287))
							{
								filteredByKeyword = true;
							}
						}
					}
					if (filteredByKeyword)
					{
						engineInfo.filteredCount += 1;
						continue;
					}

					// A row is dropped here only when there is at least one search term, no term
					// hit the title, and every missed term matched termRegex. For terms ["x","y"]
					// with no hits, the row survives if either term fails termRegex. An empty term
					// list never drops a row.
					int matchedTerms = 0;
					bool hasUnmatchableTerm = false;
					Regex termRegex = new Regex(TrackerData.DecryptString2(1140769429), RegexOptions.CultureInvariant);
					foreach (string term in searchTerms)
					{
						if (FilterItem.IsTextDifferent(torrent.Title, term, 1010, 983))
						{
							matchedTerms++;
						}
						else if (!termRegex.IsMatch(term))
						{
							hasUnmatchableTerm = true;
						}
					}
					if (matchedTerms < 1 && searchTerms.Count >= 1 && !hasUnmatchableTerm)
					{
						engineInfo.filteredCount += 1;
						continue;
					}

					string category = roverSearch.Parent.Category;
					string resolution = roverSearch.Parent.Resolution;
					// The resolution filter applies only when the search's category is one of
					// these four values and a non-empty resolution also passes the IsTextDifferent
					// check against a fixed value.
					bool hasResolution = category == TrackerData.DecodeString(1703544072)
						|| category == TrackerData.DecodeString4(1906302305)
						|| category == TrackerData.DecodeString5(30271757)
						|| category == TrackerData.DecryptString4(481312190);
					if (hasResolution && !string.IsNullOrEmpty(resolution) && FilterItem.IsTextDifferent(resolution, TrackerData.DecodeString2(306486571), 139, 175))
					{
						string title = torrent.Title;
						bool rejected = false;
						// This first resolution value rejects the row when any listed text hits
						// the title. Each later branch works the other way and rejects only when
						// none of its texts hit. A resolution matching no branch leaves rejected
						// false, and the row is kept.
						if (resolution == TrackerData.DecryptString3(1354512535))
						{
							rejected = FilterItem.IsTextDifferent(title, TrackerData.DecryptString4(481312191), 257, 292)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271756), 800, 773)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302259), 315, 286)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString(1703544118), 335, 362)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString3(1354512534), 199, 226)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString4(481312188), 350, 379)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271759), 638, 603)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302258), 191, 154)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString(1703544119), 728, 765)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString(747579886), 284, 313)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302257), 999, 962)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString3(361327582), 1020, 985)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271758), 292, 257)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString6(2142990069), 58, 31)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString4(481312189), 158, 187);
						}
						else if (resolution == TrackerData.DecryptString(747579887))
						{
							rejected = !(FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302256), 573, 536)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString(1703544116), 73, 108)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString3(1354512533), 5, 32));
						}
						else if (resolution == TrackerData.DecodeString3(361327569))
						{
							rejected = !(FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271753), 417, 388)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302255), 183, 146)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString(1703544117), 784, 821));
						}
						else if (resolution == TrackerData.DecodeString6(2142990068) || resolution == TrackerData.DecryptString2(1140769426))
						{
							rejected = !(FilterItem.IsTextDifferent(title, TrackerData.DecryptString3(1354512532), 999, 962)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString4(481312186), 775, 802)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271752), 491, 462)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302254), 419, 390));
						}
						else if (resolution == TrackerData.DecryptString2(1140769427) || resolution == TrackerData.DecodeString2(306486572))
						{
							rejected = !(FilterItem.IsTextDifferent(title, TrackerData.DecodeString(1703544122), 864, 837)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString3(1354512539), 39, 2)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecryptString4(481312187), 647, 674)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271755), 941, 904));
						}
						else if (resolution == TrackerData.DecodeString2(306486573) || resolution == TrackerData.DecryptString(747579880))
						{
							rejected = !(FilterItem.IsTextDifferent(title, TrackerData.DecodeString4(1906302253), 768, 805)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString3(361327568), 947, 918)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString5(30271754), 831, 794)
								|| FilterItem.IsTextDifferent(title, TrackerData.DecodeString6(2142990071), 879, 842));
						}
						if (rejected)
						{
							engineInfo.filteredCount += 1;
							continue;
						}
					}

					// These format, search and episode checks run only for searches with a
					// HowOften setting other than None.
					if (roverSearch.Parent.HowOften != HowOftenTypes.None)
					{
						string format = roverSearch.GetFormat(RoverWindow.GetFormat(formatEnding, 137, 162));
						// An empty format from GetFormat disables this check; otherwise the title
						// must satisfy ContainsOrMatch against the format, or the row is dropped.
						if (!string.IsNullOrEmpty(format)
							&& !MainWindow3.ContainsOrMatch(SubscriptionDialog.GetParentDirectory(torrent.Title, 150, 129), SubscriptionDialog.GetParentDirectory(format, 250, 237), 318, 315))
						{
							engineInfo.filteredCount += 1;
							continue;
						}
						string search = roverSearch.GetSearch(RoverWindow.GetFormat(formatEnding, 717, 742));
						// The row is dropped only when both the search text and the title match
						// their respective patterns; either one alone keeps it.
						if (Regex.IsMatch(search, TrackerData.DecodeString2(306486574), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant)
							&& Regex.IsMatch(torrent.Title, TrackerData.DecodeString6(2142990070), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant))
						{
							engineInfo.filteredCount += 1;
							continue;
						}
						Regex episodeRegex = new Regex(TrackerData.DecodeString5(30271749), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
						MatchCollection titleEpisodes = episodeRegex.Matches(torrent.Title);
						Match searchEpisode = episodeRegex.Match(roverSearch.GetSearch(RoverWindow.GetFormat(formatEnding, 666, 689)));
						// The episode check needs at least one episode match in the title and a
						// successful, non-empty one in the search text; otherwise it is skipped
						// and the row goes on.
						if (titleEpisodes != null && titleEpisodes.Count > 0 && searchEpisode.Success && !string.IsNullOrEmpty(searchEpisode.Value))
						{
							bool exactMatch = false;
							bool partialMatch = false;
							// All episode matches in the title are checked. Example: if the first
							// sets partialMatch and the second has both group pairs equal,
							// exactMatch is true and the row is kept.
							foreach (Match titleEpisode in titleEpisodes)
							{
								if (FilterItem.IsTextDifferent(titleEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecryptString3(1354512538))].Value, searchEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecodeString2(306486575))].Value, 141, 169))
								{
									partialMatch = true;
								}
								if (FilterItem.IsTextDifferent(titleEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecodeString(1703544123))].Value, searchEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecryptString(747579881))].Value, 633, 605))
								{
									partialMatch = true;
								}
								if (titleEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecodeString4(1906302252))].Value == searchEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecodeString3(361327571))].Value
									&& titleEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769424))].Value == searchEpisode.Groups[episodeRegex.GroupNumberFromName(TrackerData.DecryptString3(1354512450))].Value)
								{
									exactMatch = true;
								}
							}
							// The row is dropped only when some group pair hit but no title
							// episode matched the search on both compared groups exactly.
							if (partialMatch && !exactMatch)
							{
								engineInfo.filteredCount += 1;
								continue;
							}
						}
					}

					// int.MinValue marks "column not present". Because the peer filters below
					// compare with 0, a site without a seeders group never triggers them.
					torrent.Seeders = int.MinValue;
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769425)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769425))].Value))
					{
						long seeders = MainWindow5.ParseInt64(TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327375))].Value, 24, 34), long.MinValue, 184, 138);
						// A captured value that ParseInt64 cannot read comes back as the
						// long.MinValue fallback; it is stored as 0 and logged as debug event
						// 9093, so it can then trigger the seedless and peerless filters.
						if (seeders == long.MinValue)
						{
							torrent.Seeders = 0L;
							DispatchEvent(new Event(9093, TrackerData.DecodeString5(30271748), EventLevels.Debug, TrackerData.DecryptString3(1354512433), TrackerData.DecodeString3(361327570), null, null, torrent.Site, torrent.Format, query, null), true, false, true);
						}
						else
						{
							torrent.Seeders = seeders;
						}
					}

					// Leechers uses the same sentinel scheme as Seeders, but an unreadable value
					// becomes 0 without a debug event.
					torrent.Leechers = int.MinValue;
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769438)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769438))].Value))
					{
						long leechers = MainWindow5.ParseInt64(TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString4(481312184))].Value, 535, 557), long.MinValue, 732, 750);
						if (leechers == long.MinValue)
						{
							torrent.Leechers = 0L;
						}
						else
						{
							torrent.Leechers = leechers;
						}
					}

					// The peerless check runs first, so a row with 0 seeders and 0 leechers is
					// counted once even when both hide settings are on.
					if (Settings.Default.HidePeerlessTorrents && torrent.Seeders == 0L && torrent.Leechers == 0L)
					{
						engineInfo.filteredCount += 1;
						continue;
					}
					if (Settings.Default.HideSeedlessTorrents && torrent.Seeders == 0L)
					{
						engineInfo.filteredCount += 1;
						continue;
					}

					// GUID, DownloadGUID, Hash and Uploader are only assigned when their group
					// exists and captured text; missing ones keep the record's initial values.
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString4(481312185)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486560))].Value))
					{
						torrent.GUID = TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString4(481312185))].Value, 551, 541);
					}
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990065)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString3(1354512537))].Value))
					{
						torrent.DownloadGUID = TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990065))].Value, 575, 517);
					}
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString5(30271751)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769439))].Value))
					{
						torrent.Hash = TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString5(30271751))].Value, 778, 816);
					}
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327573)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString4(481312182))].Value))
					{
						torrent.Uploader = TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327573))].Value, 546, 536);
					}

					// An age group is preferred and parsed with ParseAgeToDate. Only without it is
					// the date group used, and only that path has the fallback parse and the
					// future-date adjustment below.
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString4(1906302251)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990020))].Value))
					{
						torrent.DateUploaded = SearchSiteExtensions.ParseAgeToDate(searchSite, TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString4(481312183))].Value, 489, 467));
					}
					else if (resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990064)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990064))].Value))
					{
						torrent.DateUploaded = SearchSiteExtensions.ParseDate(searchSite, TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327572))].Value, 690, 648));
						// default(DateTime) is the "could not parse" result, so a second attempt
						// with ParseAgeToDate follows before giving up.
						if (torrent.DateUploaded == default(DateTime))
						{
							torrent.DateUploaded = SearchSiteExtensions.ParseAgeToDate(searchSite, TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486561))].Value, 895, 837));
							if (torrent.DateUploaded == default(DateTime))
							{
								// The debug details hold the site's definition name, site info and
								// search pattern, plus the group text both raw and cleaned, so the
								// pattern can be checked against what the page actually contained.
								string details = string.Concat(new string[]
								{
									TrackerData.DecryptString3(1354512536),
									HowOftenToVisibilityConverter.GetDefinitionName(searchSite, 233, 167),
									TrackerData.DecodeString5(30271750),
									TorrentData.GetSiteInfo(searchSite, 57, 18),
									TrackerData.DecodeString(1703544120),
									MainWindow4.GetSearchPattern(searchSite, 285, 356),
									TrackerData.DecryptString4(481312180),
									match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327572))].Value,
									TrackerData.DecodeString2(306486562),
									TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990064))].Value, 44, 22),
									TrackerData.DecodeString6(2142990067)
								});
								DispatchEvent(new Event(9057, TrackerData.DecodeString4(1906302250), EventLevels.Debug, TrackerData.DecryptString4(481312048), null, null, error, searchSite, formatEnding, query, details), true, false, true);
							}
						}
						DateTime now = SubscriptionWindow.GetCurrentTime(214, 130);
						// The date is compared with now plus ten minutes; when CompareDates holds,
						// OffsetDate shifts it with -1.
						if (LongToSizeConverter.CompareDates(torrent.DateUploaded, SearchFilterWindow.AddMinutesToDate(ref now, 10d, 552, 557), 388, 398))
						{
							DateTime uploaded = torrent.DateUploaded;
							torrent.DateUploaded = RoverSearch.OffsetDate(ref uploaded, -1, 189, 249);
						}
						DateTime later = SubscriptionWindow.GetCurrentTime(880, 804);
						// If the shifted date still satisfies the same comparison against a fresh
						// now plus ten minutes, it is cleared to default(DateTime) rather than
						// kept.
						if (LongToSizeConverter.CompareDates(torrent.DateUploaded, SearchFilterWindow.AddMinutesToDate(ref later, 10d, 414, 411), 641, 651))
						{
							torrent.DateUploaded = default(DateTime);
						}
					}
					else
					{
						// Without either date group the upload date is default(DateTime), the same
						// value used for an unparseable date.
						torrent.DateUploaded = default(DateTime);
					}

					// subCategoryText stays null when its group is missing. It is only used when
					// the category group below is present; without that group torrent.Category is
					// never assigned here.
					string subCategoryText = null;
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString(1703544121)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327575))].Value))
					{
						subCategoryText = TrayNotification.CleanString(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString4(1906302226))].Value, 780, 822).Replace(TrackerData.DecryptString2(1140769436), TrackerData.DecodeString4(1906302301));
					}
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486563)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486563))].Value))
					{
						string categoryText = StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990023))].Value).Replace(TrackerData.DecodeString(1703544126), TrackerData.DecodeString6(2142990026));
						// When the marker text is present, everything from the first '<' on is
						// cut; for example "Movies<br>" becomes "Movies". Without a '<' the text
						// is left whole.
						if (StringExtension.SafeContains(categoryText, TrackerData.DecryptString(747579882), true))
						{
							int cut = categoryText.IndexOf('<');
							if (cut >= 0)
							{
								categoryText = categoryText.Substring(0, cut);
							}
						}
						// Both texts empty gives a fixed category and no subcategory.
						if (string.IsNullOrEmpty(categoryText) && string.IsNullOrEmpty(subCategoryText))
						{
							torrent.Category = TrackerData.DecodeString5(30271997);
							torrent.SubCategory = null;
						}
						else if (string.IsNullOrEmpty(categoryText))
						{
							// Only the subcategory text is present, so it supplies the category.
							// The raw text is kept as SubCategory unless the label equals a fixed
							// value or the raw text does, or the two are equal ignoring case.
							string cleaned = ToCategoryLabel(subCategoryText, torrent, true);
							torrent.Category = cleaned;
							if (cleaned != TrackerData.DecodeString2(306486566)
								&& subCategoryText != TrackerData.DecodeString6(2142990076)
								&& StringExtension.SafeToLower(subCategoryText) != StringExtension.SafeToLower(cleaned))
							{
								torrent.SubCategory = subCategoryText;
							}
							else
							{
								torrent.SubCategory = null;
							}
						}
						else if (string.IsNullOrEmpty(subCategoryText))
						{
							// Mirror of the case above with only the main category text present.
							// The same rule decides whether the raw text is kept as SubCategory.
							string cleaned = ToCategoryLabel(categoryText, torrent, true);
							torrent.Category = cleaned;
							if (cleaned != TrackerData.DecodeString3(361327560)
								&& categoryText != TrackerData.DecodeString2(306486566)
								&& StringExtension.SafeToLower(categoryText) != StringExtension.SafeToLower(cleaned))
							{
								torrent.SubCategory = categoryText;
							}
							else
							{
								torrent.SubCategory = null;
							}
						}
						else
						{
							// Both texts are mapped, the second with false as the last argument.
							// The pair may then be swapped so a fixed label ends up as the main
							// category.
							string mainCategory = ToCategoryLabel(categoryText, torrent, true);
							string otherCategory = ToCategoryLabel(subCategoryText, torrent, false);
							if (mainCategory != TrackerData.DecodeString3(361327563) && otherCategory == TrackerData.DecodeString2(306486567))
							{
								string swap = mainCategory;
								mainCategory = otherCategory;
								otherCategory = swap;
							}
							// The main label wins unless it is the fixed fallback value; then the
							// other label is tried. If both are the fallback, a fixed category is
							// used.
							if (mainCategory != TrackerData.DecodeString3(361327560))
							{
								if (mainCategory != TrackerData.DecryptString4(481312181) && otherCategory == TrackerData.DecodeString4(1906302247))
								{
									string swap = mainCategory;
									mainCategory = otherCategory;
									otherCategory = swap;
								}
								// This specific pair of labels is rewritten to a third label, and
								// the other becomes the fallback value.
								if (mainCategory == TrackerData.DecryptString4(481312178) && otherCategory == TrackerData.DecodeString4(1906302246))
								{
									mainCategory = TrackerData.DecodeString(1703544127);
									otherCategory = TrackerData.DecodeString3(361327560);
								}
								torrent.Category = mainCategory;
								// The raw subcategory is shown only when it is not a fixed value
								// and differs from the chosen category ignoring case.
								if (subCategoryText != TrackerData.DecodeString6(2142990076)
									&& StringExtension.SafeToLower(subCategoryText) != StringExtension.SafeToLower(mainCategory))
								{
									torrent.SubCategory = subCategoryText;
								}
								else
								{
									torrent.SubCategory = null;
								}
							}
							else if (otherCategory != TrackerData.DecodeString3(361327560))
							{
								torrent.Category = otherCategory;
								if (categoryText != TrackerData.DecodeString(1703544124)
									&& StringExtension.SafeToLower(categoryText) != StringExtension.SafeToLower(otherCategory))
								{
									torrent.SubCategory = categoryText;
								}
								else
								{
									torrent.SubCategory = null;
								}
							}
							else
							{
								torrent.Category = TrackerData.DecryptString3(1354512454);
								if (subCategoryText != TrackerData.DecryptString4(481312179)
									&& StringExtension.SafeToLower(subCategoryText) != StringExtension.SafeToLower(mainCategory))
								{
									torrent.SubCategory = subCategoryText;
								}
								else
								{
									torrent.SubCategory = null;
									// A row that ends with the fixed category and no usable
									// subcategory is logged as debug event 9095 with its title,
									// but is still kept.
									DispatchEvent(new Event(9095, TrackerData.DecodeString2(306486584), EventLevels.Debug, TrackerData.DecodeString3(361327449), TrackerData.DecryptString3(1354512541), null, null, torrent.Site, torrent.Format, null, TrackerData.DecryptString4(481312176) + torrent.Title), true, false, true);
								}
							}
						}
					}

					// Unless the search's category is the fixed "any" value, the row's category
					// must equal it ignoring case. A row whose category stayed unset therefore
					// depends on how SafeToLower treats that value.
					if (category != TrackerData.DecodeString2(306486571)
						&& StringExtension.SafeToLower(category) != StringExtension.SafeToLower(torrent.Category))
					{
						engineInfo.filteredCount += 1;
						continue;
					}
					// This exclusion compares the category exactly, with no case folding, unlike
					// the check above.
					if (Settings.Default.FilterPorn && torrent.Category == TrackerData.DecodeString5(30271996))
					{
						engineInfo.filteredCount += 1;
						continue;
					}

					// long.MinValue means "no size column"; a present group stores whatever
					// ParseByteSize returns, with no fallback to 0.
					torrent.FileSizeLong = long.MinValue;
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString(747579883)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString5(30271791))].Value))
					{
						long size = ParseByteSize(StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327562))].Value));
						torrent.FileSizeLong = size;
					}

					// NumOfFiles gets no sentinel first, so a missing group leaves the record's
					// initial value; unreadable text becomes 0.
					if (resultRegex.GroupNumberFromName(TrackerData.DecryptString3(1354512540)) != -1
						&& !string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString(747579704))].Value))
					{
						int files = StringExtension.SafeToInt32(StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString(1703544125))].Value), int.MinValue);
						if (files == int.MinValue)
						{
							torrent.NumOfFiles = 0;
						}
						else
						{
							torrent.NumOfFiles = files;
						}
					}

					// Comments are three-state: a missing group keeps int.MinValue, while a
					// defined group that captured nothing or unreadable text gives 0.
					torrent.NumOfComments = int.MinValue;
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString4(1906302245)) != -1)
					{
						if (string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString4(1906302245))].Value))
						{
							torrent.NumOfComments = 0;
						}
						else
						{
							int comments = StringExtension.SafeToInt32(StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString(747579876))].Value), int.MinValue);
							if (comments == int.MinValue)
							{
								torrent.NumOfComments = 0;
							}
							else
							{
								torrent.NumOfComments = comments;
							}
						}
					}

					// Rating tries an integer first and then a double. For "4" the integer 4 is
					// stored; for "4.5" it falls through to 4.5 if the integer parse gives the
					// int.MinValue fallback. Failure of both gives 0.
					torrent.Rating = int.MinValue;
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486585)) != -1)
					{
						if (string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486585))].Value))
						{
							torrent.Rating = 0d;
						}
						else
						{
							int ratingNumber = StringExtension.SafeToInt32(StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769435))].Value), int.MinValue);
							if (ratingNumber != int.MinValue)
							{
								torrent.Rating = ratingNumber;
							}
							else
							{
								double rating = StringExtension.SafeToDouble(StringExtension.SafeClean(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990079))].Value), double.MinValue);
								if (rating == double.MinValue)
								{
									torrent.Rating = 0d;
								}
								else
								{
									torrent.Rating = rating;
								}
							}
						}
					}

					// Either group being defined is enough. Group number -1 from
					// GroupNumberFromName indexes an unsuccessful group with empty Value in .NET,
					// so a missing group reads as empty here.
					if (resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327565)) != -1
						|| resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486586)) != -1)
					{
						if (!string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString2(306486757))].Value))
						{
							torrent.Verified = true;
						}
						else if (!string.IsNullOrEmpty(match.Groups[resultRegex.GroupNumberFromName(TrackerData.DecodeString3(361327564))].Value))
						{
							torrent.Verified = false;
						}
						else
						{
							// Verified stays unset when neither group exists, and null means both
							// groups exist or were read but neither captured text.
							torrent.Verified = null;
						}
					}
					// Only rows that passed every filter reach the list.
					torrents.Add(torrent);
				}

				// Paging is still updated when every row was filtered out, because it goes by raw
				// match count, not kept rows.
				if (results.Count > 0)
				{
					// ResultsPerPage only grows here; for example 50 raw matches raise a stored 25
					// to 50.
					if (results.Count > engineInfo.ResultsPerPage)
					{
						engineInfo.ResultsPerPage = results.Count;
					}
					if (!string.IsNullOrEmpty(searchSite.RgxPaging))
					{
						Regex pagingRegex = new Regex(searchSite.RgxPaging, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
						MatchCollection pagingMatches = pagingRegex.Matches(html);
						// Exactly one paging match, or two with identical text, is accepted; any
						// other count skips paging and may log event 9096.
						if (pagingMatches.Count == 1 || (pagingMatches.Count == 2 && pagingMatches[0].Value == pagingMatches[1].Value))
						{
							Match paging = pagingMatches[0];
							if (pagingRegex.GroupNumberFromName(TrackerData.DecodeString5(30271999)) != -1)
							{
								// TotalPages and TotalResults keep the int.MinValue fallback when
								// the captured text is unreadable, which makes the "> 1" and ">
								// count" tests below false.
								engineInfo.TotalPages = StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString(1703544258))].Value), int.MinValue);
							}
							if (pagingRegex.GroupNumberFromName(TrackerData.DecryptString3(1354512515)) != -1)
							{
								engineInfo.TotalResults = StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString5(30271998))].Value), int.MinValue);
							}
							// Per-page size is worked out only from the first page; later pages
							// keep the value set then, apart from the growth step above.
							if (engineInfo.CurrentPage == 1)
							{
								if (pagingRegex.GroupNumberFromName(TrackerData.DecodeString6(2142990078)) != -1
									&& pagingRegex.GroupNumberFromName(TrackerData.DecryptString2(1140769432)) != -1
									&& StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecryptString4(481312177))].Value), int.MinValue) == 1
									&& StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString(1703544259))].Value), int.MinValue) > 0
									&& (engineInfo.TotalPages > 1
										|| engineInfo.TotalResults > StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString2(306486587))].Value), int.MinValue) - StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString2(306486588))].Value), int.MinValue)))
								{
									// Page size is the difference of two paging groups plus one;
									// for example 50 and 1 give 50 - 1 + 1 = 50.
									engineInfo.ResultsPerPage = StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString(1703544259))].Value), int.MinValue) - StringExtension.SafeToInt32(StringExtension.SafeClean(paging.Groups[pagingRegex.GroupNumberFromName(TrackerData.DecodeString(1703544256))].Value), int.MinValue) + 1;
								}
								else if (engineInfo.TotalPages > 1 || engineInfo.TotalResults > results.Count)
								{
									engineInfo.ResultsPerPage = results.Count;
								}
								else if (searchSite.ResultsPerPage != 0)
								{
									engineInfo.ResultsPerPage = searchSite.ResultsPerPage;
								}
								else
								{
									engineInfo.ResultsPerPage = results.Count;
								}
							}
						}
						else if (torrents.Count > 0)
						{
							// The event is raised only when the paging pattern did not give a
							// usable single match and at least one row was kept.
							DispatchEvent(new Event(9096, TrackerData.DecodeString(1703544257), EventLevels.Debug, TrackerData.DecodeString5(30271862), TrackerData.DecodeString2(306486589), null, null, searchSite, formatEnding, query, null), true, false, true);
						}
					}
				}
				engineInfo.SuccessfulCount += 1;
				if (torrentDataCallback != null)
				{
					// An empty kept list is sent as null, so receivers cannot distinguish "no rows
					// kept" from the failed-fetch call above except by SuccessfulCount.
					torrentDataCallback.Invoke(torrents.Count < 1 ? null : torrents, engineInfo, null);
				}
			}
		}
	}
}
