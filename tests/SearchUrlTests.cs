using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using TelraRix.Extension;
using Xunit;

namespace TelraRix.Tests
{
    // SearchSiteExtensions.GetSearchURL and its proxy step PerformUrlDecoding cannot run under
    // Mono (SearchSite holds a WPF BitmapFrame; see the README). Their URL work is ParsePattern,
    // called here with the arguments they pass it.
    public class SearchUrlTests
    {
        [Fact]
        public void SearchPatternIsFilledFromTheRoverWithReplacementsAndEncoding()
        {
            var rover = new RoverData { Search = "the  wire s01", Category = "TV" };
            var replacements = new List<KVP<string, string>> { new KVP<string, string>("s01", "S01"), new KVP<string, string>(null, "x") };

            // GetSearchURL passes (rover, search, engine); the last two cannot be made under Mono,
            // so a null stands in. Then the site's replacements, its UrlEncodeSearch, and false:
            // unresolved placeholders stay for later steps.
            string url = "http://site.test/find?q={searchfixed}&c={Category}&ip={IP}"
                .ParsePattern(new List<object> { rover, null }, replacements, true, false);
            Assert.Equal("http://site.test/find?q=the%20wire%20S01&c=TV&ip={IP}", url);

            // The torrent URLs (GetDetailsURL and the like) pass true: unresolved ones go.
            Assert.Equal("http://site.test/t/", "http://site.test/t/{Nothing}".ParsePattern(new List<object> { rover }, null, true, true));
            // They pass (rover, search, torrent); the rover has a GUID too, and the torrent's fills
            // the link.
            rover.GUID = "rover1";
            Assert.Equal("http://site.test/t/t42", "http://site.test/t/{GUID}".ParsePattern(new List<object> { rover, null, new TorrentData { GUID = "t42" } }, null, true, true));
            Assert.Null("".ParsePattern(new List<object> { rover }, replacements, true, false));
        }

        [Fact]
        public void ProxyPatternWrapsTheAddressUnencoded()
        {
            // PerformUrlDecoding: the address is the only parameter; no replacements, no encoding.
            string wrapped = "http://proxy.test/browse.php?u={url}&b=4"
                .ParsePattern(new List<object> { "http://site.test/find?q=a%20b" }, null, false, false);
            Assert.Equal("http://proxy.test/browse.php?u=http://site.test/find?q=a%20b&b=4", wrapped);
        }

        // The search text a rover's episode adds (RoverSearch.GetSearch/GetFormat). The setters
        // of RoverSearch notify code that reaches WPF, so the episode is set on its fields.
        private static RoverSearch Episode(RoverData rover, int season, int episode, DateTime date)
        {
            var search = (RoverSearch)FormatterServices.GetUninitializedObject(typeof(RoverSearch));
            foreach (var field in new Dictionary<string, object> { { "m_Season", season }, { "m_Episode", episode }, { "m_EpisodeDate", date }, { "m_Parent", rover } })
                typeof(RoverSearch).GetField(field.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(search, field.Value);
            return search;
        }

        [Fact]
        public void EpisodeSearchTextFollowsTheRoverSchedule()
        {
            var weekly = new RoverData { Search = "the  wire", HowOften = HowOftens.Weekly };
            Assert.Equal("the wire S03E07", Episode(weekly, 3, 7, default(DateTime)).GetSearch(null));
            Assert.Equal("the wire 3x12", Episode(weekly, 3, 12, default(DateTime)).GetSearch("{s}x{ep}"));
            Assert.Equal("the wire 7", Episode(weekly, -1, 7, default(DateTime)).GetSearch("S{season}E{ep}"));
            Assert.Throws<Exception>(() => Episode(weekly, 12, 1, default(DateTime)).GetSearch("{s}x{ep}"));

            var daily = new RoverData { Search = "news", HowOften = HowOftens.Daily };
            Assert.Equal("news 2024.03.05", Episode(daily, 0, 0, new DateTime(2024, 3, 5)).GetSearch(null));
            Assert.Equal("news 2024.03.15", Episode(daily, 0, 0, new DateTime(2024, 3, 15)).GetSearch(null));
            Assert.Throws<Exception>(() => Episode(daily, 0, 0, new DateTime(2024, 3, 15)).GetSearch("{d}/{M}/{y}"));
            Assert.Equal("news 5/3/2024", Episode(daily, 0, 0, new DateTime(2024, 3, 5)).GetSearch("{d}/{M}/{y}"));
            Assert.Throws<Exception>(() => Episode(daily, 0, 0, new DateTime(2024, 11, 5)).GetSearch("{M}.{dd}"));

            var once = new RoverData { Search = "film", HowOften = HowOftens.Once };
            Assert.Equal("film 1080p", Episode(once, 0, 0, default(DateTime)).GetSearch("1080p"));
            Assert.Equal("film", Episode(once, 0, 0, default(DateTime)).GetSearch("{none}"));
        }
    }
}
