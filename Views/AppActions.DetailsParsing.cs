/*
 * Pulls torrent details out of a site's HTML using regular expressions stored per site on
 * torrent.Site, and writes the results into the TorrentData or, for file lists, into a details
 * window or a callback. Each method builds a case-insensitive, multiline,
 * pattern-whitespace-ignoring, culture-invariant regex from the site's pattern. It returns without
 * changes when the pattern is empty or nothing matches, and checks that a named group exists
 * before reading it. The two details parsers share the RgxDownload pattern and fill Hash and
 * DownloadGUID, while the comment and file-list parsers use their own patterns.
 */
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;

using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public static partial class AppActions
    {
		/// <summary>
		/// Sets Hash when the first checked group exists and captured text. It then sets
		/// DownloadGUID only when the second checked group exists and is non-empty, so either field
		/// keeps its earlier value otherwise.
		/// </summary>
		public static void ParseSiteDetailsPrimary(TelraRix.TorrentData torrent, string html)
		{
			if (string.IsNullOrEmpty(torrent.Site.RgxDownload))
			{
				return;
			}
			var regex = new Regex(torrent.Site.RgxDownload, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
			var match = regex.Match(html);
			if (!match.Success)
			{
				return;
			}
			if (string.IsNullOrEmpty(match.Value))
			{
				return;
			}
			// GroupNumberFromName gives -1 when the pattern defines no group of that name, so a
			// site pattern may leave this group out.
			if (regex.GroupNumberFromName(TrackerData.DecodeString(1703544201)) != -1)
			{
				if (!string.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544201))].Value))
				{
					torrent.Hash = match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString6(2142990011))].Value.SafeClean();
				}
			}
			// A missing or empty group ends the method here, before DownloadGUID is touched.
			if (regex.GroupNumberFromName(TrackerData.DecodeString5(30271931)) == -1)
			{
				return;
			}
			if (string.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString5(30271931))].Value))
			{
				return;
			}
			torrent.DownloadGUID = match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString2(306486601))].Value.SafeClean();
		}

		/// <summary>
		/// Follows the same steps as ParseSiteDetailsPrimary on the same RgxDownload pattern and
		/// differs only in the group names it passes to the lookups.
		/// </summary>
		public static void ParseSiteDetailsSecondary(TelraRix.TorrentData torrent, string html)
		{
			if (string.IsNullOrEmpty(torrent.Site.RgxDownload))
			{
				return;
			}
			var regex = new Regex(torrent.Site.RgxDownload, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
			var match = regex.Match(html);
			if (!match.Success)
			{
				return;
			}
			if (string.IsNullOrEmpty(match.Value))
			{
				return;
			}
			if (regex.GroupNumberFromName(TrackerData.DecodeString2(306486602)) != -1)
			{
				if (!string.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString2(306486602))].Value))
				{
					torrent.Hash = match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString5(30271751))].Value.SafeClean();
				}
			}
			if (regex.GroupNumberFromName(TrackerData.DecodeString3(361327492)) == -1)
			{
				return;
			}
			if (string.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(TrackerData.DecodeString3(361327492))].Value))
			{
				return;
			}
			torrent.DownloadGUID = match.Groups[regex.GroupNumberFromName(TrackerData.DecryptString3(1354512537))].Value.SafeClean();
		}

		public static void ParseUploaderComment(TelraRix.TorrentData torrent, DetailsWindow details, string html)
		{
			if (string.IsNullOrEmpty(torrent.Site.RgxUploaderComment))
			{
				return;
			}
			var regex = new Regex(torrent.Site.RgxUploaderComment, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
			var match = regex.Match(html);
			if (!match.Success)
			{
				return;
			}
			if (string.IsNullOrEmpty(match.Value))
			{
				return;
			}
			var _comment = match.Groups[regex.GroupNumberFromName(TrackerData.DecryptString3(1354512607))].Value;
			// When the captured text is empty or only whitespace after SafeTrim, a fixed text is
			// stored instead, so every non-empty match assigns UploaderComment in one branch or
			// the other.
			if (!string.IsNullOrEmpty(_comment.SafeTrim()))
			{
				_comment = _comment.SafeReplace(TrackerData.DecryptString(747579836), TrackerData.DecryptString4(481312244), true);
				torrent.UploaderComment = _comment;
			}
			else
			{
				torrent.UploaderComment = TrackerData.DecodeString3(361327495);
			}
		}

		/// <summary>
		/// With a details window, each file goes straight into the grid's ItemsSource, which must
		/// already be an ObservableCollection of FileData. Without one, files gather in a local
		/// collection that is handed to callBack after every match is read. Each FileData gets the
		/// torrent as its Parent.
		/// </summary>
		public static void ParseFileList(TelraRix.TorrentData torrent, DetailsWindow details, string html, TelraRix.GetTorrentFilesCallBack callBack, string address)
		{
			if (string.IsNullOrEmpty(torrent.Site.RgxFile))
			{
				return;
			}
			var _files = new ObservableCollection<TelraRix.FileData>();
			var regex = new Regex(torrent.Site.RgxFile, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
			var matchs = regex.Matches(html);
			if (matchs != null && matchs.Count > 0)
			{
				for (var i = 0;i < matchs.Count;i++)
				{
					var _file = new TelraRix.FileData();
					_file.Parent = torrent;
					if (regex.GroupNumberFromName(TrackerData.DecryptString3(1354512606)) != -1)
					{
						if (!string.IsNullOrEmpty(matchs[i].Groups[regex.GroupNumberFromName(TrackerData.DecodeString4(1906302436))].Value))
						{
							_file.FileName = TrayNotification.CleanString(matchs[i].Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544206))].Value, 156, 166);
						}
					}
					if (regex.GroupNumberFromName(TrackerData.DecodeString2(306486603)) != -1)
					{
						if (!string.IsNullOrEmpty(matchs[i].Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544207))].Value))
						{
							// FileSize gets the parsed byte count only when the ContainsOrMatch
							// check passes; otherwise it is set to long.MinValue, which no parsed
							// size can equal.
							_file.FileSize = MainWindow3.ContainsOrMatch(matchs[i].Groups[regex.GroupNumberFromName(TrackerData.DecryptString3(1354512605))].Value, TrackerData.DecryptString3(1354512604), 157, 155)
								? ParseByteSize(matchs[i].Groups[regex.GroupNumberFromName(TrackerData.DecodeString4(1906302435))].Value.SafeClean())
								: long.MinValue;
						}
					}
					if (details != null)
					{
						(details.FilesGrid.ItemsSource as ObservableCollection<TelraRix.FileData>).Add(_file);
					}
					else
					{
						_files.Add(_file);
					}
				}
				if (details == null)
				{
					if (callBack != null)
					{
						callBack(_files, null);
					}
				}
			}
			else
			{
				// An error event is raised only when the torrent reports files but the pattern
				// found none. Its message joins the expected count and the title, so 3 files gives
				// a text containing 3 followed by the torrent title.
				if (torrent.NumOfFiles > 0)
				{
					DispatchEvent(new TelraRix.Event(9043, TrackerData.DecryptString4(481312245), EventLevels.Error, torrent.Site.Name, TrackerData.DecodeString2(306486604), null, null, torrent.Site, torrent.Format, address, TrackerData.DecryptString3(1354512579) + torrent.NumOfFiles + TrackerData.DecryptString3(1354512578) + torrent.Title), true, false, true);
				}
				if (details != null)
				{
					details.CommentsTab.IsEnabled = false;
					// Disabling a tab does not move the selection, so when the comments tab was
					// the one shown, QueueInitialization is called.
					if (details.MainTabs.SelectedItem == (object)details.CommentsTab)
					{
						details.QueueInitialization();
					}
				}
				else
				{
					// Without a window, the callback receives null rather than an empty collection
					// when no files were found.
					if (callBack != null)
					{
						callBack(null, null);
					}
				}
			}
			// This runs for both outcomes, so the files filter is hidden after every parse into a
			// window.
			if (details != null)
			{
				details.FilesFilter.Visibility = Visibility.Collapsed;
			}
		}
	}
}
