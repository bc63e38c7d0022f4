/*
 * Builds and queues one search per site and format for a RoverSearch. It either pages further
 * through searches already made or rebuilds the list from the parent's format and site ids.
 * StartSearches fills S.Searches and raises the application's ProxyPort once per queued item. It
 * hands each SearchEngineInfo to QueueSearchItem, then calls RefreshSearch on S. QueueSearchItem
 * puts the search, engine info and callback into a FilterWorker, checks the site's category and
 * page limits, builds the query and queues a source request whose result goes to
 * FilterWorker.FilterTorrents.
 */
using System;
using System.Windows;
using TelraRix;
using TelraRix.Properties;

namespace Views
{
    public static partial class AppActions
    {
        /*Parameters:
         * S- RoverSearch object
         * boolean getMoreResults: set to true when asking for MORE results of the searches that were already made
         * boolean parseTVInfo: passed on to every search that gets queued
         * GetTorrentDataCallBack GCB: callback when search completes
         */
        public static void StartSearches(RoverSearch S, Boolean getMoreResults, Boolean parseTVInfo, GetTorrentDataCallBack GCB)
        {
            // An empty SimpleSearch throws before S.Searches is touched, so the list from an
            // earlier run is left as it was.
            if (String.IsNullOrEmpty(S.SimpleSearch))
            {
                throw new Exception(TrackerData.DecodeString5(30271939));
            }

            //This a search for more pages.
            if (getMoreResults)
            {
                // Reuses the SearchEngineInfo objects from the earlier run, so each one keeps its
                // own CurrentPage and TotalPages.
                foreach (SearchEngineInfo I in S.Searches)
                {
                    if (I.Site == null) //Make sure Site is valid
                        continue;

                    if (I.Site.IsDeprecated)
                        continue;

                    // Each site advances by at most GetMoreResultsPagesPerClick pages and never
                    // past TotalPages; e.g. CurrentPage 2, TotalPages 3 and a setting of 5 queue
                    // only page 3.
                    for (int i = 0; I.CurrentPage < I.TotalPages && i < Settings.Default.GetMoreResultsPagesPerClick; i++) //Get the next pages
                    {
                        // CurrentPage is raised before queuing because QueueSearchItem checks it
                        // against the site's page limit and passes this same object on to
                        // GetSearchURL.
                        I.CurrentPage += 1;

                        //Increment Search Counter
                        ((TelraRixApp)Application.Current).ProxyPort += 1;

                        QueueSearchItem(S, 1, parseTVInfo, I, ThreadPoolTypes.SearchThread, GCB);
                    }
                }
            }
            else
            {
                // Clearing first means a fresh run replaces the earlier list instead of appending
                // to it.
                S.Searches.Clear(); //Remove any leftover searches
                // Each schedule crosses every format id with every site id; Weekly adds extra
                // format tests based on Season and Episode, while Once and Daily apply the same
                // four checks.
                if (S.Parent.HowOften == HowOftens.Once)
                {
                    foreach (long F in S.Parent.FormatSeriesIds)
                    {
                        foreach (long Site in S.Parent.SiteSeriesIds)
                        {
                            // Site and Format are read from the object after it is built, so the
                            // checks below skip any id pair that yields no usable site or format.
                            SearchEngineInfo I = new SearchEngineInfo() { SiteSeriesId = Site, FormatSeriesId = F }; //Build Search Info Object
                            if (I.Site == null) //Make sure Site is valid
                                continue;

                            if (I.Site.IsDeprecated)
                                continue;

                            if (I.Format == null)
                                continue;

                            if (I.Format.IsDeprecated)
                                continue;

                            // Only pairs that pass every check are added and queued, so S.Searches
                            // holds exactly the searches queued in this run.
                            S.Searches.Add(I);

                            //Increment Search Counter
                            ((TelraRixApp)Application.Current).ProxyPort += 1;

                            //Perform The Search Associated With This Site/Format
                            QueueSearchItem(S, 1, parseTVInfo, I, ThreadPoolTypes.SearchThread, GCB);
                        }
                    }
                }
                else if (S.Parent.HowOften == HowOftens.Weekly)
                {
                    foreach (long F in S.Parent.FormatSeriesIds)
                    {
                        foreach (long site in S.Parent.SiteSeriesIds)
                        {
                            SearchEngineInfo Y = new SearchEngineInfo() { SiteSeriesId = site, FormatSeriesId = F };

                            if (Y.Site == null)
                                continue;

                            if (Y.Site.IsDeprecated)
                                continue;

                            if (Y.Format == null)
                                continue;

                            if (Y.Format.IsDeprecated)
                                continue;

                            // A Season above 9 skips any format whose GetFormat text fails this
                            // ContainsText test; the next check does the same for an Episode above
                            // 9.
                            if (S.Season > 9 && !MainWindow5.ContainsText(RoverWindow.GetFormat(Y.Format, 910, 933), TrackerData.DecodeString(1703544317), true, 813, 790))
                                continue;

                            if (S.Episode > 9 && !MainWindow5.ContainsText(RoverWindow.GetFormat(Y.Format, 136, 163), TrackerData.DecodeString6(2142990037), true, 38, 29))
                                continue;

                            // Any Season of 0 or more applies this further test, so a negative
                            // Season bypasses it.
                            if (S.Season > -1 && !MainWindow5.ContainsText(RoverWindow.GetFormat(Y.Format, 740, 719), TrackerData.DecryptString(747579812), true, 601, 610))
                                continue;

                            S.Searches.Add(Y);
                            ((TelraRixApp)Application.Current).ProxyPort += 1;
                            QueueSearchItem(S, 1, parseTVInfo, Y, ThreadPoolTypes.SearchThread, GCB);
                        }
                    }
                }
                else if (S.Parent.HowOften == HowOftens.Daily)
                {
                    foreach (long F in S.Parent.FormatSeriesIds)
                    {
                        foreach (long site in S.Parent.SiteSeriesIds)
                        {
                            SearchEngineInfo S1 = new SearchEngineInfo() { SiteSeriesId = site, FormatSeriesId = F };
                            if (S1.Site == null)
                                continue;

                            if (S1.Site.IsDeprecated)
                                continue;

                            if (S1.Format == null)
                                continue;

                            if (S1.Format.IsDeprecated)
                                continue;

                            S.Searches.Add(S1);

                            ((TelraRixApp)Application.Current).ProxyPort += 1;
                            QueueSearchItem(S, 1, parseTVInfo, S1, ThreadPoolTypes.SearchThread, GCB);
                        }
                    }
                }
            }

            // Runs in every branch after queuing, including when no search passed the checks.
            RefreshSearch(S);
        }

        /// <summary>
        /// worker is passed through to GetSearchURL, and ThreadPoolType picks the queue the request
        /// goes to.
        /// </summary>
        private static void QueueSearchItem(RoverSearch S, int worker, Boolean parseTV, SearchEngineInfo oInfo, ThreadPoolTypes ThreadPoolType, GetTorrentDataCallBack GCB)
        {
            FilterWorker filterWorker = new FilterWorker();
            filterWorker.roverSearch = S;
            filterWorker.engineInfo = oInfo;
            filterWorker.torrentDataCallback = GCB;
            // Without a running application this returns without calling the callback.
            if (Application.Current == null)
                return;

            filterWorker.searchSite = filterWorker.engineInfo.Site;
            filterWorker.formatEnding = filterWorker.engineInfo.Format;
            // A missing site still answers the callback with null data for this engine info
            // instead of queuing anything.
            if (filterWorker.searchSite == null)
            {
                if (filterWorker.torrentDataCallback != null)
                    filterWorker.torrentDataCallback(null, filterWorker.engineInfo, null);
                return;
            }

            //The site has no category for this search
            if (SearchFilterWindow.LookupCategoryCode(filterWorker.searchSite, filterWorker.roverSearch.Parent.Category, 350, 330) == TrackerData.DecodeString3(361327503))
            {
                // Raises a warning event naming the site and the parent's category, then answers
                // the callback with nulls just as for a missing site.
                DispatchEvent(new Event(9064, TrackerData.DecodeString3(361327502), EventLevels.Warning, TrackerData.DecryptString2(1140769479), String.Concat(TrackerData.DecodeString4(1906302444), HowOftenToVisibilityConverter.GetDefinitionName(filterWorker.searchSite, 758, 696), TrackerData.DecryptString4(481312252)), String.Concat(new string[] { TrackerData.DecryptString2(1140769327), filterWorker.roverSearch.Parent.Category, TrackerData.DecodeString(1703544194), HowOftenToVisibilityConverter.GetDefinitionName(filterWorker.searchSite, 260, 330), TrackerData.DecryptString3(1354512597) }), null, filterWorker.searchSite, filterWorker.formatEnding, null, null), false, false, true);

                if (filterWorker.torrentDataCallback != null)
                    filterWorker.torrentDataCallback(null, filterWorker.engineInfo, null);
                return;
            }

            // A limit of 0 or less means no limit; e.g. a limit of 5 with CurrentPage 6 throws,
            // while a limit of 0 never does.
            if (filterWorker.engineInfo.CurrentPage > CommentData.ReadSearchPageLimit(filterWorker.searchSite, 948, 902) && CommentData.ReadSearchPageLimit(filterWorker.searchSite, 87, 101) > 0)
            {
                int pageLimit = CommentData.ReadSearchPageLimit(filterWorker.searchSite, 152, 170);
                throw new Exception(String.Concat(TrackerData.DecryptString(747579813), pageLimit.ToString(), TrackerData.DecryptString2(1140769394)));
            }

            // Pages start at 1, so a CurrentPage of 0 or below is rejected.
            if (filterWorker.engineInfo.CurrentPage < 1)
                throw new Exception(TrackerData.DecryptString2(1140769324));

            filterWorker.query = SearchSiteExtensions.GetSearchURL(filterWorker.searchSite, filterWorker.roverSearch, filterWorker.engineInfo, worker);
            // A proxy is used only when ShouldUseProxy allows it for the site; the fetched source
            // goes to this worker's FilterTorrents, which holds the search, engine info and
            // callback set above.
            QueueSourceRequest(filterWorker.query, ShouldUseProxy(filterWorker.searchSite, 1) ? GetActiveProxy() : null, filterWorker.searchSite, true, 1, ThreadPoolType, new PostGetSource(filterWorker.FilterTorrents));
        }
    }
}
