/*
 * Classifies a search by age and by the state of its torrents, and picks torrents from its
 * results. The age properties compare the time since GetDateToUseForAgeCalcs against hour
 * thresholds from application settings. ForegroundColor and Timing test those states in a fixed
 * priority, so each search falls into exactly one bucket. The torrent pickers scan Torrents by
 * Points and filter on each torrent's IsFinished, while IsFinished on the search reports whether
 * any torrent has finished. BackCount counts the search engines whose paging values match.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows.Media;
using TelraRix.Extension;
namespace TelraRix
{
    public partial class RoverSearch : INotifyPropertyChanged
    {
        #region 
        /// <summary>
        /// Current means at least NewLessThanXHours old but under CurrentLessThanXHours old; with
        /// settings of 2 and 24, a search aged 5 hours is current and one aged 1 hour is not.
        /// </summary>
        public bool IsCurrent
        {
            get { return !IsFinished && ((DateTime.Now - GetDateToUseForAgeCalcs()) >= new TimeSpan(Properties.Settings.Default.NewLessThanXHours, 0, 0)) && ((DateTime.Now - GetDateToUseForAgeCalcs()) < new TimeSpan(Properties.Settings.Default.CurrentLessThanXHours, 0, 0)); }
        }

        /// <summary>
        /// Late is the half-open range from CurrentLessThanXHours up to LateLessThanXHours, so the
        /// current, late and very late ranges meet without overlapping when the settings increase
        /// in that order.
        /// </summary>
        public bool IsLate
        {
            get { return !IsFinished && ((DateTime.Now - GetDateToUseForAgeCalcs()) >= new TimeSpan(Properties.Settings.Default.CurrentLessThanXHours, 0, 0)&& (DateTime.Now - GetDateToUseForAgeCalcs()) < new TimeSpan(Properties.Settings.Default.LateLessThanXHours, 0, 0 )); }
        }

        /// <summary>
        /// Has no upper bound, but a finished search is never very late, however old it is.
        /// </summary>
        public bool IsVeryLate
        {
            get { return !IsFinished && ((DateTime.Now - GetDateToUseForAgeCalcs()) >= new TimeSpan(Properties.Settings.Default.LateLessThanXHours,0,0)); }
        }
        [XmlIgnore]
        public Color ForegroundColor
        {
            get 
            {
                // Finished and waiting outrank every age band, and very late is the fallback, so a
                // search that matches none of the earlier tests still gets a color.
                if (IsFinished)
                    return Properties.Settings.Default.ColorFinished.ToColor();
                if (IsWaiting)
                    return Properties.Settings.Default.ColorWaiting.ToColor();
                if (IsNew)
                    return Properties.Settings.Default.ColorNew.ToColor();
                if (IsCurrent)
                    return Properties.Settings.Default.ColorCurrent.ToColor();
                if (IsLate)
                    return Properties.Settings.Default.ColorLate.ToColor();
                return Properties.Settings.Default.ColorVeryLate.ToColor();
            }
        }
        [XmlIgnore]
        public Timings Timing
        {
            get
            {
                // Runs the same checks in the same order as ForegroundColor, so at a given moment
                // the color and the Timing value describe the same state.
                if (IsFinished)
                    return Timings.Finished;
                if (IsWaiting)
                    return Timings.Waiting;
                if (IsNew)
                    return Timings.New;
                if (IsCurrent)
                    return Timings.Current;
                if (IsLate)
                    return Timings.Late;
                return Timings.VeryLate;
            }
        }
        public TorrentData BestTorrent
        {
            get
            {
                // Gives null until StartupPointsFinished is true, and after that looks only at
                // finished torrents.
                if (!StartupPointsFinished)
                    return null;

                // Holds every finished torrent tied at the highest Points seen so far; a higher
                // score clears the list and an equal score joins it.
                List<TorrentData> allBestTorrents = new List<TorrentData>();
                if (Torrents != null && Torrents.Count > 0)
                {
                    foreach (TorrentData td in Torrents)
                    {
                        if (td.IsFinished == false)
                            continue;
                        else
                        {
                            if (allBestTorrents.Count < 1)
                            {
                                allBestTorrents.Add(td);
                            }
                            else
                            {
                                if (td.Points > allBestTorrents[0].Points)
                                {
                                    allBestTorrents.Clear();
                                    allBestTorrents.Add(td);
                                }
                                else if (td.Points == allBestTorrents[0].Points)
                                    allBestTorrents.Add(td);
                            }
                        }
                    }
                }

                if (allBestTorrents.Count >= 1)
                {
                    if (allBestTorrents.Count == 1)
                    {
                        return allBestTorrents[0];
                    }
                    else
                    {
                        // On a tie, the torrent with the most Seeders wins; because the comparison
                        // is strict, the earliest one wins when the seeder counts are also equal.
                        TorrentData bestTorrentWithSeeders = null;
                        foreach (TorrentData td in allBestTorrents)
                        {
                            if (bestTorrentWithSeeders == null)
                                bestTorrentWithSeeders = td;
                            else
                            {
                                if (td.Seeders > bestTorrentWithSeeders.Seeders)
                                    bestTorrentWithSeeders = td;
                            }
                        }

                        // Each read lowers by one the Points of every other tied torrent that is
                        // above zero, so scores and results change across reads. For example,
                        // three torrents at 5 points with 10, 30 and 30 seeders yield the second
                        // one and leave the others at 4, so the next read finds no tie and picks
                        // it directly.
                        foreach (TorrentData td in allBestTorrents)
                        {
                            if (td == bestTorrentWithSeeders)
                                continue;
                            if (td.Points > 0)
                            {
                                td.Points -= 1;
                            }
                        }

                        // In the tie case, a winner with zero or fewer Points gives no result,
                        // while a single leader is returned whatever its score.
                        if (bestTorrentWithSeeders.Points <= 0)
                            return null;
                        else
                            return bestTorrentWithSeeders;
                    }

                }
                return null;
            }
        }

        public TorrentData SecondBestTorrent
        {
            get
            {
                TorrentData bestTorrent = null;
                TorrentData secondBestTorrent = null;
                // Needs at least two torrents, because the second pick must differ from the first.
                if (Torrents != null && Torrents.Count > 1)
                {
                    foreach (TorrentData td in Torrents)
                    {
                        if (bestTorrent == null)
                        {
                            bestTorrent = td;
                        }
                        else if (td.Points > bestTorrent.Points && td.IsFinished != false)
                        {
                            bestTorrent = td;
                        }
                    }

                    // Takes the highest-scoring finished torrent that is not the best one and
                    // whose FileSizeLong differs from it, keeping the earliest on ties. With the
                    // best at 10 points, a same-size finished torrent at 8 is skipped and a
                    // different-size one at 6 is returned.
                    foreach (TorrentData td in Torrents)
                    {
                        if (secondBestTorrent != null && td.Points <= secondBestTorrent.Points)
                            continue;
                        if (td != bestTorrent && td.IsFinished != false && bestTorrent.FileSizeLong != td.FileSizeLong)
                        {
                            secondBestTorrent = td;
                        }
                    }
                }
                return secondBestTorrent;
            }
        }

        public TorrentData BestFinishedTorrent
        {
            get
            {
                // Picks the finished torrent with the most Points, keeping the earliest on ties,
                // and returns null when none has finished; unlike BestTorrent, it ignores
                // StartupPointsFinished and changes no scores.
                TorrentData bestFinishedTorrent = null;
                if (Torrents != null && Torrents.Count > 0)
                {
                    foreach (TorrentData td in Torrents)
                    {
                        if (td.IsFinished != true)
                            continue;
                        else
                        {
                            if (bestFinishedTorrent == null)
                                bestFinishedTorrent = td;
                            else
                            {
                                if (td.Points > bestFinishedTorrent.Points)
                                    bestFinishedTorrent = td;
                            }
                        }
                    }

                }
                return bestFinishedTorrent;
            }
        }

        public bool IsFinished
        {
            get
            {

                // The search counts as finished as soon as any one torrent has finished, while a
                // missing or empty list means not finished; the loop walks the indexes until it
                // finds a match or passes the end.
                if (Torrents != null && Torrents.Count > 0)
                {

                    int i = 0;
                    while(true)
                    {
                        if (Torrents[i].IsFinished== true)
                        {
                            return true;
                        }
                        else
                        {
                            ++i;
                            if (i >= Torrents.Count)
                                return false;
                        }
                    }
                }
                else
                {
                    return false;
                }
                
            }
        }
        #endregion

        /// <summary>
        /// XmlIgnore keeps this flag, which is backed by outState, out of the serialized search.
        /// </summary>
        [XmlIgnore]
        public bool IsOut
        {
            get { return outState; }
            set { outState = value; }
        }
        
        public int BackCount
        {
            get
            {
                // Copies Searches before counting; the List constructor throws on a null source,
                // so Searches must be set, and an empty copy gives 0.
                List<SearchEngineInfo> seiCollection = new List<SearchEngineInfo>(Searches);
                if (seiCollection == null || seiCollection.Count < 1)
                    return 0;
                else
                {
                    int backCount = 0;
                    // Counts the engines whose BackCount equals CurrentPage; for example, engines
                    // with back/page pairs of 2/2, 1/3 and 1/1 give 2.
                    foreach (SearchEngineInfo sei in seiCollection)
                    {
                        if (sei.BackCount == sei.CurrentPage)
                        {
                            backCount++;
                            continue;
                        }
                    }
                    return backCount;
                }
            }
        }
    }
}
