/*
 * Merges one search engine's freshly fetched torrents into a rover search and then finishes or
 * continues that search's run. Matching torrents already held by the search's parent are updated
 * in place, and stale or orphaned unfinished entries are collected for removal. Under a lock, a
 * copy of the search's torrent collection is built with those removals and the new torrents, then
 * swapped in. The method then compares the search's back count with its number of searches to
 * choose between the final steps (logging, refresh, saving) and a partial update. A separate entry
 * point queues rover processing on a worker pool.
 */
using Amib.Threading;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace Views
{
    using TelraRix;
    using System.ComponentModel;

    public static partial class AppActions
    {
        /// <summary>
        /// newTorrents is changed in place: entries that duplicate a finished torrent of the same
        /// parent are removed from the caller's list. append skips stale removal, and removeStale
        /// switches it off separately. runDate is only recorded when this is the last search and it
        /// did not succeed.
        /// </summary>
        public static void MergeSearchResults(List<TorrentData> newTorrents, SearchEngineInfo engine, RoverSearch search, bool append, bool isScheduled, DateTime runDate, bool removeStale = true)
        {
            // Without a current application object nothing is merged or updated, and the search's
            // flags stay as they were.
            if (DoubleToStringConverter.GetCurrentApplication(622, 624) == null)
                return;
            search.ignoreTorrents_CollectionChanged = true;
            // With no parent, existing stays null and the update-in-place pass is skipped, so
            // every new torrent is simply added.
            List<TorrentData> existing = null;
            if (search.Parent != null)
            {
                existing = search.Parent.Torrents;
            }
            // Collects torrents to drop from search.Torrents; new torrents are added separately
            // from newTorrents.
            List<TorrentData> results = new List<TorrentData>();
            if (newTorrents != null)
                for (int i = 0; i < newTorrents.Count; i++)
                {
                    if (existing != null)
                        for (int j = existing.Count - 1; j >= 0; j--)
                        {
                            if (FilterItem.AreStringsEqual(newTorrents[i].GUID, existing[j].GUID, 889, 820))
                            {
                                // A GUID match alone is not enough: if the site series differs,
                                // the scan continues to earlier entries.
                                if (newTorrents[i].SiteSeriesId == existing[j].SiteSeriesId)
                                {
                                    // Each field is copied only when it differs, so unchanged
                                    // properties are not reassigned.
                                    if (FilterItem.IsTextDifferent(existing[j].Title, newTorrents[i].Title, 962, 998))
                                    {
                                        existing[j].Title = newTorrents[i].Title;
                                    }
                                    if (FilterItem.IsTextDifferent(existing[j].Category, newTorrents[i].Category, 657, 693))
                                    {
                                        existing[j].Category = newTorrents[i].Category;
                                    }
                                    if (FilterItem.IsTextDifferent(existing[j].SubCategory, newTorrents[i].SubCategory, 532, 560))
                                    {
                                        existing[j].SubCategory = newTorrents[i].SubCategory;
                                    }
                                    // The upload date is copied when CompareDates returns true for
                                    // the two dates.
                                    if (LongToSizeConverter.CompareDates(existing[j].DateUploaded, newTorrents[i].DateUploaded, 608, 619))
                                    {
                                        existing[j].DateUploaded = newTorrents[i].DateUploaded;
                                    }
                                    if (existing[j].FileSizeLong != newTorrents[i].FileSizeLong)
                                    {
                                        existing[j].FileSizeLong = newTorrents[i].FileSizeLong;
                                    }
                                    if (existing[j].Seeders != newTorrents[i].Seeders)
                                    {
                                        existing[j].Seeders = newTorrents[i].Seeders;
                                    }
                                    if (existing[j].Leechers != newTorrents[i].Leechers)
                                    {
                                        existing[j].Leechers = newTorrents[i].Leechers;
                                    }
                                    if (existing[j].Verified != newTorrents[i].Verified)
                                    {
                                        existing[j].Verified = newTorrents[i].Verified;
                                    }
                                    if (existing[j].NumOfFiles != newTorrents[i].NumOfFiles)
                                    {
                                        existing[j].NumOfFiles = newTorrents[i].NumOfFiles;
                                    }
                                    if (existing[j].Rating != newTorrents[i].Rating)
                                    {
                                        existing[j].Rating = newTorrents[i].Rating;
                                    }
                                    if (existing[j].NumOfComments != newTorrents[i].NumOfComments)
                                    {
                                        existing[j].NumOfComments = newTorrents[i].NumOfComments;
                                    }
                                    // For a finished existing torrent, the new copy is either
                                    // dropped (same parent) or carries over the finish date
                                    // (different parent).
                                    if (existing[j].IsFinished != null)
                                    {
                                        if (existing[j].Parent == newTorrents[i].Parent)
                                        {
                                            newTorrents.Remove(newTorrents[i]);
                                            // Stepping i back compensates for the removal, so the
                                            // item that shifted into slot i is still checked on
                                            // the next pass.
                                            i--;
                                        }
                                        else
                                        {
                                            newTorrents[i].IgnoreFinish = true;
                                            newTorrents[i].DateFinished = existing[j].DateFinished;
                                            newTorrents[i].IgnoreFinish = false;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                }
            // Stale removal runs only when the search already holds torrents and the caller is
            // replacing rather than appending.
            if ((search.Torrents.Count > 0))
            {
                if (!append)
                {
                    if (removeStale)
                        for (int k = 0; k < search.Torrents.Count; k++)
                        {
                            // An entry is stale when both its site and format series IDs equal
                            // this engine's and it is unfinished. A torrent from another engine of
                            // the same search keeps its place.
                            if ((search.Torrents[k].SiteSeriesId == PurchaseWindow.GetSeriesId(engine.Site, 51, 68)))
                            {
                                if ((search.Torrents[k].FormatSeriesId == PurchaseWindow.GetSeriesId(engine.Format, 250, 141)))
                                {
                                    if (search.Torrents[k].IsFinished == null)
                                    {
                                        results.Add(search.Torrents[k]);
                                    }
                                }
                            }
                        }
                }
            }
            // With no queries outstanding, unfinished torrents whose site and format pair matches
            // none of the search's engines are also dropped.
            if (search.queriesBackCount == 0)
            {
                for (int m = 0; m < search.Torrents.Count; m++)
                {
                    bool matched = false;
                    foreach (SearchEngineInfo searchEngine in search.Searches)
                    {
                        if (searchEngine.SiteSeriesId == search.Torrents[m].SiteSeriesId && searchEngine.FormatSeriesId == search.Torrents[m].FormatSeriesId)
                        {
                            matched = true;
                            break;
                        }
                    }
                    if (!matched && search.Torrents[m].IsFinished == null)
                    {
                        results.Add(search.Torrents[m]);
                    }
                }
            }
            // The collection is rebuilt only if there is something to remove or add.
            if (((results != null) && (results.Count > 0)) || ((newTorrents != null) && (newTorrents.Count > 0)))
            {
                ObservableCollection<TorrentData> torrents = search.Torrents;
                // The lock is taken on the old collection instance held in torrents, and the
                // finally block releases that same instance even after search.Torrents is
                // replaced.
                MainWindow3.LockObject(torrents, 235, 172);
                try
                {
                    // Edits go into a copy. The old collection is never modified, and
                    // search.Torrents changes in the single assignment below.
                    ObservableCollection<TorrentData> updated = new ObservableCollection<TorrentData>(search.Torrents);
                    if (((results != null) && (results.Count > 0)))
                    {
                        foreach (TorrentData torrent in results)
                        {
                            // A torrent picked by both removal passes appears twice in results.
                            // The second Remove finds nothing and returns false.
                            updated.Remove(torrent);
                        }
                    }
                    if (newTorrents != null)
                    {
                        if (newTorrents.Count > 0)
                        {
                            foreach (TorrentData newTorrent in newTorrents)
                            {
                                updated.Add(newTorrent);
                            }
                        }
                    }
                    search.Torrents = updated;
                }
                finally
                {
                    Event.ReleaseLock(torrents, 18, 95);
                }
            }
            search.WireUpTorrents();
            // Computed from search.BackCount before engine.BackCount is incremented. For example,
            // with three searches and search.BackCount at 2, this is the last one.
            bool isLastSearch = ((search.BackCount + 1) == search.Searches.Count);
            engine.BackCount += 1;
            // Connectivity is blamed only on the final engine of a failed run; every other path
            // clears the flag.
            if ((isLastSearch && !search.IsSucceeded))
            {
                if (LongToSizeConverter.CompareDates(runDate, default(DateTime), 324, 335))
                {
                    search.DateLastRan = runDate;
                }
                search.failedDueToInternetConnectivity = !((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(33, 63)).SitesReachable;
            }
            else
            {
                search.failedDueToInternetConnectivity = false;
            }
            if (isLastSearch)
            {
                // A completion event is logged only when no query failed; scheduled and manual
                // runs use different event IDs.
                if (search.failedQueryCount == 0)
                {
                    if (isScheduled)
                    {
                        Event logEvent = new Event(9049, TrackerData.DecryptString(747579783), EventLevels.Information, TrackerData.DecodeString6(2142989952), MainPanel.JoinThree(TrackerData.DecodeString(1703544227), search.SimpleSearch, TrackerData.DecodeString2(306486623), 31, 70), null, null, null, null, null, null);
                        DispatchEvent(logEvent, false, false, true);
                    }
                    else
                    {
                        Event logEvent = new Event(9050, TrackerData.DecodeString4(1906302354), EventLevels.Information, TrackerData.DecryptString4(481312048), MainPanel.JoinThree(TrackerData.DecryptString(747579776), search.SimpleSearch, TrackerData.DecodeString(1703544224), 542, 583), null, null, null, null, null, null);
                        DispatchEvent(logEvent, false, false, true);
                    }
                }
                // A successful search with torrents hands off to UpdateTorrents and returns,
                // skipping RefreshSearch and the save below.
                if (search.IsSucceeded)
                {
                    if ((search.Torrents != null))
                    {
                        if (search.Torrents.Count > 0)
                        {
                            search.UpdateTorrents(true, isScheduled, true, Amib.Threading.WorkItemPriority.Highest, isLastSearch, newTorrents, true);
                            return;
                        }
                    }
                }
                RefreshSearch(search);
                if (Application.Current != null)
                {
                    // The delegate to SaveRoversIfEnabled is created once and cached in
                    // onProgressTick. BeginInvoke queues it on the UI dispatcher without waiting.
                    if (onProgressTick == null)
                    {
                        onProgressTick = new Action(SaveRoversIfEnabled);
                    }
                    Application.Current.Dispatcher.BeginInvoke(onProgressTick, new object[0]);
                }
            }
            else
            {
                // For a search that is not the last, the partial update runs only when this engine
                // contributed new torrents.
                if ((((newTorrents != null) && (newTorrents.Count > 0))))
                {
                    search.UpdateTorrents(false, isScheduled, true, Amib.Threading.WorkItemPriority.Highest, isLastSearch, newTorrents, true);
                }
            }
        }
        /// <summary>
        /// Cached delegate for SaveRoversIfEnabled. It stays null until the first completed search
        /// reaches the dispatcher step.
        /// </summary>
        private static System.Action onProgressTick;
        /// <summary>
        /// Queues ProcessRovers on the application's large worker pool at below-normal priority and
        /// returns without waiting. It does nothing when no current application is found.
        /// </summary>
        public static void ScheduleRefresh()
        {
            if (DoubleToStringConverter.GetCurrentApplication(563, 557) == null)
                return;
            ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(325, 347)).LargeWorkerPool.QueueWorkItem(new WorkItemCallback(ProcessRovers), WorkItemPriority.BelowNormal);
        }
    }
}
