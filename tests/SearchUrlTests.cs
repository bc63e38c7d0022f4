using System.Collections.Generic;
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
    }
}
