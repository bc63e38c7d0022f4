using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using Xunit;

namespace TelraRix.Tests
{
    // Of the results job only the choice of the best result runs under Mono: FilterTorrents,
    // MergeSearchResults and SelectScoredTorrents read Application.Current, and the age/date
    // parsers need a SearchSite (see the README). RoverSearch.UpdateBestTorrentFlags and
    // BestTorrent (RoverSearch.SearchText.cs, RoverSearch.BestTorrents.cs) rank the scored results.
    public class ResultParsingTests
    {
        // RoverSearch's constructor sets DateAdded, whose change notice reaches WPF code; the
        // search is made without it and holds only scored results.
        private static RoverSearch ScoredSearch(params TorrentData[] torrents)
        {
            var search = (RoverSearch)FormatterServices.GetUninitializedObject(typeof(RoverSearch));
            search.StartupPointsFinished = true;
            foreach (TorrentData torrent in torrents) search.Torrents.Add(torrent);
            return search;
        }

        private static TorrentData Result(int points, long seeders, bool banned = false)
        {
            var torrent = new TorrentData { Points = points, Seeders = seeders };
            if (banned) torrent.SetDateFinishedWithoutSave(DateTime.MaxValue);
            return torrent;
        }

        private static void UpdateBestTorrentFlags(RoverSearch search)
        {
            typeof(RoverSearch).GetMethod("UpdateBestTorrentFlags", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(search, null);
        }

        [Fact]
        public void HighestScoredResultThatIsNotBannedIsFlaggedBest()
        {
            TorrentData banned = Result(90, 50, banned: true), low = Result(10, 500), best = Result(40, 5);
            low.IsBestTorrent = true;
            RoverSearch search = ScoredSearch(banned, low, best);

            UpdateBestTorrentFlags(search);

            Assert.True(best.IsBestTorrent);
            Assert.False(low.IsBestTorrent);
            Assert.False(banned.IsBestTorrent);
        }

        [Fact]
        public void TieOnPointsGoesToMostSeedersAndCostsTheOthersOnePoint()
        {
            TorrentData few = Result(20, 3), many = Result(20, 80);
            RoverSearch search = ScoredSearch(few, many);

            Assert.Same(many, search.BestTorrent);
            Assert.Equal(19, few.Points);
            Assert.Equal(20, many.Points);
            // A tie at zero points has no best result; a lone result at zero still is one.
            Assert.Null(ScoredSearch(Result(0, 3), Result(0, 80)).BestTorrent);
            TorrentData lone = Result(0, 1);
            Assert.Same(lone, ScoredSearch(lone).BestTorrent);
        }

        [Fact]
        public void NothingIsFlaggedBeforeStartupScoringEnds()
        {
            TorrentData flagged = Result(5, 1), other = Result(50, 9);
            flagged.IsBestTorrent = true;
            RoverSearch search = ScoredSearch(flagged, other);
            search.StartupPointsFinished = false;

            UpdateBestTorrentFlags(search);

            Assert.Null(search.BestTorrent);
            Assert.True(flagged.IsBestTorrent);
            Assert.False(other.IsBestTorrent);
        }

        // UpdateTorrents hands the scores to UpdateTorrentsState.OnTorrentPointsReady
        // (RoverSearch.cs); the first scoring of a search ends startup scoring and flags its best.
        [Fact]
        public void FirstScoringOfASearchFlagsItsBestResult()
        {
            TorrentData low = Result(0, 1), high = Result(0, 1);
            RoverSearch search = ScoredSearch(low, high);
            search.StartupPointsFinished = false;
            Type stateType = typeof(RoverSearch).GetNestedType("UpdateTorrentsState", BindingFlags.NonPublic);
            object state = Activator.CreateInstance(stateType, true);
            stateType.GetField("Owner").SetValue(state, search);
            var scores = new List<GetTorrentPointStruct>
            {
                new GetTorrentPointStruct { Torrent = low, Points = 10 },
                new GetTorrentPointStruct { Torrent = high, Points = 30 },
            };

            stateType.GetMethod("OnTorrentPointsReady").Invoke(state, new object[] { scores });

            Assert.True(search.StartupPointsFinished);
            Assert.True(high.IsBestTorrent);
            Assert.False(low.IsBestTorrent);
        }
    }
}
