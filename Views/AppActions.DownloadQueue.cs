/*
 * Takes queued torrent downloads from the application's ActiveDownloads list, runs them on the
 * background SmartThreadPool and saves the result to disk. ProcessQueue removes the head entry and
 * queues ExecuteDownload at highest priority. ExecuteDownload either calls StartDownload at once,
 * when HasPrerequisites finds every listed member filled, or first requests the site's download or
 * details page with a callback. OnTorrentPropertyChanged drains the queue once a watched torrent
 * reports a matching property change and is no longer downloading. DownloadFile streams a URL into
 * a file and passes it on to ProcessTorrentFile, or to HandleDownloadFailure on any exception.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using Amib.Threading;
using TelraRix;
using TelraRix.Definition;

namespace Views
{
	public static partial class AppActions
	{
		public static void ProcessQueue()
		{
			// With no current application nothing is removed from the list, so the entry stays
			// queued.
			if (DoubleToStringConverter.GetCurrentApplication(580, 602) == null)
			{
				return;
			}
			List<DownloadTorrentStruct> list = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(27, 5)).ActiveDownloads;
			if (list == null || list.Count < 1)
			{
				return;
			}
			// The head entry is removed before it is queued, so a later call takes the next entry
			// instead of dispatching the same one twice.
			DownloadTorrentStruct item2 = list[0];
			list.Remove(item2);
			TorrentData torrentData = item2.Torrent;
			bool flag = item2.DirectUserAction;
			// The work item state is a new struct holding only Torrent and DirectUserAction, with
			// any other fields left at their defaults.
			DownloadTorrentStruct item = default(DownloadTorrentStruct);
			item.Torrent = torrentData;
			item.DirectUserAction = flag;
			DownloadTorrentStruct argument = item;
			((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(322, 348)).BackgroundPool.QueueWorkItem(ExecuteDownload, argument, WorkItemPriority.Highest);
		}

		private static void OnTorrentPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (DoubleToStringConverter.GetCurrentApplication(12, 18) == null)
			{
				return;
			}
			TorrentData torrentData = (TorrentData)sender;
			// Only a change to one fixed property name goes further; every other notification is
			// ignored.
			if (!TelraRix.FilterItem.AreStringsEqual(TelraRix.FilterItem.GetPropertyName(e, 30, 105), TelraRix.TrackerData.DecryptString2(1140769364), 727, 666))
			{
				return;
			}
			if (torrentData.IsDownloading)
			{
				return;
			}
			// The handler detaches before draining, so further changes on this torrent do not
			// drain the queue again.
			torrentData.PropertyChanged -= OnTorrentPropertyChanged;
			List<DownloadTorrentStruct> list = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(824, 806)).ActiveDownloads;
			if (list == null || list.Count < 1)
			{
				return;
			}
			SmartThreadPool val = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(429, 435)).BackgroundPool;
			// With the pool full, exactly one entry is still dispatched and the pool holds it. For
			// example, 4 of 4 threads in use and 3 entries leaves 2 entries.
			if (TelraRix.Debug.GetInUseThreads(val, 113, 91) >= TelraRix.TrackerData.GetMaxThreads(val, 208, 205) && list.Count > 0)
			{
				ProcessQueue();
				return;
			}
			// With free threads the loop keeps dispatching until the pool reports it is full or
			// the list is empty.
			while (val.InUseThreads < val.MaxThreads && list.Count > 0)
			{
				ProcessQueue();
			}
		}

		private static object ExecuteDownload(object state)
		{
			// The TorrentCallback instance carries the torrent, the keep-open flag and the
			// requested URL into OnTorrentResult.
			TorrentCallback local = new TorrentCallback();
			if (DoubleToStringConverter.GetCurrentApplication(161, 191) == null)
			{
				return null;
			}
			DownloadTorrentStruct downloadTorrentStruct = (DownloadTorrentStruct)state;
			local.torrent = downloadTorrentStruct.Torrent;
			local.keepOpen = downloadTorrentStruct.DirectUserAction;
			if (local.torrent == null)
			{
				return null;
			}
			LogTorrentEvent(local.torrent, LogTypes.download, null);
			local.category = null;
			if (HasPrerequisites(local.torrent))
			{
				StartDownload(local.torrent, 1, local.keepOpen);
				return null;
			}
			// An empty download-page pattern for the site selects the details URL; any other
			// pattern selects the download page URL.
			if (TelraRix.Properties.Resources.IsStringEmpty(TelraRix.PortableSettingsProvider.GetDownloadPagePattern(local.torrent.Site, 550, 607), 36, 24))
			{
				local.category = TelraRix.SearchSiteExtensions.GetDetailsURL(local.torrent.Site, local.torrent, 1);
			}
			else
			{
				local.category = TelraRix.SearchSiteExtensions.GetDownloadPageURL(local.torrent.Site, local.torrent, 1);
			}
			// A proxy is passed only when ShouldUseProxy allows it for this site, otherwise null.
			QueueSourceRequest(local.category, ShouldUseProxy(local.torrent.Site, 1) ? GetActiveProxy() : null, local.torrent.Site, false, 1, ThreadPoolTypes.WorkerThread, new PostGetSource(local.OnTorrentResult));
			return null;
		}

		/// <summary>
		/// Each name is looked up first as a property and then as a field. Names that match neither
		/// are skipped, so an empty list, or a list with no matching members, returns true.
		/// </summary>
		private static bool HasPrerequisites(TorrentData torrent)
		{
			foreach (string current in torrent.Site.DownloadPrerequisitesProperties)
			{
				PropertyInfo property = typeof(TorrentData).GetProperty(current);
				if (property != null)
				{
					object obj = DoubleToStringConverter.GetPropertyValue(property, torrent, null, 692, 703);
					// A null value or empty text fails the check at once, without looking at the
					// remaining names.
					if (obj == null || TelraRix.Properties.Resources.IsStringEmpty(DetailsWindow.ToText(obj, 770, 890), 860, 864))
					{
						return false;
					}
					continue;
				}
				FieldInfo fieldInfo = typeof(TorrentData).GetField(current);
				if (fieldInfo == null)
				{
					continue;
				}
				object value = HoverBubbleAdorner.GetFieldValue(fieldInfo, torrent, 780, 768);
				if (value == null || string.IsNullOrEmpty(value.ToString()))
				{
					return false;
				}
			}
			return true;
		}

		private static void StopDownload(TorrentData torrent, bool logEvent = false)
		{
			BalloonNotifier q = new BalloonNotifier();
			q.torrent = torrent;
			if (DoubleToStringConverter.GetCurrentApplication(593, 591) == null)
			{
				return;
			}
			// The flag is cleared before the balloon is posted, so the view sees the stopped
			// state.
			q.torrent.IsDownloading = false;
			// The debug event is sent only when the caller asks for logging.
			if (logEvent)
			{
				DispatchEvent(new Event(9193, TelraRix.TrackerData.DecodeString5(30271950), EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(q.torrent.Site, 923, 981), MainPanel.JoinThree(TelraRix.TrackerData.DecodeString4(1906302461), q.torrent.Title, TelraRix.TrackerData.DecryptString4(481312141), 77, 20), null, null, q.torrent.Site, q.torrent.Format, null, null), true, false, true);
			}
			// The balloon is posted to the UI dispatcher asynchronously, so this method does not
			// wait for it.
			if (DoubleToStringConverter.GetCurrentApplication(943, 945) != null)
			{
				((DispatcherObject)Application.Current).Dispatcher.BeginInvoke((Delegate)new Action(q.ShowBalloon), new object[0]);
			}
		}

		private static void StartDownload(TorrentData torrent, int attempt, bool directUserAction)
		{
			FailureHandler2 r = new FailureHandler2();
			r.torrent = torrent;
			r.retryCount = attempt;
			r.restartOnFail = directUserAction;
			if (DoubleToStringConverter.GetCurrentApplication(952, 934) == null)
			{
				return;
			}
			// The title is wrapped in two fixed strings and sanitized. ApplyDownloadDirectory runs
			// before DownloadDirectory is read, and BuildUniqueFileName then builds the final
			// path.
			string fileName = MainPanel.JoinThree(TelraRix.TrackerData.DecodeString2(306486629), r.torrent.Title, TelraRix.TrackerData.DecodeString3(361327518), 394, 467);
			fileName = TelraRix.Properties.Resources.SanitizeFileName(fileName, 646, 748);
			ApplyDownloadDirectory();
			r.details = BuildUniqueFileName(MainPanel.JoinThree(TelraRix.Properties.Settings.Default.DownloadDirectory, TelraRix.TrackerData.DecodeString2(306486630), fileName, 846, 791), 2);
			// HandleFailure keeps the attempt number and the user-action flag for the retry path.
			Services.Download(r.torrent, new ConnectCallback(r.HandleFailure));
		}

		private static void DownloadFile(TorrentData torrent, int attempt, bool directUserAction, string url, string filePath)
		{
			((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(844, 850)).WindowWidth++;
			// URLs whose parent directory starts with a fixed prefix are not fetched;
			// FinishDownload gets them with a null file.
			if (DateTimeToStringConverter.IsPrefixMatch(SubscriptionDialog.GetParentDirectory(url, 0, 23), TelraRix.TrackerData.DecodeString5(30271945), 227, 252))
			{
				FinishDownload(torrent, null, url, directUserAction);
				return;
			}
			try
			{
				HttpWebRequest httpWebRequest = (HttpWebRequest)TelraRix.HoverBubble.CreateWebRequest(url, 180, 165);
				DateTimeToStringConverter.SetKeepAlive(httpWebRequest, false, 720, 701);
				MainWindow3.SetProtocolVersion(httpWebRequest, HttpVersion.Version10, 492, 406);
				ScalingHost.SetReferer(httpWebRequest, url, 969, 989);
				TelraRix.Model.SetAllowAutoRedirect(httpWebRequest, true, 698, 688);
				TelraRix.PortableSettingsProvider.SetMaximumRedirections(httpWebRequest, 10, 540, 623);
				LongToSizeConverter.SetUserAgent(httpWebRequest, TelraRix.TrackerData.DecodeString5(30271944), 261, 320);
				RoverPanel2.SetCachePolicy(httpWebRequest, new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore), 217, 178);
				TelraRix.HoverBubble.SetAutomaticDecompression(httpWebRequest, DecompressionMethods.GZip | DecompressionMethods.Deflate, 906, 924);
				// For matching URLs the timeout adds the extra seconds. For example,
				// DownloadTimeout 30 and DownloadTimeoutAddSeconds 15 give 45000 ms, while other
				// URLs get 30000 ms.
				if (MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(url, 440, 431), TelraRix.TrackerData.DecodeString2(306486631), true, 412, 423))
				{
					TelraRix.ChangePassword.SetRequestTimeout(httpWebRequest, TelraRix.Properties.Settings.Default.DownloadTimeout * 1000 + TelraRix.Properties.Settings.Default.DownloadTimeoutAddSeconds * 1000, 632, 538);
				}
				else
				{
					TelraRix.ChangePassword.SetRequestTimeout(httpWebRequest, TelraRix.Properties.Settings.Default.DownloadTimeout * 1000, 108, 14);
				}
				using (WebResponse webResponse = HoverBubbleAdorner.GetWebResponse(httpWebRequest, 892, 801))
				{
					using (Stream stream = TelraRix.HoverBubble.ReadResponseStream(webResponse, 1018, 932))
					{
						using (Stream fileStream = SearchFilterWindow.CreateFileStream(filePath, 134, 183))
						{
							// The file is copied in 1024-byte chunks; the final read returns 0,
							// writes nothing and ends the loop.
							byte[] buffer = new byte[1024];
							int read;
							do
							{
								read = stream.Read(buffer, 0, buffer.Length);
								fileStream.Write(buffer, 0, read);
							}
							while (read > 0);
						}
					}
				}
				// ProcessTorrentFile runs only after all three streams are disposed, so the file
				// has been written out and closed.
				ProcessTorrentFile(torrent, filePath, attempt, directUserAction, url);
			}
			catch (Exception ex)
			{
				// Any failure in the request, the transfer or the file write goes to
				// HandleDownloadFailure with the same attempt number.
				HandleDownloadFailure(torrent, ex, filePath, attempt, directUserAction, url);
			}
		}
	}
}
