/*
 * Holds one search's results for a parent RoverData, scores and ranks them, and decides whether to
 * queue downloads for them. UpdateTorrents packs its options into an UpdateTorrentsState, and
 * StartTorrentScoring passes that state's callback to RunPointsCallback, which runs
 * SelectScoredTorrents on the calling thread and hands the scores to OnTorrentPointsReady. That
 * callback writes the points, can drop duplicates, ranks, sets StartupPointsFinished, marks the
 * best result, can run FinishAutomation and then notifies the parent. UpdateTorrents and
 * FinishAutomation both do nothing while there is no WPF application or it is minimized.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Amib.Threading;
using Views;

namespace TelraRix
{
    [Serializable]
    public partial class RoverSearch : INotifyPropertyChanged
    {
        /// <summary>
        /// Marked XmlIgnore, so XmlSerializer does not save it and it starts false again after
        /// loading.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool failedDueToInternetConnectivity = false;

        private RoverData m_Parent;

        /// <summary>
        /// Set true once scores are written or when there were no results to score; the callback
        /// sets it before UpdateBestTorrentFlags.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public bool StartupPointsFinished = false;
        private ObservableCollection<SearchEngineInfo> m_Searches;

        private int m_Season;
        private int m_Episode;
        private DateTime m_EpisodeDate = new DateTime();
        private DateTime m_DateAdded;
        private DateTime m_DateLastRan;
        private ObservableCollection<TorrentData> m_Torrents;
        /// <summary>
        /// NonSerialized, so binary serialization does not try to write the event's subscribers.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;
        private bool outState;
        [System.Xml.Serialization.XmlIgnore]
        public bool ignoreTorrents_CollectionChanged = true;

        public RoverSearch()
        {
            // XmlSerializer calls this constructor, so a saved DateAdded overwrites this value
            // when one is loaded.
            DateAdded = DateTime.Now;
            Torrents.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(OnTorrentsChanged);
        }

        public override string ToString()
        {
            // Any place that turns the object into a string shows the search text.
            return SimpleSearch;
        }
        public List<string> BackSearchesSiteFormat
        {
            get
            {

                // Copies Searches first, so the loop walks a fixed snapshot even if the collection
                // changes meanwhile.
                List<SearchEngineInfo> currSearches = new List<SearchEngineInfo>(Searches);
                List<string> retSearches = new List<string>();
                if (currSearches != null && currSearches.Count > 0)
                {
                    foreach (SearchEngineInfo currItem in currSearches)
                    {
                        // Only back engines count: engines A (back), B and C (back) give A's and
                        // C's SiteFormat, in that order.
                        if (currItem.IsBack)
                            retSearches.Add(currItem.SiteFormat);
                    }
                }

                return retSearches;
            }
        }
        [System.Xml.Serialization.XmlIgnore]
        public RoverData Parent
        {
            get
            {
                return m_Parent;
            }

            set
            {
                // Assigning the current value raises no PropertyChanged.
                if (m_Parent != value)
                {
                    m_Parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        /// <summary>
        /// The optional torrents list only reaches SetTorrentHighlight; it stays null when the
        /// caller gives none, and the priority is not used further in the shown code.
        /// </summary>
        public void UpdateTorrents(bool Automate, bool directUserAction, bool removeRedundantResults, WorkItemPriority priority, bool isBack, List<TorrentData> torrents = null, bool threadScoring = true)
        {
            UpdateTorrentsState state = new UpdateTorrentsState();
            state.Automate = Automate;
            state.DirectUserAction = directUserAction;
            state.RemoveRedundantResults = removeRedundantResults;
            state.IsBack = isBack;
            state.Torrents = torrents;
            state.ThreadScoring = threadScoring;
            state.Owner = this;

            // Leaves StartupPointsFinished untouched on these early returns, so the search stays
            // unscored.
            if (Application.Current == null) return;
            if (((TelraRixApp)Application.Current).IsMinimized) return;

            // With results, the parent is notified from OnTorrentPointsReady, once the scores are
            // in.
            if (Torrents != null && Torrents.Count >= 1)
            {
                StartTorrentScoring(Torrents, priority, new PostGetTorrentPoints(state.OnTorrentPointsReady));
                return;
            }

            // With no results there is nothing to score, so the search counts as done at once.
            StartupPointsFinished = true;

            // Without results the parent is told only when it downloads automatically, has a
            // schedule, uses the limit and has not yet loaded all search points.
            if (Parent != null && !Parent.AllSearchPointsLoaded && Parent.Action == AutoAction.Download && Parent.HowOften != HowOften.No && Parent.UseAutoActionLimit)
                Parent.UpdateFromChild(TrackerData.FieldNames.JustPreviewResults);
        }

        /// <summary>
        /// Returns true only when downloads were queued; each failed condition below returns false
        /// without side effects.
        /// </summary>
        public bool FinishAutomation(bool Automate, bool directUserAction, bool isBack)
        {
            if (Application.Current == null) return false;
            if (((TelraRixApp)Application.Current).IsMinimized) return false;

            if (null != Torrents && Torrents.Count >= 1)
            {
                if (Parent != null)
                {

                    if (String.IsNullOrEmpty(SimpleSearch))
                    {
                        return false;
                    }

                    // Only back searches that succeeded go on to download.
                    if (!isBack || IsSucceeded == false)
                    {
                        return false;
                    }

                    List<SearchEngineInfo> currSearches = new List<SearchEngineInfo>(Searches);
                    if (Automate && currSearches != null && currSearches.Count > 0)
                    {
                        if (Parent.Action == AutoAction.Download)
                        {
                            if (Parent.ActionLimit > 0)
                            {
                                if (Parent.Status != TrackerStatus.StatusEnum.IsDone)
                                {
                                    // A search already finished continues only when the parent's
                                    // DontStop is true.
                                    if (IsFinished)
                                    {
                                        if (Parent.DontStop != true) return false;
                                    }

                                    // Count taken before the loop; if the collection grows or
                                    // shrinks during it, the loop gives up instead of queuing a
                                    // partial set.
                                    int torrentsCount = Torrents.Count;
                                    if (Parent.Action != AutoAction.Download) return false;

                                    // DownloadAll queues every result at or above ActionLimit that
                                    // is not finished: with limit 50 and points 70, 40 and 55
                                    // where the 55 is finished, only the 70 is queued.
                                    if (Parent.DownloadAll)
                                    {
                                        ObservableCollection<TorrentData> tos = new ObservableCollection<TorrentData>();
                                        if (Torrents != null)
                                        {
                                            if (Torrents.Count > 0)
                                            {
                                                for (int cnt = 0; cnt < Torrents.Count; cnt++)
                                                {
                                                    if (Torrents.Count != torrentsCount) return false;

                                                    TorrentData td = Torrents[cnt];
                                                    if (td.Points >= Parent.ActionLimit)
                                                    {
                                                        bool? tdIsFinished = td.IsFinished;
                                                        // A null IsFinished is treated like false, so the
                                                        // result is still queued.
                                                        if (tdIsFinished != true)
                                                            tos.Add(td);
                                                    }
                                                }
                                            }
                                        }

                                        if (tos.Count > 0)
                                        {
                                            AppActions.QueueDownloads(tos, directUserAction);
                                            return true;
                                        }
                                        else return false;
                                    }
                                    else
                                    {
                                        // Otherwise only BestTorrent is considered, under the same
                                        // limit and finished test.
                                        if (BestTorrent != null)
                                        {
                                            if (BestTorrent.Points >= Parent.ActionLimit)
                                            {
                                                bool? isFinished = BestTorrent.IsFinished;
                                                if (isFinished != true)
                                                {
                                                    var downloadTorren = new List<TorrentData>();
                                                    downloadTorren.Add(BestTorrent);
                                                    AppActions.QueueDownloads(downloadTorren, directUserAction);
                                                    return true;
                                                }
                                            }
                                        }

                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Scans all sibling searches of the parent, so Parent must be set; results whose
        /// IsFinished is false are skipped. Both maxima start at 0, so seeders of 10 and 30 give 30
        /// and negative counts never raise them.
        /// </summary>
        private void GetMaxSeedersAndLeechers(out long maxSeeders, out long maxLeechers)
        {
            maxSeeders = 0;
            maxLeechers = 0;

            foreach (RoverSearch search in Parent.RoverSearches)
            {
                if (search.Torrents == null || search.Torrents.Count <= 0) continue;

                foreach (TorrentData td in search.Torrents)
                {
                    if (td.IsFinished == false)
                        continue;
                    else
                    {
                        if (td.Seeders > maxSeeders)
                            maxSeeders = td.Seeders;
                        if (td.Leechers > maxLeechers)
                            maxLeechers = td.Leechers;
                    }

                }
            }
        }


        /// <summary>
        /// Ranks follow the collection's current order, starting at 1: three results get ranks 1, 2
        /// and 3.
        /// </summary>
        public void SetTorrentRanks()
        {
            if (null != Torrents)
            {
                if (Torrents.Count >= 1)
                {
                    for (int cnt = 0; cnt < Torrents.Count; cnt++)
                    {
                        Torrents[cnt].Rank = cnt + 1;
                    }
                }
            }
        }

        #region Threading

        /// <summary>
        /// Only the callback is passed on; scoring runs at once on the calling thread.
        /// </summary>
        private void StartTorrentScoring(ObservableCollection<TorrentData> currSingleNodes, WorkItemPriority prio, PostGetTorrentPoints postGetTorrentPoints)
        {
            RunPointsCallback(postGetTorrentPoints);
        }

        /// <summary>
        /// Returns null in both branches; the callback is the only way results come back.
        /// </summary>
        private Object RunPointsCallback(Object retSth)
        {
            if (Application.Current == null)
            {   // When UI is not ready
                return null;
            }
            else
            {
                // A null argument passes the cast and is then skipped below; any other type throws
                // InvalidCastException.
                PostGetTorrentPoints postGetTorrentPoints = (PostGetTorrentPoints)retSth;
                List<GetTorrentPointStruct> results = SelectScoredTorrents();
                // Application.Current is checked again after scoring before the callback runs.
                if (Application.Current != null && postGetTorrentPoints != null)
                {
                    postGetTorrentPoints(results);
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Drops each result that repeats an earlier one (the same GUID on the same site, as
        /// MergeSearchResults matches them), such as one found by two formats or on overlapping
        /// pages, and counts it on the engine of its site and format. A result with no GUID is
        /// kept, since nothing identifies it.
        /// </summary>
        private void RemoveRedundantTorrents()
        {
            // The key joins SiteSeriesId and GUID with a bar, so the same GUID on two sites is
            // kept twice: site 1 with GUID a appearing twice drops the second.
            HashSet<string> seen = new HashSet<string>();
            List<TorrentData> kept = new List<TorrentData>();
            foreach (TorrentData torrent in Torrents)
            {
                if (string.IsNullOrEmpty(torrent.GUID) || seen.Add(torrent.SiteSeriesId + "|" + torrent.GUID))
                {
                    kept.Add(torrent);
                    continue;
                }
                // Only the first engine with the same site and format is counted; if none matches,
                // the dropped result is counted nowhere.
                foreach (SearchEngineInfo engine in Searches)
                    if (engine.SiteSeriesId == torrent.SiteSeriesId && engine.FormatSeriesId == torrent.FormatSeriesId)
                    {
                        engine.redundantCount += 1;
                        break;
                    }
            }
            // Replaced as a whole, as MergeSearchResults does, since this runs off the UI thread.
            if (kept.Count != Torrents.Count)
                Torrents = new ObservableCollection<TorrentData>(kept);
        }

        /// <summary>
        /// The state UpdateTorrents hands to scoring, and what runs once the scores are in.
        /// </summary>
        private sealed class UpdateTorrentsState
        {
            public RoverSearch Owner;
            public bool Automate;
            public bool DirectUserAction;
            public bool RemoveRedundantResults;
            public bool IsBack;
            public bool ThreadScoring;
            public List<TorrentData> Torrents;

            /// <summary>
            /// Puts each score on its result, ranks the results and marks the best, then runs the
            /// automation when asked and tells the rover that this search is scored.
            /// </summary>
            public void OnTorrentPointsReady(List<GetTorrentPointStruct> torrentAndPoints)
            {
                // Points are written onto the torrent objects themselves, whether or not they are
                // still in Torrents.
                foreach (GetTorrentPointStruct result in torrentAndPoints)
                    result.Torrent.Points = result.Points;
                // Duplicates go before ranking, so ranks run on without gaps.
                if (RemoveRedundantResults)
                    Owner.RemoveRedundantTorrents();
                Owner.SetTorrentRanks();
                // BestTorrent is null until this flag is set.
                Owner.StartupPointsFinished = true;
                Owner.UpdateBestTorrentFlags();
                Owner.SetTorrentHighlight(Torrents);
                // FinishAutomation's result is ignored here; the parent is notified either way.
                if (Automate)
                    Owner.FinishAutomation(Automate, DirectUserAction, IsBack);
                // Unlike the no-results path in UpdateTorrents, this notification has no
                // conditions beyond a parent being set.
                if (Owner.Parent != null)
                    Owner.Parent.UpdateFromChild(TrackerData.FieldNames.JustPreviewResults);
            }
        }

        internal static global::System.Windows.Controls.UIElementCollection GetChildren(global::System.Windows.Controls.Panel panel, int key1, int key2)
        {
            // Returns the panel's live children collection, not a copy.
            return panel.Children;
        }

        internal static global::System.Windows.Controls.ItemCollection GetItems(global::System.Windows.Controls.ItemsControl itemsControl, int key1, int key2)
        {
            // Returns the control's live item collection, not a copy.
            return itemsControl.Items;
        }

        /// <summary>
        /// Moves the date by whole years. A site date given without a year is read as this year, so one
        /// that lands in the future is taken back to the year before.
        /// </summary>
        internal static global::System.DateTime OffsetDate(ref global::System.DateTime date, int years, int key1, int key2)
        {
            // AddYears returns a new value and the date passed by ref is left as it was; February
            // 29 plus one year gives February 28.
            return date.AddYears(years);
        }

        internal static void SetFilterBrush(global::System.Windows.Controls.Control control, global::System.Windows.Media.Brush brush, int key1, int key2)
        {
            // Only the foreground brush of the control is set.
            control.Foreground = brush;
        }

        internal static void SetOsSerial(global::TelraRix.Definition.GetAppVersionHistoryRequest request, string osSerial, int key1, int key2)
        {
            request.OsSerial = osSerial;
        }
    }

}
