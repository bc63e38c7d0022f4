using System;
using System.Collections.Generic;
using TelraRix.Extension;
using System.Text.RegularExpressions;
using System.Windows.Media.Imaging;

namespace TelraRix.Definition
{
    /// <summary>
    /// SearchSite object holds information to parse/search down a given search site.
    /// </summary>
    [Serializable]
    public class SearchSite : DefinitionBase
    {
        public PrivacyTypes PrivacyType { get; set; }   // Let users have this.
        public string Username { get; set; }            // Let users have this.
        public string Password { get; set; }            // Let users have this.

        /// <summary>
        /// List of KVP that are used to replace certain characters in a form key=>value.
        /// </summary>
        public List<KVP<string, string>> SearchReplacementStrings { get; set; }

        /// <summary>
        /// List of KVP; key=>regex captures value=>replacementValue. Every replacementValue will have a ',' appended to the end. Then it will remove the last ',' at the end of the string.
        /// </summary>
        public List<KVP<string, string>> RgxErrors { get; set; }

        /// <summary>
        /// List of KVP with a string for find (represents a URL string to search for in a webpage) and a string for replace (an IP to use instead).
        /// </summary>
        public List<KVP<string, string>> URLToIP { get; set; }

        /// <summary>
        /// Starting pages for search.
        /// </summary>
        public bool IsSearchPage0Based { get; set; }

        /// <summary>
        /// Starting pages for comment pages.
        /// </summary>
        public bool IsCommentPage0Based { get; set; }

        /// <summary>
        /// Maximun search pages to allow before giving up on a search decrements. So PageLimit = 5 means it will search 5 pages, 4 pages, 3 pages, 2 pages, 1 pages, then 0 pages. * indicates there is no limit (good for Gnutella sites).
        /// </summary>
        public int SearchPageLimit { get; set; }
        public int ResultsPerPage { get; set; }

        // Pages
        /// <summary>
        /// Signifies if the search for a Plugin should replace all '.' like spaces with the PluginSite.SpaceReplacement value.
        /// </summary>
        public bool UrlEncodeSearch { get; set; }

        /// <summary>
        /// Used by Less search site. This URL will be loaded up to confirm signed in status.
        /// </summary>
        public string HomePageURL { get; set; }

        /// <summary>
        /// True if the site is not accessible to users outside the US.
        /// </summary>
        public bool FilteredInUS { get; set; }

        /// <summary>
        /// True if the user is asked to keep the search string as anonymous (some trackers will mark as inactive when a downloader is identified with a torrent).
        /// </summary>
        public bool AnonymouseAlways { get; set; }

        /// <summary>
        /// Use IP in replacement of the base URL.
        /// </summary>
        public bool UseIP { get; set; }

        /// <summary>
        /// If set, will use this time offset instead of detecting site offset from the given pages.
        /// </summary>
        public bool UseExplicitUtcOffset { get; set; }
        /// <summary>
        /// UtcOffsetString below is the form that round-trips as text. A zero offset reads out as
        /// null, and a null value sets the offset back to zero.
        /// </summary>
        public TimeSpan UtcOffset { get; set; }
        public string UtcOffsetString
        {
            get
            {
                if (this.UtcOffset != default(TimeSpan))
                {
                    return this.UtcOffset.ToString();
                }
                else { return null; }
            }

            set
            {
                // Throws FormatException on text TimeSpan cannot parse.
                this.UtcOffset = (value != null ? TimeSpan.Parse(value) : new TimeSpan());
            }
        }

        /// <summary>
        /// True if it's detectable if a site had no results found in a search.
        /// </summary>
        public bool NoResults404 { get; set; }

        /// <summary>
        /// True if the site is 0ms from an ISP. This options is used to connect to BitTorrent search engines locally.
        /// </summary>
        public bool CanPing { get; set; }

        // URL Patterns
        /// <summary>
        /// Search URL for search engines.
        /// </summary>
        public string SearchURLPattern { get; set; }

        /// <summary>
        /// Valid search pages are counted whole number starting from 0. pageMultiplier is used to multiply that number in the search URL.
        /// </summary>
        public int PageMultiplier { get; set; }
        // End Page Properties

        // Categories
        /// <summary>
        /// These values will be used to replace the ! character. Unsupported values will be replaced with "" instead.
        /// </summary>
        public string AnyAll { get; set; }
        public string Music { get; set; }
        public string Movies { get; set; }
        public string TV { get; set; }
        public string Games { get; set; }
        public string Applications { get; set; }
        public string Pictures { get; set; }
        public string Audio { get; set; }
        public string MusicVideos { get; set; }
        public string Anime { get; set; }
        public string Comics { get; set; }
        public string Books { get; set; }
        public string Porn { get; set; }
        // End Category Properties

        // URLs used with a combination of given values to destinguish unique values of each type.
        /// <summary>
        /// Pattern to match for downloading the torrent file.
        /// </summary>
        public string DownloadPageURLPattern { get; set; }
        public string DetailsURLPattern { get; set; }
        public string FilesURLPattern { get; set; }
        public string TrackersURLPattern { get; set; }
        public string UploaderCommentURLPattern { get; set; }
        public string CommentsURLPattern { get; set; }

        // Used to match parts from the search results http page to values in ReleaseBase.
        /// <summary>
        /// Regex with captures, used to match items in the results of a search before refering back to this for details.
        /// </summary>
        public string RgxResult { get; set; }

        /// <summary>
        /// Captures: Name, FileCount, ImagePath, Description
        /// </summary>
        public string RgxDetails { get; set; }

        /// <summary>
        /// Capture: Files
        /// </summary>
        public string RgxFile { get; set; }

        /// <summary>
        /// Captures: Tracker
        /// </summary>
        public string RgxTracker { get; set; }

        /// <summary>
        /// Captures: Comment
        /// </summary>
        public string RgxUploaderComment { get; set; }

        /// <summary>
        /// Captures: Comment
        /// </summary>
        public string RgxComment { get; set; }

        /// <summary>
        /// Captures: Reference
        /// </summary>
        public string RgxCommentReference { get; set; }

        /// <summary>
        /// Captures: Category, Seeders, Leechers, AddedDate, Age, Size, Downloads, Health, Traders, Language, Quality, Type, Download, DownloadData, ReleaseGroup, Hash, Source
        /// </summary>
        public string RgxDownload { get; set; }

        /// <summary>
        /// Regex to match a picture that replaces Files and Comments if it exists with Comments within Details.Description (if that exists).
        /// </summary>
        public string RgxCensored { get; set; }

        /// <summary>
        /// Regex to match against Download.Downloaded to determine if a site is locked.
        /// </summary>
        public string RgxLocked { get; set; }
        public bool AnyCaptureInRgxLockedIsLocked { get; set; }
        public string LockedValue { get; set; }

        /// <summary>
        /// If this regex is set. Check for this regex on the first page and get the value from the matched replace "". And speed up searches.
        /// </summary>
        public string RgxPaging { get; set; }
        // For Details:
        public string RgxDateFormat { get; set; }    // This regex is override for regular parsing in case of tight spaces. _ is always replaced with -.
        public string RgxAgeFormat { get; set; }     // This regex is override for regular parsing in case of tight spaces. _ is always replaced with -.
        // End Capture Properties

        /// <summary>
        /// Properties used to generate a search string from the searchbox to be used in the SearchURLPattern.
        /// </summary>
        public string Required { get; set; }
        public string More { get; set; }
        public string Less { get; set; }
        public string Noise { get; set; }
        public string Not { get; set; }
        public string Or { get; set; }
        public string And { get; set; }
        public string BeginPhrase { get; set; }
        public string EndPhrase { get; set; }
        public string BeginGroup { get; set; }
        public string EndGroup { get; set; }
        public string Wildcard { get; set; }
        public string AnyChar { get; set; }
        // End Search Properties

        /// <summary>
        /// Used to determine what properties should be used to check with MTR's when searching a site. If null, site MTR's will be chosen.
        /// </summary>
        public List<string> DownloadPrerequisitesProperties { get; set; }

        /// <summary>
        /// Icon for site.
        /// </summary>
        private string m_IconString = null;
        [NonSerialized()]
        private BitmapFrame m_Icon;
        public string IconString
        {
            get { return this.m_IconString; }
            set
            {
                this.m_IconString = value;
                // Setting the string also decodes the icon right away. The BitmapFrame field is
                // marked NonSerialized, so after binary deserialization Icon stays null until
                // IconString is set again.
                this.m_Icon = TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(value);
            }
        }
        public BitmapFrame Icon { get { return this.m_Icon; } }

        /// <summary>
        /// Icon for site details.
        /// </summary>
        private string m_DetailsIconString = null;
        [NonSerialized()]
        private BitmapFrame m_DetailsIcon;
        public string DetailsIconString
        {
            get { return this.m_DetailsIconString; }
            set
            {
                this.m_DetailsIconString = value;
                this.m_DetailsIcon = TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(value);
            }
        }
        public BitmapFrame DetailsIcon { get { return this.m_DetailsIcon; } }

        /// <summary>
        /// Gets the value that should be used to search a site with based on the given category.
        /// </summary>
        /// <param name="category">One of the string representations of the enum SearchCategories.</param>
        public string GetCategoryCode(string category)
        {
            string ret = null;
            // "Any/All" returns AnyAll directly, so the fallback below never applies to it. Labels
            // must match SearchCategories text exactly and are case-sensitive.
            if (category == "Any/All") { return this.AnyAll; }
            else if (category == "Music") { ret = this.Music; }
            else if (category == "Movies") { ret = this.Movies; }
            else if (category == "TV") { ret = this.TV; }
            else if (category == "Games") { ret = this.Games; }
            else if (category == "Applications") { ret = this.Applications; }
            else if (category == "Pictures") { ret = this.Pictures; }
            else if (category == "Audio") { ret = this.Audio; }
            else if (category == "Music Videos") { ret = this.MusicVideos; }
            else if (category == "Anime") { ret = this.Anime; }
            else if (category == "Comics") { ret = this.Comics; }
            else if (category == "Books") { ret = this.Books; }
            else if (category == "Porn") { ret = this.Porn; }

            // Any unknown label, empty code or the literal "UNSUPPORTED" falls back to AnyAll,
            // which may itself be null.
            if (string.IsNullOrEmpty(ret) || ret == "UNSUPPORTED") { return this.AnyAll; }
            return ret;
        }

        /// <summary>
        /// Returns the torrent providers UrlEncoded value.
        /// </summary>
        public string PerformUrlEncodeRedirect(string input)
        {
            if (string.IsNullOrEmpty(input) || !input.Contains("?") || !input.Contains("http://") || input.LastIndexOf("http://") < input.IndexOf('?')) { return input; }
            var front = input.Substring(0, input.LastIndexOf("http://"));
            var back = input.Substring(input.LastIndexOf("http://"));
            // Replacements run after encoding, so their keys must match the encoded text, not the
            // raw text.
            back = this.PerformSearchReplacements(back.UrlEncode());
            return front + back;
        }

        /// <summary>
        /// Returns true if an input contains an error.
        /// </summary>
        public bool ContainsError(string input)
        {
            // Empty input throws instead of returning false, so callers must check for empty text
            // first.
            if (string.IsNullOrEmpty(input)) { throw new Exception("input cannot be null or empty string."); }
            if (this.RgxErrors == null || this.RgxErrors.Count < 1) { return false; }
            foreach (var error in this.RgxErrors)
            {
                // Only each Key is used as the pattern; Value is ignored here.
                // IgnorePatternWhitespace means literal spaces and '#' in a pattern must be
                // escaped. Patterns are compiled on each call, and a malformed one throws
                // ArgumentException.
                if (Regex.IsMatch(
                    input,
                    error.Key,
                    RegexOptions.IgnoreCase
                    | RegexOptions.Multiline
                    | RegexOptions.IgnorePatternWhitespace
                    | RegexOptions.CultureInvariant))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a string with all manor of changes made.
        /// </summary>
        private string PerformSearchReplacements(string input)
        {
            if (string.IsNullOrEmpty(input) || this.SearchReplacementStrings == null || this.SearchReplacementStrings.Count < 1) { return input; }
            foreach (var kvp in this.SearchReplacementStrings)
            {
                // Replacements are applied in list order, so a later key can match text produced
                // by an earlier one. A null value removes the key. A null or empty key makes
                // String.Replace throw.
                input = input.Replace(kvp.Key, kvp.Value == null ? "" : kvp.Value);
            }
            return input;
        }

        /// <summary>
        /// Converts the object TimeSpan into a DateTime.
        /// </summary>
        public DateTime ConvertTimespanToDateTime(TimeSpan input)
        {
            // The input is an age, so this subtracts it from now in local time.
            var ret = DateTime.Now - input;     // Hours and Minutes and Seconds greater than 0
            // If the Hours, Minutes, Seconds are 0 then assume it's a date and return a DateTime with the Date value set to it.
            if (input.Hours == 0 && input.Minutes == 0 && input.Seconds == 0) { ret = new DateTime(ret.Year, ret.Month, ret.Day); }
            return ret;
        }
    }
}
