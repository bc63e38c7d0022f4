/*
 * Builds the URLs a search site needs from its configured patterns, and turns the age and date
 * texts that sites return into DateTime values. Each URL builder fills a parameter list with the
 * objects the pattern may reference and expands the site's pattern through ParsePattern. An empty
 * result returns null. Otherwise the URL goes through one rewriting chain: proxy wrapping, proxy
 * host to IP, site host to IP, then the Google domain setting. Age parsing either sums named regex
 * groups or walks repeated value/unit captures, and date parsing tries the culture's parser before
 * the site regex. Parse failures dispatch debug events and return default(DateTime).
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;
using Views;

namespace TelraRix {
    public static class SearchSiteExtensions
    {
        /// <summary>
        /// Builds the search URL for one search, whose pattern sees the search's parent, the search
        /// and the engine info. Unlike the torrent URL builders, it passes false as ParsePattern's
        /// last argument. It also applies PerformUrlEncodeRedirect after the rewriting chain, so
        /// that step sees the proxied and host-substituted URL.
        /// </summary>
        public static string GetSearchURL(this SearchSite site, RoverSearch search, SearchEngineInfo sei, int pass)
        {
            List<object> parameters = new List<object>();
            parameters.Add(search.Parent);
            parameters.Add(search);
            parameters.Add(sei);
            string url = site.SearchURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                false);
            // A null or empty expansion returns null before any rewriting, so callers must check
            // the result for null.
            if (string.IsNullOrEmpty(url))
                return null;
            // pass is forwarded to AppActions.ShouldUseProxy, so the same search can give a direct
            // URL on one pass and a proxied one on another.
            url = PerformSearchEngineDecoding(site, url, pass);
            url = site.PerformUrlEncodeRedirect(url);
            return url;
        }

        /// <summary>
        /// The download page pattern sees only the torrent's parent and the torrent, one level less
        /// than the other torrent builders, so grandparent placeholders are not available here.
        /// </summary>
        public static string GetDownloadPageURL(this SearchSite site, TorrentData torrent, int pass)
        {
            List<object> parameters = new List<object>();
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            string url = site.DownloadPageURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        /// <summary>
        /// torrent.Parent must be non-null, because its Parent is read while the list is built,
        /// before ParsePattern runs.
        /// </summary>
        public static string GetDetailsURL(this SearchSite site, TorrentData torrent, int pass)
        {
            List<object> parameters = new List<object>();
            // Parameters are passed from the outermost object to the torrent, and the pattern's
            // placeholders are resolved against this list, the torrent's properties first.
            parameters.Add(torrent.Parent.Parent);
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            string url = site.DetailsURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        /// <summary>
        /// Same three-level parameter list and rewriting as the details URL; only the pattern
        /// differs.
        /// </summary>
        public static string GetFilesURL(this SearchSite site, TorrentData torrent, int pass)
        {
            List<object> parameters = new List<object>();
            parameters.Add(torrent.Parent.Parent);
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            string url = site.FilesURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        /// <summary>
        /// Same three-level parameter list and rewriting as the details URL, using
        /// TrackersURLPattern.
        /// </summary>
        public static string GetTrackersURL(this SearchSite site, TorrentData torrent, int pass)
        {
            List<object> parameters = new List<object>();
            parameters.Add(torrent.Parent.Parent);
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            string url = site.TrackersURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        /// <summary>
        /// Returns a URL built from UploaderCommentURLPattern, with the same three-level parameters
        /// as the other torrent builders.
        /// </summary>
        public static string GetUploaderComment(this SearchSite site, TorrentData torrent, int pass)
        {
            List<object> parameters = new List<object>();
            parameters.Add(torrent.Parent.Parent);
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            string url = site.UploaderCommentURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        public static string GetCommentsURL(this SearchSite site, TorrentData torrent, int pass, int page)
        {
            List<object> parameters = new List<object>();
            parameters.Add(torrent.Parent.Parent);
            parameters.Add(torrent.Parent);
            parameters.Add(torrent);
            // PageHelper goes in last, so a page placeholder in CommentsURLPattern resolves to the
            // requested page and one torrent yields one URL per page.
            parameters.Add(new PageHelper { Page = page });
            string url = site.CommentsURLPattern.ParsePattern(parameters,
                site.SearchReplacementStrings,
                site.UrlEncodeSearch,
                true);
            if (string.IsNullOrEmpty(url))
                return null;
            url = PerformSearchEngineDecoding(site, url, pass);
            return url;
        }

        private static string PerformSearchEngineDecoding(this SearchSite site, string url, int pass)
        {
            url = site.PerformUrlDecoding(url, pass);
            url = site.PerformUrlToIp(url);
            url = site.PerformURLToIP(url);
            url = url.SafeReplace("google.com", "www." + Settings.Default.GoogleDomain, true);
            return url;
        }

        /// <summary>
        /// Swaps the active proxy's base URL for its IP only when a proxy is active, UseProxyIp is
        /// on and BaseUrlIp is set; any missing condition returns the URL unchanged.
        /// </summary>
        private static string PerformUrlToIp(this SearchSite site, string url)
        {
            ProxySite proxy = AppActions.GetActiveProxy();
            if (proxy == null)
                return url;
            if (!Settings.Default.UseProxyIp)
                return url;
            if (string.IsNullOrEmpty(proxy.BaseUrlIp))
                return url;
            // When the base URL is found, the whole URL is lowercased along with the replacement,
            // not only its host part.
            if (url.SafeToLower().SafeContains(proxy.BaseUrl, true))
                url = url.SafeToLower().SafeReplace(proxy.BaseUrl.SafeToLower(), proxy.BaseUrlIp.SafeToLower(), true);
            return url;
        }

        /// <summary>
        /// Substitutes site host names with the values in URLToIP when either the global
        /// UseSearchEngineIP setting or the site's own UseIP flag is set.
        /// </summary>
        public static string PerformURLToIP(this SearchSite site, string input)
        {
            if (!Settings.Default.UseSearchEngineIP && !site.UseIP)
                return input;
            if (site.URLToIP == null || site.URLToIP.Count <= 0)
                return input;
            foreach (KVP<string, string> kvp in site.URLToIP)
            {
                if (input.SafeToLower().SafeContains("http://" + kvp.Key + "/", true))
                    input = input.SafeToLower().SafeReplace(
                        "http://" + kvp.Key.SafeToLower() + "/",
                        "http://" + kvp.Value.SafeToLower() + "/", true);
            }
            return input;
        }

        /// <summary>
        /// Wraps the target URL in the active proxy's UrlPattern when a proxy exists and
        /// ShouldUseProxy approves this site and pass; otherwise it returns the URL as it came in.
        /// </summary>
        private static string PerformUrlDecoding(this SearchSite site, string urlToEncode, int pass)
        {
            ProxySite proxy = AppActions.GetActiveProxy();
            if (proxy == null)
                return urlToEncode;
            if (!AppActions.ShouldUseProxy(site, pass))
                return urlToEncode;
            string pattern;
            // With UseProxyIp on and an IP configured, the proxy's base URL inside its own pattern
            // is swapped for the IP before expansion, so the wrapped URL points at the proxy's IP.
            if (Settings.Default.UseProxyIp && !string.IsNullOrEmpty(proxy.BaseUrlIp))
                pattern = proxy.UrlPattern.SafeReplace(proxy.BaseUrl, proxy.BaseUrlIp, true);
            else
                pattern = proxy.UrlPattern;
            // The target URL is the only parameter, with no replacement strings and both flags
            // false, so the pattern's placeholder resolves against that URL alone.
            return pattern.ParsePattern(new List<object>() { urlToEncode },
                (List<KVP<string, string>>)null,
                false,
                false);
        }

        /// <summary>
        /// Converts a relative age text into a DateTime through ConvertTimespanToDateTime. It tries
        /// three routes in order: a plain TimeSpan string, repeated age/agevalue/ageunit captures,
        /// and separate named component groups. Any failure yields default(DateTime).
        /// </summary>
        public static DateTime ParseAgeToDate(this SearchSite site, string input)
        {
            // HTML is cleaned first, so markup around the age text cannot stop TimeSpan.TryParse
            // or the regex from matching.
            input = input.SafeCleanHtmlReturnTags();
            if (string.IsNullOrEmpty(input))
                return default(DateTime);
            TimeSpan ageOfTimeSpan;
            // Text such as "1.02:30:00" parses directly as 1 day 2 hours 30 minutes and never
            // reaches the site regex.
            if (TimeSpan.TryParse(input, out ageOfTimeSpan))
                return site.ConvertTimespanToDateTime(ageOfTimeSpan);
            // Without a site age regex there is nothing left to try, so a debug event records the
            // text and the default date is returned.
            if (string.IsNullOrEmpty(site.RgxAgeFormat))
            {
                AppActions.DispatchEvent(new Event(6004, "No age regex", EventLevels.Debug, "Parser",
                    null, null, null, null, null, null,
                    "No age regex to parse the string : " + input), true, false, true);
                return default(DateTime);
            }
            // IgnorePatternWhitespace makes literal spaces in RgxAgeFormat insignificant, so site
            // patterns must match spaces with \s or an escape.
            Regex ageRegex = new Regex(site.RgxAgeFormat,
                RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            Match timeMatch = ageRegex.Match(input);
            if (!timeMatch.Success)
                return default(DateTime);
            if (string.IsNullOrEmpty(timeMatch.Value))
                return default(DateTime);
            try
            {
                // A non-empty "age" group selects the capture-list route; otherwise the single
                // named component groups below are read.
                int listGroup = ageRegex.GroupNumberFromName("age");
                if (listGroup != -1 && !string.IsNullOrEmpty(timeMatch.Groups[listGroup].Value))
                    return site.ParseAgeCaptures(ageRegex, timeMatch, input);

                // Each component is 0 when its group is absent from the pattern or empty in the
                // match, so a pattern need only define the groups its site uses.
                double seconds = ReadAgeComponent(ageRegex, timeMatch, "seconds");
                double minutes = ReadAgeComponent(ageRegex, timeMatch, "minutes");
                double hours = ReadAgeComponent(ageRegex, timeMatch, "hours");
                double days = ReadAgeComponent(ageRegex, timeMatch, "days");
                double weeks = ReadAgeComponent(ageRegex, timeMatch, "weeks");
                double months = ReadAgeComponent(ageRegex, timeMatch, "months");
                double years = ReadAgeComponent(ageRegex, timeMatch, "years");

                // The components are added to default(DateTime) and the base is subtracted again,
                // which turns the sum into a TimeSpan. For example, hours 2, days 1 and weeks 1
                // give 8 days 2 hours. Months and years become days through fixed factors, so 1
                // month adds about 30.44 days.
                DateTime ageDate = default(DateTime);
                ageDate = ageDate.AddSeconds(seconds);
                ageDate = ageDate.AddMinutes(minutes);
                ageDate = ageDate.AddHours(hours);
                ageDate = ageDate.AddDays(days);
                ageDate = ageDate.AddDays(weeks * 7d);
                ageDate = ageDate.AddDays(months * 30.436666666666667);
                ageDate = ageDate.AddDays(years * 365.24);
                return site.ConvertTimespanToDateTime(ageDate - default(DateTime));
            }
            catch (Exception ex)
            {
                AppActions.DispatchEvent(new Event(6003, "Unable to parse torrent age", EventLevels.Debug, "Parser",
                    null, null, ex, null, null, null,
                    "Unable to parse timespan using string : " + input), true, false, true);
                return default(DateTime);
            }
        }

        /// <summary>
        /// Reads one named group as a number. It returns 0 when the pattern lacks the group or the
        /// match left it empty; SafeToDouble decides what unreadable text becomes.
        /// </summary>
        private static double ReadAgeComponent(Regex ageRegex, Match timeMatch, string groupName)
        {
            int groupNumber = ageRegex.GroupNumberFromName(groupName);
            if (groupNumber == -1)
                return 0d;
            if (string.IsNullOrEmpty(timeMatch.Groups[groupNumber].Value))
                return 0d;
            return timeMatch.Groups[groupNumber].Value.SafeCleanHtmlReturnTags().SafeToDouble();
        }

        /// <summary>
        /// Sums repeated value/unit captures, such as "2 h 15 min", into one TimeSpan. The age,
        /// agevalue and ageunit captures are read at the same index, so the pattern must capture
        /// agevalue and ageunit at least as often as age. One unknown unit aborts the whole parse
        /// with default(DateTime).
        /// </summary>
        private static DateTime ParseAgeCaptures(this SearchSite site, Regex ageRegex, Match timeMatch, string input)
        {
            TimeSpan age = default(TimeSpan);
            for (int index = 0; index < timeMatch.Groups[ageRegex.GroupNumberFromName("age")].Captures.Count; index++)
            {
                double number = timeMatch.Groups[ageRegex.GroupNumberFromName("agevalue")].Captures[index].Value
                    .SafeCleanHtmlReturnTags().SafeToDouble();
                string ageString = timeMatch.Groups[ageRegex.GroupNumberFromName("ageunit")].Captures[index].Value
                    .SafeCleanHtmlReturnTags();
                // Units are lowercased before IsAnyOf, which compares exactly; English and German
                // unit words are both listed.
                string unit = ageString.SafeToLower();
                // The number is formatted with Statics.culture and split at '.', so the fraction
                // branches below run only when that text contains a '.'.
                string value = number.ToString(Statics.culture);
                int dot = value.IndexOf('.');

                if (IsAnyOf(unit, "s", "sec", "secs", "second", "seconds", "sekunden"))
                {
                    // The fraction text, read by SafeToDouble and multiplied by 1000, becomes
                    // milliseconds; a fraction read as 0.25 gives 250 ms.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int secondsFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int millisecondsFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 1000d);
                        age += new TimeSpan(0, 0, 0, secondsFromNow, millisecondsFromNow);
                    }
                    age += new TimeSpan(0, 0, 0, value.SafeToInt32(), 0);
                }
                else if (IsAnyOf(unit, "min", "mins", "minute", "minutes"))
                {
                    // The fraction times 60 becomes seconds; 0.5 gives 30 s.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int minutesFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int secondsFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d);
                        age += new TimeSpan(0, 0, minutesFromNow, secondsFromNow);
                    }
                    age += new TimeSpan(0, 0, value.SafeToInt32(), 0, 0);
                }
                else if (IsAnyOf(unit, "h", "hr", "hrs", "hour", "hours", "stunden"))
                {
                    // The fraction times 60 becomes minutes; 0.5 gives 30 minutes.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int hoursFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int minutesFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d);
                        age += new TimeSpan(0, hoursFromNow, minutesFromNow, 0);
                    }
                    age += new TimeSpan(0, value.SafeToInt32(), 0, 0, 0);
                }
                else if (IsAnyOf(unit, "d", "day", "days", "tage"))
                {
                    // The fraction times 1440 becomes minutes; 0.25 gives 360 minutes, that is 6
                    // hours.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int daysFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int minutesFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d * 24d);
                        age += new TimeSpan(daysFromNow, 0, minutesFromNow, 0);
                    }
                    age += new TimeSpan(value.SafeToInt32(), 0, 0, 0, 0);
                }
                else if (IsAnyOf(unit, "w", "wk", "wks", "week", "weeks", "wochen"))
                {
                    // Whole weeks become 7 days each, and the fraction times 10080 becomes
                    // minutes, so 0.5 gives 5040.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int weeksFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int minutesFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d * 24d * 7d);
                        age += new TimeSpan(weeksFromNow * 7, 0, minutesFromNow, 0);
                    }
                    age += new TimeSpan(value.SafeToInt32() * 7, 0, 0, 0, 0);
                }
                else if (IsAnyOf(unit, "mo", "mon", "month", "months", "monate"))
                {
                    // Whole months become days through the factor, rounded, so 1 month is 30 days.
                    // A fraction of 0.5 gives 0.5 × 1440 × 30.4367 = 21914.4, rounded to 21914
                    // minutes. Without a fraction the value is scaled the same way, so 2 months
                    // become 60.87, rounded to 61 days.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int monthsFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int minutesFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d * 24d * 30.436666666666667);
                        age += new TimeSpan(ToRoundedInt(Convert.ToDouble(monthsFromNow) * 30.436666666666667), 0, minutesFromNow, 0);
                    }
                    else
                        age += new TimeSpan(ToRoundedInt(value.SafeToDouble() * 30.436666666666667), 0, 0, 0, 0);
                }
                else if (IsAnyOf(unit, "y", "yr", "yrs", "year", "years", "jahre"))
                {
                    // Whole years are 365.24 days each, rounded, so 1 year is 365 days and 2 years
                    // are 730. A fraction of 0.5 gives 0.5 × 1440 × 365.24 = 262972.8, rounded to
                    // 262973 minutes.
                    if (dot != -1)
                    {
                        string whole = value.Substring(0, dot);
                        string fraction = value.Substring(dot);
                        int yearsFromNow = string.IsNullOrEmpty(whole) ? 0 : whole.SafeToInt32();
                        int minutesFromNow = string.IsNullOrEmpty(fraction) ? 0 : ToRoundedInt(fraction.SafeToDouble() * 60d * 24d * 365.24);
                        age += new TimeSpan(ToRoundedInt(Convert.ToDouble(yearsFromNow) * 365.24), 0, minutesFromNow, 0);
                    }
                    else
                        age += new TimeSpan(ToRoundedInt(value.SafeToDouble() * 365.24), 0, 0, 0, 0);
                }
                else
                {
                    // The event carries the input, the number and the unit text, which shows which
                    // unit word the lists above did not accept.
                    AppActions.DispatchEvent(new Event(6002, "Unknown age unit", EventLevels.Debug, "Unable to parse the age unit",
                        null, null, null, null, null, null,
                        "Unknown age unit in string : " + input + ", value : " + number + ", unit : " + ageString), true, false, true);
                    return default(DateTime);
                }
            }
            return site.ConvertTimespanToDateTime(age);
        }

        /// <summary>
        /// Exact, case-sensitive string comparison, so callers lowercase the text first. An empty
        /// candidate list returns false.
        /// </summary>
        private static bool IsAnyOf(string text, params string[] candidates)
        {
            foreach (string candidate in candidates)
            {
                if (text == candidate)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Math.Round defaults to rounding halves to even, so 2.5 becomes 2 and 3.5 becomes 4. The
        /// result passes through a string into SafeToInt32.
        /// </summary>
        private static int ToRoundedInt(double value)
        {
            return Math.Round(value).ToString().SafeToInt32();
        }

        /// <summary>
        /// Reads an absolute date from site text. The cleaned text goes first to DateTime.TryParse,
        /// then to RgxDateFormat with its named groups recenttime, month, day, year and dateabbrv.
        /// If neither yields a date, a debug event is sent and default(DateTime) is returned.
        /// </summary>
        public static DateTime ParseDate(this SearchSite site, string input)
        {
            input = input.SafeCleanHtmlReturnTags();
            if (string.IsNullOrEmpty(input))
                return default(DateTime);
            DateTime localTorrentDate;
            // The current culture's parser is tried first, so a site date that the local culture
            // can read never reaches RgxDateFormat.
            if (DateTime.TryParse(input, out localTorrentDate))
                return localTorrentDate;
            if (!string.IsNullOrEmpty(site.RgxDateFormat))
            {
                Regex ageRegex = new Regex(site.RgxDateFormat,
                    RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
                MatchCollection matchCollection = ageRegex.Matches(input);
                Match timeMatch = null;
                // When the pattern matches several times the last match is used; no match returns
                // the default date.
                if (matchCollection.Count > 1)
                    timeMatch = matchCollection[matchCollection.Count - 1];
                else if (matchCollection.Count > 0)
                    timeMatch = matchCollection[0];
                if (timeMatch == null)
                    return default(DateTime);
                if (string.IsNullOrEmpty(timeMatch.Value))
                    return default(DateTime);
                try
                {
                    string recentTime = null;
                    int month = 0;
                    int day = 0;
                    int year = 0;
                    string abbreviation = null;
                    bool isRecentDate = false;

                    // A recognised recenttime word sets all three parts from the local clock and
                    // marks the date as recent, which enables the server-day correction further
                    // down.
                    int recentGroup = ageRegex.GroupNumberFromName("recenttime");
                    if (recentGroup != -1)
                        recentTime = timeMatch.Groups[recentGroup].Value.SafeCleanHtmlReturnTags();
                    if (!string.IsNullOrEmpty(recentTime))
                    {
                        string recentLower = recentTime.SafeToLower();
                        if (IsAnyOf(recentLower, "today", "heute", "now"))
                        {
                            isRecentDate = true;
                            DateTime today = DateTime.Now;
                            month = today.Month;
                            day = today.Day;
                            year = today.Year;
                        }
                        else if (IsAnyOf(recentLower, "yesterday", "gestern", "y-day"))
                        {
                            isRecentDate = true;
                            DateTime yesterday = DateTime.Now.AddDays(-1d);
                            month = yesterday.Month;
                            day = yesterday.Day;
                            year = yesterday.Year;
                        }
                        else if (recentLower == "unknown")
                        {
                            // "unknown" returns a fixed constant date rather than
                            // default(DateTime), so an explicitly unknown date differs from a
                            // failed parse.
                            return new DateTime(1913, 12, 23);
                        }
                    }

                    // Groups are read only for parts not already set by recenttime, so "today"
                    // overrides any month, day or year groups in the same match.
                    if (month == 0)
                    {
                        int monthGroup = ageRegex.GroupNumberFromName("month");
                        if (monthGroup != -1)
                        {
                            string monthText = timeMatch.Groups[monthGroup].Value.SafeCleanHtmlReturnTags();
                            // A numeric month is used as is; other text goes through
                            // AppActions.LookupCategoryId, whose result must fall between 1 and 12
                            // to pass the range check.
                            if (!int.TryParse(monthText, out month))
                                month = AppActions.LookupCategoryId(monthText);
                        }
                    }
                    if (day == 0)
                    {
                        int dayGroup = ageRegex.GroupNumberFromName("day");
                        if (dayGroup != -1)
                            day = timeMatch.Groups[dayGroup].Value.SafeCleanHtmlReturnTags().SafeToInt32();
                    }
                    if (year == 0)
                    {
                        int yearGroup = ageRegex.GroupNumberFromName("year");
                        if (yearGroup != -1)
                            year = timeMatch.Groups[yearGroup].Value.SafeCleanHtmlReturnTags().SafeToInt32();
                    }
                    // A missing year means the current year. A two-digit year is parsed as day/month/yy
                    // so that the culture's two-digit-year rule picks the century, whatever order
                    // the culture writes dates in.
                    if (year <= 0)
                        year = DateTime.Now.Year;
                    else if (year < 100)
                        year = DateTime.ParseExact("1/1/" + year.ToString("00"), "d'/'M'/'yy", System.Globalization.CultureInfo.CurrentCulture).Year;

                    // Out-of-range parts skip the if block and fall through to the "Unable to find
                    // a date" event and default(DateTime). Combinations such as day 31 with month
                    // 2 pass this check, but the DateTime constructor throws for them, which lands
                    // in the catch.
                    if (month > 0 && month < 13 && day > 0 && day < 32 && year > 0 && year < 10000)
                    {
                        // dateabbrv carries the time of day. It is parsed after a fixed
                        // placeholder date, and only its hour, minute and second are kept.
                        int abbreviationGroup = ageRegex.GroupNumberFromName("dateabbrv");
                        if (abbreviationGroup != -1)
                            abbreviation = timeMatch.Groups[abbreviationGroup].Value.SafeClean();
                        if (string.IsNullOrEmpty(abbreviation))
                            return new DateTime(year, month, day);
                        if (!DateTime.TryParse("01/01/2000 " + abbreviation, out localTorrentDate))
                        {
                            AppActions.DispatchEvent(new Event(6007, "Unsure how to parse", EventLevels.Debug, "Parser", "Parser.ParseTorrentDate",
                                null, null, null, null, null,
                                "Unsure how to parse the date string : " + input + " -- " + abbreviation), true, false, true);
                            return new DateTime(year, month, day);
                        }
                        DateTime newTorrentDate = new DateTime(year, month, day, localTorrentDate.Hour, localTorrentDate.Minute, localTorrentDate.Second);
                        // Without an explicit UTC offset, the assembled time is returned as a
                        // local time.
                        if (!site.UseExplicitUtcOffset)
                            return newTorrentDate;
                        // offset is the site's UTC offset minus the local one at this moment. With
                        // site +2 h and local +0 h it is 2 h, so a posted 14:00 becomes 12:00
                        // local.
                        TimeSpan offset = site.UtcOffset - TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
                        DateTime torrentDate = newTorrentDate - offset;
                        if (!isRecentDate)
                            return torrentDate;
                        // For today or yesterday the day came from the local clock, which can
                        // differ from the server's calendar day. With local 23:00 and offset 2 h,
                        // the server is at 01:00 the next day; local is earlier, so one day is
                        // added.
                        DateTime localDate = DateTime.Now;
                        DateTime serverDate = localDate + offset;
                        if (localDate.Day == serverDate.Day)
                            return torrentDate;
                        if (localDate > serverDate)
                            return torrentDate.AddDays(-1d);
                        return torrentDate.AddDays(1d);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while building the date, such as an invalid day for the month,
                    // is logged with the input and yields the default date.
                    AppActions.DispatchEvent(new Event(6005, "Unable to parse torrent date", EventLevels.Debug, "Parser.ParseTorrentDate",
                        null, null, ex, null, null, null,
                        "Unable to parse date using string : " + input), true, false, true);
                    return default(DateTime);
                }
            }
            AppActions.DispatchEvent(new Event(6006, "Unable to parse torrent date", EventLevels.Debug, "Parser",
                null, null, null, null, null, null,
                "Unable to find a date in string : " + input), true, false, true);
            return default(DateTime);
        }

        /// <summary>
        /// Returns the items added to the selection in a WPF SelectionChanged event.
        /// </summary>
        internal static global::System.Collections.IList GetAddedItems(global::System.Windows.Controls.SelectionChangedEventArgs e, int key1, int key2)
        {
            return e.AddedItems;
        }

        /// <summary>
        /// Two property texts share this helper: XOR 2 reads Label, any other key pair (3 at the call
        /// site) InfoBubbleMessage.
        /// </summary>
        internal static string GetPropertyText(global::TelraRix.Definition.DefinitionPropertyInfo propertyInfo, int key1, int key2)
        {
            return (key1 ^ key2) == 2 ? propertyInfo.Label : propertyInfo.InfoBubbleMessage;
        }

        /// <summary>
        /// Returns the system warning icon from System.Drawing.SystemIcons.
        /// </summary>
        internal static global::System.Drawing.Icon GetWarningIcon(int key1, int key2)
        {
            return global::System.Drawing.SystemIcons.Warning;
        }

        /// <summary>
        /// True when the element is hosted in a visual designer, as reported by DesignerProperties.
        /// </summary>
        internal static bool IsInDesignMode(global::System.Windows.DependencyObject element, int key1, int key2)
        {
            return global::System.ComponentModel.DesignerProperties.GetIsInDesignMode(element);
        }

        /// <summary>
        /// Stores the processor id on the definition request.
        /// </summary>
        internal static void SetProcessorId(global::TelraRix.Definition.GetDefinitionRequest request, string processorId, int key1, int key2)
        {
            request.ProcessorId = processorId;
        }

        /// <summary>
        /// Three request fields share this helper: XOR 109 sets Bios, 110 Language, any other key pair (111
        /// at the call site) CultureCode.
        /// </summary>
        internal static void SetRequestLocale(global::TelraRix.Definition.GetDefinitionRequest request, string value, int key1, int key2)
        {
            switch (key1 ^ key2)
            {
                case 109: request.Bios = value; break;
                case 110: request.Language = value; break;
                default: request.CultureCode = value; break;
            }
        }
    }
}
