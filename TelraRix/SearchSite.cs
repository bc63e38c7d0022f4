/*
 * Holds one search site's definition: URL patterns, regexes, category codes, query-syntax tokens
 * and network options, in a class marked serializable. Each URL builder fills a pattern through
 * Statics.ReplacePropertiesWithValues from a list of context objects, returns null if that gives
 * an empty string, and otherwise passes the text through MakePassSpecific. MakePassSpecific may
 * prepend an anonymizing prefix chosen from the Proxy setting and pass number, may downgrade
 * https, swaps host names for IPs and removes the {IP} token. ParseDate and ParseAgeToDate turn a
 * site's date or relative-age text into a DateTime, falling back to the site's named-group
 * regexes, and return default(DateTime) when they cannot. Icons are decoded lazily from base64
 * strings into fields that are not serialized, and UpdateFromServer rebuilds both caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Windows.Media;

namespace TelraRix
{
	[Serializable]
	public class SearchSite : DefinitionBase
	{
		/// <summary>
		/// Unit words for the paired Value/Unit branch of ParseAgeToDate, matched against the
		/// lowercased Unit capture. "m" is in MonthUnits, not MinuteUnits, so "5m" reads as five
		/// months.
		/// </summary>
		private static readonly string[] SecondUnits = new string[] { "s", "sec", "secs", "second", "seconds" };
		private static readonly string[] MinuteUnits = new string[] { "min", "mins", "minute", "minutes" };
		private static readonly string[] HourUnits = new string[] { "h", "hr", "hrs", "hour", "hours" };
		private static readonly string[] DayUnits = new string[] { "d", "day", "days" };
		private static readonly string[] WeekUnits = new string[] { "w", "wk", "wks", "week", "weeks" };
		private static readonly string[] MonthUnits = new string[] { "m", "mo", "mon", "month", "months" };
		private static readonly string[] YearUnits = new string[] { "y", "yr", "yrs", "year", "years" };
		/// <summary>
		/// Matched against the lowercased Day group in ParseDate. A hit takes the date from the
		/// local clock and marks it as relative for the UTC offset step.
		/// </summary>
		private static readonly string[] TodayWords = new string[] { "today" };
		private static readonly string[] YesterdayWords = new string[] { "yesterday" };

		/// <summary>
		/// Not serialized, so after deserialization the image is rebuilt from IconString on first
		/// access.
		/// </summary>
		[NonSerialized]
		private ImageSource m_Icon;
		/// <summary>
		/// The Image of the search sites favicon.
		/// </summary>
		public ImageSource Icon
		{
			// Decodes once and caches the result. An empty IconString returns null without
			// caching, so a value set later is still picked up. Once an image is cached, changing
			// IconString has no effect until UpdateFromServer runs.
			get
			{
				if(m_Icon == null)
				{
					if(string.IsNullOrEmpty(IconString))
						return null;
					m_Icon = Statics.BitmapToImageSource(Statics.Base64StringToBitmap(IconString));
				}
				return m_Icon;
			}
		}

		/// <summary>
		/// Same lazy decode-and-cache scheme as Icon, driven by DetailsIconString.
		/// </summary>
		[NonSerialized]
		private ImageSource m_DetailsIcon;
		public ImageSource DetailsIcon
		{
			get
			{
				if(m_DetailsIcon == null)
				{
					if(string.IsNullOrEmpty(DetailsIconString))
						return null;
					m_DetailsIcon = Statics.BitmapToImageSource(Statics.Base64StringToBitmap(DetailsIconString));
				}
				return m_DetailsIcon;
			}
		}

		/// <summary>
		/// Rebuilds both cached images from the current strings and clears a cache whose string is
		/// empty. Call it after IconString or DetailsIconString change, because the getters never
		/// decode again once they hold an image.
		/// </summary>
		public void UpdateFromServer()
		{
			if (string.IsNullOrEmpty(IconString))
				m_Icon = null;
			else
				m_Icon = Statics.BitmapToImageSource(Statics.Base64StringToBitmap(IconString));

			if (string.IsNullOrEmpty(DetailsIconString))
				m_DetailsIcon = null;
			else
				m_DetailsIcon = Statics.BitmapToImageSource(Statics.Base64StringToBitmap(DetailsIconString));
		}
		private PrivacyTypes m_PrivacyType;
		public PrivacyTypes PrivacyType
		{
			get
			{
				return m_PrivacyType;
			}
			set
			{
				m_PrivacyType = value;
			}
		}
		private string m_Username;
		public string Username
		{
			get
			{
				return m_Username;
			}
			set
			{
				m_Username = value;
			}
		}
		private string m_Password;
		public string Password
		{
			get
			{
				return m_Password;
			}
			set
			{
				m_Password = value;
			}
		}
		/// <summary>
		/// Strings to replace if found
		/// </summary>
		private List<KVP<string, string>> m_SearchReplacementStrings;
		/// <summary>
		/// Key/value pairs used by ApplySearchReplacementStrings and passed to
		/// Statics.ReplacePropertiesWithValues. They are applied in list order, so a later pair
		/// sees the output of earlier ones.
		/// </summary>
		public List<KVP<string, string>> SearchReplacementStrings
		{
			get
			{
				return m_SearchReplacementStrings;
			}
			set
			{
				m_SearchReplacementStrings = value;
			}
		}
		/// <summary>
		/// List of Regex/Message pairs to check if the HTML was a message rather than content, like an error.
		/// </summary>
		private List<KVP<string, string>> m_RgxErrors;
		/// <summary>
		/// ContainsError tests only the keys, as case-insensitive patterns. The values are not read
		/// there.
		/// </summary>
		public List<KVP<string, string>> RgxErrors
		{
			get
			{
				return m_RgxErrors;
			}
			set
			{
				m_RgxErrors = value;
			}
		}
		/// <summary>
		/// List of all Urls with their associated IPs used for direct contact with server.
		/// </summary>
		private List<KVP<string, string>> m_URLToIP;
		/// <summary>
		/// Key is a host name and value is an IP. PerformURLToIP swaps one for the other only where
		/// the host appears as "://host/".
		/// </summary>
		public List<KVP<string, string>> URLToIP
		{
			get
			{
				return m_URLToIP;
			}
			set
			{
				m_URLToIP = value;
			}
		}
		private bool m_IsSearchPage0Based;
		public bool IsSearchPage0Based
		{
			get
			{
				return m_IsSearchPage0Based;
			}
			set
			{
				m_IsSearchPage0Based = value;
			}
		}
		private bool m_IsCommentPage0Based;
		public bool IsCommentPage0Based
		{
			get
			{
				return m_IsCommentPage0Based;
			}
			set
			{
				m_IsCommentPage0Based = value;
			}
		}
		private int m_SearchPageLimit;
		public int SearchPageLimit
		{
			get
			{
				return m_SearchPageLimit;
			}
			set
			{
				m_SearchPageLimit = value;
			}
		}
		private int m_ResultsPerPage;
		public int ResultsPerPage
		{
			get
			{
				return m_ResultsPerPage;
			}
			set
			{
				m_ResultsPerPage = value;
			}
		}
		private bool m_UrlEncodeSearch;
		public bool UrlEncodeSearch
		{
			get
			{
				return m_UrlEncodeSearch;
			}
			set
			{
				m_UrlEncodeSearch = value;
			}
		}
		private string m_HomePageURL;
		public string HomePageURL
		{
			get
			{
				return m_HomePageURL;
			}
			set
			{
				m_HomePageURL = value;
			}
		}
		private string m_IconString;
		public string IconString
		{
			get
			{
				return m_IconString;
			}
			set
			{
				m_IconString = value;
			}
		}
		private string m_DetailsIconString;
		public string DetailsIconString
		{
			get
			{
				return m_DetailsIconString;
			}
			set
			{
				m_DetailsIconString = value;
			}
		}
		private bool m_FilteredInUS;
		public bool FilteredInUS
		{
			get
			{
				return m_FilteredInUS;
			}
			set
			{
				m_FilteredInUS = value;
			}
		}
		/// <summary>
		/// Read by AddAnon only when the Proxy setting is "Site". It then selects the early-pass
		/// branch instead of the later-pass branch.
		/// </summary>
		private bool m_AnonymouseAlways;
		public bool AnonymouseAlways
		{
			get
			{
				return m_AnonymouseAlways;
			}
			set
			{
				m_AnonymouseAlways = value;
			}
		}
		/// <summary>
		/// Either this flag or the global UseSearchEngineIP setting turns on the host-to-IP rewrite
		/// in PerformURLToIP.
		/// </summary>
		private bool m_UseIP;
		public bool UseIP
		{
			get
			{
				return m_UseIP;
			}
			set
			{
				m_UseIP = value;
			}
		}
		/// <summary>
		/// When false, ParseDate returns times exactly as the site shows them and UtcOffset is
		/// ignored.
		/// </summary>
		private bool m_UseExplicitUtcOffset;
		public bool UseExplicitUtcOffset
		{
			get
			{
				return m_UseExplicitUtcOffset;
			}
			set
			{
				m_UseExplicitUtcOffset = value;
			}
		}
		private TimeSpan m_UtcOffset;
		public TimeSpan UtcOffset
		{
			get
			{
				return m_UtcOffset;
			}
			set
			{
				m_UtcOffset = value;
			}
		}
		public string UtcOffsetString
		{
			get
			{
				// A zero offset maps to null and null maps back to zero, so zero round-trips as
				// null. The setter uses TimeSpan.Parse, which throws FormatException on text it
				// cannot read. For example, "05:30:00" gives five and a half hours and "-03:00:00"
				// gives minus three hours.
				return UtcOffset == default(TimeSpan) ? null : UtcOffset.ToString();
			}
			set
			{
				UtcOffset = value == null ? default(TimeSpan) : TimeSpan.Parse(value);
			}
		}
		private bool m_NoResults404;
		public bool NoResults404
		{
			get
			{
				return m_NoResults404;
			}
			set
			{
				m_NoResults404 = value;
			}
		}
		private bool m_CanPing;
		public bool CanPing
		{
			get
			{
				return m_CanPing;
			}
			set
			{
				m_CanPing = value;
			}
		}
		private string m_SearchURLPattern;
		public string SearchURLPattern
		{
			get
			{
				return m_SearchURLPattern;
			}
			set
			{
				m_SearchURLPattern = value;
			}
		}
		private int m_PageMultiplier;
		public int PageMultiplier
		{
			get
			{
				return m_PageMultiplier;
			}
			set
			{
				m_PageMultiplier = value;
			}
		}
		/// <summary>
		/// Fallback category code. GetCategoryCode returns it for the All category, for categories
		/// it does not list, for empty codes and for the literal code "all".
		/// </summary>
		private string m_AnyAll;
		public string AnyAll
		{
			get
			{
				return m_AnyAll;
			}
			set
			{
				m_AnyAll = value;
			}
		}
		/// <summary>
		/// Per-category codes chosen by GetCategoryCode. Leaving one empty makes that category
		/// search with AnyAll.
		/// </summary>
		private string m_Music;
		public string Music
		{
			get
			{
				return m_Music;
			}
			set
			{
				m_Music = value;
			}
		}
		private string m_Movies;
		public string Movies
		{
			get
			{
				return m_Movies;
			}
			set
			{
				m_Movies = value;
			}
		}
		private string m_TV;
		public string TV
		{
			get
			{
				return m_TV;
			}
			set
			{
				m_TV = value;
			}
		}
		private string m_Games;
		public string Games
		{
			get
			{
				return m_Games;
			}
			set
			{
				m_Games = value;
			}
		}
		private string m_Applications;
		public string Applications
		{
			get
			{
				return m_Applications;
			}
			set
			{
				m_Applications = value;
			}
		}
		private string m_Pictures;
		public string Pictures
		{
			get
			{
				return m_Pictures;
			}
			set
			{
				m_Pictures = value;
			}
		}
		private string m_Audio;
		public string Audio
		{
			get
			{
				return m_Audio;
			}
			set
			{
				m_Audio = value;
			}
		}
		private string m_MusicVideos;
		public string MusicVideos
		{
			get
			{
				return m_MusicVideos;
			}
			set
			{
				m_MusicVideos = value;
			}
		}
		private string m_Anime;
		public string Anime
		{
			get
			{
				return m_Anime;
			}
			set
			{
				m_Anime = value;
			}
		}
		private string m_Comics;
		public string Comics
		{
			get
			{
				return m_Comics;
			}
			set
			{
				m_Comics = value;
			}
		}
		private string m_Books;
		public string Books
		{
			get
			{
				return m_Books;
			}
			set
			{
				m_Books = value;
			}
		}
		private string m_Porn;
		public string Porn
		{
			get
			{
				return m_Porn;
			}
			set
			{
				m_Porn = value;
			}
		}
		private string m_DownloadPageURLPattern;
		public string DownloadPageURLPattern
		{
			get
			{
				return m_DownloadPageURLPattern;
			}
			set
			{
				m_DownloadPageURLPattern = value;
			}
		}
		private string m_DetailsURLPattern;
		public string DetailsURLPattern
		{
			get
			{
				return m_DetailsURLPattern;
			}
			set
			{
				m_DetailsURLPattern = value;
			}
		}
		private string m_FilesURLPattern;
		public string FilesURLPattern
		{
			get
			{
				return m_FilesURLPattern;
			}
			set
			{
				m_FilesURLPattern = value;
			}
		}
		private string m_TrackersURLPattern;
		public string TrackersURLPattern
		{
			get
			{
				return m_TrackersURLPattern;
			}
			set
			{
				m_TrackersURLPattern = value;
			}
		}
		private string m_UploaderCommentURLPattern;
		public string UploaderCommentURLPattern
		{
			get
			{
				return m_UploaderCommentURLPattern;
			}
			set
			{
				m_UploaderCommentURLPattern = value;
			}
		}
		private string m_CommentsURLPattern;
		public string CommentsURLPattern
		{
			get
			{
				return m_CommentsURLPattern;
			}
			set
			{
				m_CommentsURLPattern = value;
			}
		}
		private string m_RgxResult;
		public string RgxResult
		{
			get
			{
				return m_RgxResult;
			}
			set
			{
				m_RgxResult = value;
			}
		}
		private string m_RgxDetails;
		public string RgxDetails
		{
			get
			{
				return m_RgxDetails;
			}
			set
			{
				m_RgxDetails = value;
			}
		}
		private string m_RgxFile;
		public string RgxFile
		{
			get
			{
				return m_RgxFile;
			}
			set
			{
				m_RgxFile = value;
			}
		}
		private string m_RgxTracker;
		public string RgxTracker
		{
			get
			{
				return m_RgxTracker;
			}
			set
			{
				m_RgxTracker = value;
			}
		}
		private string m_RgxUploaderComment;
		public string RgxUploaderComment
		{
			get
			{
				return m_RgxUploaderComment;
			}
			set
			{
				m_RgxUploaderComment = value;
			}
		}
		private string m_RgxComment;
		public string RgxComment
		{
			get
			{
				return m_RgxComment;
			}
			set
			{
				m_RgxComment = value;
			}
		}
		private string m_RgxCommentReference;
		public string RgxCommentReference
		{
			get
			{
				return m_RgxCommentReference;
			}
			set
			{
				m_RgxCommentReference = value;
			}
		}
		private string m_RgxDownload;
		public string RgxDownload
		{
			get
			{
				return m_RgxDownload;
			}
			set
			{
				m_RgxDownload = value;
			}
		}
		private string m_RgxCensored;
		public string RgxCensored
		{
			get
			{
				return m_RgxCensored;
			}
			set
			{
				m_RgxCensored = value;
			}
		}
		private string m_RgxLocked;
		public string RgxLocked
		{
			get
			{
				return m_RgxLocked;
			}
			set
			{
				m_RgxLocked = value;
			}
		}
		private bool m_AnyCaptureInRgxLockedIsLocked;
		public bool AnyCaptureInRgxLockedIsLocked
		{
			get
			{
				return m_AnyCaptureInRgxLockedIsLocked;
			}
			set
			{
				m_AnyCaptureInRgxLockedIsLocked = value;
			}
		}
		private string m_LockedValue;
		public string LockedValue
		{
			get
			{
				return m_LockedValue;
			}
			set
			{
				m_LockedValue = value;
			}
		}
		private string m_RgxPaging;
		public string RgxPaging
		{
			get
			{
				return m_RgxPaging;
			}
			set
			{
				m_RgxPaging = value;
			}
		}
		/// <summary>
		/// Pattern whose named groups Day, Month, Date, Year and AfterDay ParseDate reads. Any
		/// group may be absent, and its part is then skipped or defaulted.
		/// </summary>
		private string m_RgxDateFormat;
		public string RgxDateFormat
		{
			get
			{
				return m_RgxDateFormat;
			}
			set
			{
				m_RgxDateFormat = value;
			}
		}
		/// <summary>
		/// Pattern read by ParseAgeToDate. It uses either paired Value and Unit groups, or separate
		/// S, Min, H, D, W, Mon and Y groups.
		/// </summary>
		private string m_RgxAgeFormat;
		public string RgxAgeFormat
		{
			get
			{
				return m_RgxAgeFormat;
			}
			set
			{
				m_RgxAgeFormat = value;
			}
		}
		private string m_Required;
		public string Required
		{
			get
			{
				return m_Required;
			}
			set
			{
				m_Required = value;
			}
		}
		private string m_More;
		public string More
		{
			get
			{
				return m_More;
			}
			set
			{
				m_More = value;
			}
		}
		private string m_Less;
		public string Less
		{
			get
			{
				return m_Less;
			}
			set
			{
				m_Less = value;
			}
		}
		private string m_Noise;
		public string Noise
		{
			get
			{
				return m_Noise;
			}
			set
			{
				m_Noise = value;
			}
		}
		private string m_Not;
		public string Not
		{
			get
			{
				return m_Not;
			}
			set
			{
				m_Not = value;
			}
		}
		private string m_Or;
		public string Or
		{
			get
			{
				return m_Or;
			}
			set
			{
				m_Or = value;
			}
		}
		private string m_And;
		public string And
		{
			get
			{
				return m_And;
			}
			set
			{
				m_And = value;
			}
		}
		private string m_BeginPhrase;
		public string BeginPhrase
		{
			get
			{
				return m_BeginPhrase;
			}
			set
			{
				m_BeginPhrase = value;
			}
		}
		private string m_EndPhrase;
		public string EndPhrase
		{
			get
			{
				return m_EndPhrase;
			}
			set
			{
				m_EndPhrase = value;
			}
		}
		private string m_BeginGroup;
		public string BeginGroup
		{
			get
			{
				return m_BeginGroup;
			}
			set
			{
				m_BeginGroup = value;
			}
		}
		private string m_EndGroup;
		public string EndGroup
		{
			get
			{
				return m_EndGroup;
			}
			set
			{
				m_EndGroup = value;
			}
		}
		private string m_Wildcard;
		public string Wildcard
		{
			get
			{
				return m_Wildcard;
			}
			set
			{
				m_Wildcard = value;
			}
		}
		private string m_AnyChar;
		public string AnyChar
		{
			get
			{
				return m_AnyChar;
			}
			set
			{
				m_AnyChar = value;
			}
		}
		/// <summary>
		/// Leaves every field at its default. URLToIP, RgxErrors and SearchReplacementStrings start
		/// null, and the methods that read them check for that.
		/// </summary>
		public SearchSite() { }
		private List<string> m_DownloadPrerequisitesProperties;
		public List<string> DownloadPrerequisitesProperties
		{
			get
			{
				return m_DownloadPrerequisitesProperties;
			}
			set
			{
				m_DownloadPrerequisitesProperties = value;
			}
		}

		/// <summary>
		/// Context objects are supplied in the order search parent, search, engine info. Only this
		/// builder adds the PerformUrlEncodeRedirect step. That step runs after MakePassSpecific,
		/// so it sees any anonymizing prefix that has been added.
		/// </summary>
		public string GetSearchURL(RoverSearch search, SearchEngineInfo sei, int pass)
		{
			List<object> values = new List<object>();
			values.Add(search.Parent);
			values.Add(search);
			values.Add(sei);

			string searchUrl = Statics.ReplacePropertiesWithValues(SearchURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, false);

			if (string.IsNullOrEmpty(searchUrl))
				return null;

			// Must run after the pattern fill, because the pass-dependent prefix and host rewrites
			// work on the finished URL.
			searchUrl = this.MakePassSpecific(searchUrl, pass);

			searchUrl = this.PerformUrlEncodeRedirect(searchUrl);

			return searchUrl;
		}

		/// <summary>
		/// Unlike the other result URLs, only the search and the result are supplied. A pattern
		/// that refers to engine-info properties therefore has nothing to draw them from here.
		/// </summary>
		public string GetDownloadPageURL(TorrentData torrent, int pass)
		{
			List<object> values = new List<object>();
			values.Add(torrent.Parent);// Search
			values.Add(torrent);// Result

			string url = Statics.ReplacePropertiesWithValues(DownloadPageURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}


		/// <summary>
		/// The context list runs from the outermost object to the innermost: engine info, search,
		/// result. The files, trackers, uploader-comment and comments builders below use the same
		/// order.
		/// </summary>
		public string GetDetailsURL(TorrentData torrent, int pass)
		{
			List<object> values = new List<object>();
			values.Add(torrent.Parent.Parent);// SearchEngineInfo
			values.Add(torrent.Parent);// Search
			values.Add(torrent);// Result

			string url = Statics.ReplacePropertiesWithValues(DetailsURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}

		public string GetFilesURL(TorrentData torrent, int pass)
		{
			var values = new List<object>();
			values.Add(torrent.Parent.Parent);
			values.Add(torrent.Parent);
			values.Add(torrent);

			string url = Statics.ReplacePropertiesWithValues(FilesURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}

		public string GetTrackersURL(TorrentData torrent, int pass)
		{
			var values = new List<object>();
			values.Add(torrent.Parent.Parent);
			values.Add(torrent.Parent);
			values.Add(torrent);

			string url = Statics.ReplacePropertiesWithValues(TrackersURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}

		public string GetUploaderComment(TorrentData torrent, int pass)
		{
			var values = new List<object>();
			values.Add(torrent.Parent.Parent);
			values.Add(torrent.Parent);
			values.Add(torrent);

			string url = Statics.ReplacePropertiesWithValues(UploaderCommentURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}

		/// <summary>
		/// Also supplies a PageHelper, so the pattern can refer to the page number. The number is
		/// passed exactly as the caller gives it, and no zero-based or one-based adjustment is made
		/// here.
		/// </summary>
		public string GetCommentsURL(TorrentData torrent, int pass, int page)
		{
			var values = new List<object>();
			values.Add(torrent.Parent.Parent);
			values.Add(torrent.Parent);
			values.Add(torrent);
			values.Add(new PageHelper() { Page = page });

			string url = Statics.ReplacePropertiesWithValues(CommentsURLPattern, values, SearchReplacementStrings, UrlEncodeSearch, true);

			if (string.IsNullOrEmpty(url))
				return null;

			url = this.MakePassSpecific(url, pass);

			return url;
		}

		/// <summary>
		/// Order matters. The prefix is added first, so the https downgrade and the host-to-IP swap
		/// also act on the prefix text. The {IP} token is removed last, after the URLToIP swap has
		/// had its chance to run.
		/// </summary>
		private string MakePassSpecific(string url, int pass)
		{
			url = AddAnon(url, pass);
			url = AdjustForAnonymouseIP(url);
			url = PerformURLToIP(url);
			url = url.Replace("{IP}", string.Empty, true);
			return url;
		}

		/// <summary>
		/// The test (PassLimit + 1) / pass &lt; 2 uses integer division. It is true for the later
		/// passes. For example, with PassLimit 4 it gives 5, 2, 1, 1, 1 for passes 1 to 5, so
		/// passes 3 and above count as later. pass must be at least 1, because zero makes the
		/// division throw.
		/// </summary>
		private string AddAnon(string url, int pass)
		{
			string proxy = TelraRix.Properties.Settings.Default.Proxy;
			if (proxy == null)
				throw new Exception("Unknown proxy setting.");
			if (proxy == "Always")
				return GetAnonPrefix() + url;
			// "FirstPasses" anonymizes only the early passes, and later passes go direct.
			if (proxy == "FirstPasses")
			{
				if ((TelraRix.Properties.Settings.Default.PassLimit + 1) / pass < 2)
					return url;
				return GetAnonPrefix() + url;
			}
			// "Site" depends on the site flag. With AnonymouseAlways set it anonymizes the early
			// passes, as FirstPasses does. Without it, it anonymizes only the later passes, as
			// Retries does.
			if (proxy == "Site")
			{
				if (AnonymouseAlways)
				{
					if ((TelraRix.Properties.Settings.Default.PassLimit + 1) / pass < 2)
						return url;
					return GetAnonPrefix() + url;
				}
				if ((TelraRix.Properties.Settings.Default.PassLimit + 1) / pass < 2)
					return GetAnonPrefix() + url;
				return url;
			}
			// "Retries" is the mirror of FirstPasses: the early passes go direct and the later
			// passes are anonymized.
			if (proxy == "Retries")
			{
				if ((TelraRix.Properties.Settings.Default.PassLimit + 1) / pass < 2)
					return GetAnonPrefix() + url;
				return url;
			}
			if (proxy == "Never")
				return url;
			// A null value or any setting text other than the five handled values throws.
			throw new Exception("Unknown proxy setting.");
		}

		/// <summary>
		/// The prefix comes from the AnonIp setting when UseAnonymouseIP is on, and from the Anon
		/// setting otherwise.
		/// </summary>
		private string GetAnonPrefix()
		{
			return TelraRix.Properties.Settings.Default.UseAnonymouseIP
				? TelraRix.Properties.Settings.Default.AnonIp
				: TelraRix.Properties.Settings.Default.Anon;
		}

		private string AdjustForAnonymouseIP(string url)
		{
			if (TelraRix.Properties.Settings.Default.UseAnonymouseIP)
			{
				if (url.ToLower().Contains("https://", true))
					url = url.ToLower().Replace("https://", "http://", true);
			}
			return url;
		}

		public string PerformURLToIP(string input)
		{
			if (!TelraRix.Properties.Settings.Default.UseSearchEngineIP && !UseIP)
				return input;
			if (URLToIP == null)
				return input;
			if (URLToIP.Count <= 0)
				return input;
			foreach (KVP<string, string> urlToIp in URLToIP)
			{
				if (input.ToLower().Contains("://" + urlToIp.Key + "/", true))
					input = input.ToLower().Replace("://" + urlToIp.Key.ToLower() + "/", "://" + urlToIp.Value.ToLower() + "/", true);
			}
			return input;
		}

		/// <summary>
		/// Applies each pair in turn to the running string, so replacements can chain. Null or
		/// empty input is returned as it is.
		/// </summary>
		private string ApplySearchReplacementStrings(string input)
		{
			if (SearchReplacementStrings == null)
				return input;
			if (SearchReplacementStrings.Count < 1)
				return input;
			if (string.IsNullOrEmpty(input))
				return input;
			foreach (KVP<string, string> replacement in SearchReplacementStrings)
				input = input.Replace(replacement.Key, replacement.Value, true);
			return input;
		}

		/// <summary>
		/// Checks the category against each RoverData value in turn. All returns AnyAll at once,
		/// without looking at any specific code.
		/// </summary>
		public string GetCategoryCode(string category)
		{
			#region Determine category
			var ret = default(string);
			if(category == RoverData.All)
			{
				return AnyAll;
			}
			if(category == RoverData.Music)
			{
				ret = Music;
			}
			else if(category == RoverData.Movie)
			{
				ret = Movies;
			}
			else if(category == RoverData.TV)
			{
				ret = TV;
			}
			else if(category == RoverData.Game)
			{
				ret = Games;
			}
			else if(category == RoverData.Application)
			{
				ret = Applications;
			}
			else if(category == RoverData.Picture)
			{
				ret = Pictures;
			}
			else if(category == RoverData.Audio)
			{
				ret = Audio;
			}
			else if(category == RoverData.MusicVideo)
			{
				ret = MusicVideos;
			}
			else if(category == RoverData.Anime)
			{
				ret = Anime;
			}
			else if(category == RoverData.Comic)
			{
				ret = Comics;
			}
			else if(category == RoverData.Books)
			{
				ret = Books;
			}
			else if(category == RoverData.Porn)
			{
				ret = Porn;
			}
			#endregion
			// Falls back to AnyAll when nothing matched, when the site has no code for the
			// category, or when the code is the literal "all".
			if(string.IsNullOrEmpty(ret))
				return AnyAll;
			if(ret == "all")
				return AnyAll;
			return ret;
		}

		/// <summary>
		/// Rewrites only a URL that contains both "?rss=1&amp;" and "&amp;query=", and whose first
		/// "://" does not come before its first '?'. It keeps the text before "?rss=1" and
		/// URL-encodes everything from the last '&amp;' to the end, then applies the replacement
		/// strings. Text between "?rss=1" and that last '&amp;' is dropped. For example,
		/// "a?rss=1&amp;x=1&amp;query=b c" gives "a" followed by the encoded "&amp;query=b c".
		/// </summary>
		public string PerformUrlEncodeRedirect(string input)
		{
			if(string.IsNullOrEmpty(input))
				return input;
			if(!input.Contains("?rss=1&", true))
				return input;
			if(!input.Contains("&query=", true))
				return input;
			if(input.IndexOf("://") < input.IndexOf('?'))
				return input;
			string beginUrl = input.Substring(0, input.IndexOf("?rss=1"));
			string endUrl = input.Substring(input.LastIndexOf("&"));
			endUrl = ApplySearchReplacementStrings(Statics.UrlEncodeString(endUrl));
			return beginUrl + endUrl;
		}

		/// <summary>
		/// Returns true at the first error pattern that matches anywhere in the page.
		/// IgnorePatternWhitespace means literal spaces in a pattern are ignored unless escaped.
		/// Null or empty input throws instead of returning false.
		/// </summary>
		public bool ContainsError(string input)
		{
			if(string.IsNullOrEmpty(input))
				throw new Exception("CheckForErrorStrings was given a null input.");
			if(RgxErrors == null)
				return false;
			if(RgxErrors.Count < 1)
				return false;
			foreach(KVP<string, string> rgxError in RgxErrors)
			{
				if(Regex.IsMatch(input, rgxError.Key, RegexOptions.IgnoreCase |
							RegexOptions.Multiline |
							RegexOptions.IgnorePatternWhitespace |
							RegexOptions.CultureInvariant))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Subtracts the age from the current local time. If the age has no hours, minutes or
		/// seconds part, the result is cut to midnight, because a whole-day age carries no time of
		/// day. For example, 2 days gives midnight two days ago, 2 days 3 hours gives the exact
		/// time, and a zero span gives today's midnight.
		/// </summary>
		private DateTime ConvertToZeroTime(TimeSpan time)
		{
			DateTime ret = DateTime.Now - time;
			if(time.Hours != 0)
				return ret;
			if(time.Minutes != 0)
				return ret;
			if(time.Seconds != 0)
				return ret;
			return new DateTime(ret.Year, ret.Month, ret.Day);
		}

		/// <summary>
		/// Fails when the pattern has no group of that name, or when the group captured nothing. On
		/// success the value is the group's last capture.
		/// </summary>
		private static bool TryGetGroupValue(Regex regex, Match match, string groupName, out string value)
		{
			value = null;
			int groupNumber = regex.GroupNumberFromName(groupName);
			if(groupNumber == -1)
				return false;
			value = match.Groups[groupNumber].Value;
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Only called on text that contains '.'. A missing whole part, as in ".5", counts as 0,
		/// and "2.5" gives 2.
		/// </summary>
		private static int WholePart(string number)
		{
			string whole = number.Substring(0, number.IndexOf('.'));
			return string.IsNullOrEmpty(whole) ? 0 : Statics.ParseInt(whole);
		}

		/// <summary>
		/// The substring keeps the dot, so "2.5" gives ".5", which parses as 0.5 and is scaled by
		/// factor and rounded. For example, a factor of 60 turns ".5" into 30.
		/// </summary>
		private static int FractionPart(string number, double factor)
		{
			string fraction = number.Substring(number.IndexOf('.'));
			return string.IsNullOrEmpty(fraction) ? 0 : Statics.ParseInt(Math.Round(Statics.ParseDouble(fraction) * factor).ToString());
		}

		/// <summary>
		/// Tries TimeSpan.TryParse first, so text such as "1.02:00:00" needs no regex. Failing
		/// that, it uses RgxAgeFormat. Every failure path returns default(DateTime), and the result
		/// goes through ConvertToZeroTime. Calling Trim on null input throws.
		/// </summary>
		public DateTime ParseAgeToDate(string input)
		{
			input = input.Trim();
			if(string.IsNullOrEmpty(input))
				return default(DateTime);
			TimeSpan parsedAge = default(TimeSpan);
			if(TimeSpan.TryParse(input, out parsedAge))
				return this.ConvertToZeroTime(parsedAge);
			if(string.IsNullOrEmpty(RgxAgeFormat))
			{
				Statics.LogEvent(new Event(6004,
									EventTypes.ParsingResults,
									EventLevels.Debug,
									"SearchSite__ParseAgeToDate",
									null,
									null,
									null,
									null,
									null,
									null,
									"Could not determine specific date from result date. Date was: " + input), true, false, true);
				return default(DateTime);
			}
			// The regex is built on each call. An invalid RgxAgeFormat throws here, before the
			// try, so the exception reaches the caller instead of being logged.
			Regex regex = new Regex(RgxAgeFormat, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant); // Regex that needs to match to determin the date.
			Match regexInstance = regex.Match(input); // Performs instance of the above regex
			if(!regexInstance.Success)
				return default(DateTime);
			if(string.IsNullOrEmpty(regexInstance.Value))
				return default(DateTime);
			try
			{
				string value;
				// Without a non-empty Value group, each unit has its own named group, S, Min, H,
				// D, W, Mon or Y, and the amounts may be fractional.
				if(!TryGetGroupValue(regex, regexInstance, "Value", out value))
				{
					double seconds = 0;
					double minutes = 0;
					double hours = 0;
					double days = 0;
					double weeks = 0;
					double months = 0;
					double years = 0;
					if(TryGetGroupValue(regex, regexInstance, "S", out value))
						seconds = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "Min", out value))
						minutes = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "H", out value))
						hours = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "D", out value))
						days = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "W", out value))
						weeks = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "Mon", out value))
						months = Statics.ParseDouble(value.Trim());
					if(TryGetGroupValue(regex, regexInstance, "Y", out value))
						years = Statics.ParseDouble(value.Trim());

					// Adds every unit to DateTime's minimum value and subtracts that minimum back
					// out to get a span. A month counts as 30.436666666666667 days and a year as
					// 365.24 days. For example, Mon=2 gives about 60.87 days.
					DateTime age = default(DateTime);
					age = age.AddSeconds(seconds);
					age = age.AddMinutes(minutes);
					age = age.AddHours(hours);
					age = age.AddDays(days);
					age = age.AddDays(weeks * 7);
					age = age.AddDays(months * 30.436666666666667);
					age = age.AddDays(years * 365.24);
					return this.ConvertToZeroTime(age - default(DateTime));
				}

				parsedAge = default(TimeSpan);
				// Pairs the i-th Value capture with the i-th Unit capture, so a pattern can list
				// several amounts such as "1 day 3 hours". If there are fewer Unit captures than
				// Value captures, the indexing throws and the catch below returns default.
				for(int i = 0; i < regexInstance.Groups[regex.GroupNumberFromName("Value")].Captures.Count; i++)
				{
					double amount = Statics.ParseDouble(regexInstance.Groups[regex.GroupNumberFromName("Value")].Captures[i].Value.Trim());
					string unit = regexInstance.Groups[regex.GroupNumberFromName("Unit")].Captures[i].Value.Trim();
					string lowerUnit = unit.ToLower();
					// The amount is turned back into text with Statics.culture. The branches below
					// look for '.' in that text to decide whether there is a fractional part.
					string number = amount.ToString(Statics.culture);
					if(SecondUnits.Contains(lowerUnit))
					{
						// Seconds keep their fraction as milliseconds. For example, 1.5 gives 1
						// second and 500 ms.
						if(number.IndexOf('.') != -1)
							parsedAge += new TimeSpan(0, 0, 0, WholePart(number), FractionPart(number, 1000d));
						else
							parsedAge += new TimeSpan(0, 0, 0, Statics.ParseInt(number), 0);
					}
					else if(MinuteUnits.Contains(lowerUnit))
					{
						// This three-argument TimeSpan is hours, minutes, seconds, so the fraction
						// becomes seconds. For example, 2.5 gives 2 minutes 30 seconds.
						if(number.IndexOf('.') != -1)
							parsedAge += new TimeSpan(0, 0, WholePart(number), FractionPart(number, 60d));
						else
							parsedAge += new TimeSpan(0, 0, Statics.ParseInt(number), 0, 0);
					}
					else if(HourUnits.Contains(lowerUnit))
					{
						// This four-argument TimeSpan is days, hours, minutes, seconds, so the
						// fraction becomes minutes. For example, 1.5 gives 1 hour 30 minutes.
						if(number.IndexOf('.') != -1)
							parsedAge += new TimeSpan(0, WholePart(number), FractionPart(number, 60d), 0);
						else
							parsedAge += new TimeSpan(0, Statics.ParseInt(number), 0, 0, 0);
					}
					else if(DayUnits.Contains(lowerUnit))
					{
						// The day fraction is converted to minutes, and TimeSpan allows more than
						// 59 of them. For example, 1.5 gives 1 day plus 720 minutes.
						if(number.IndexOf('.') != -1)
							parsedAge += new TimeSpan(WholePart(number), 0, FractionPart(number, 60d * 24d), 0);
						else
							parsedAge += new TimeSpan(Statics.ParseInt(number), 0, 0, 0, 0);
					}
					else if(WeekUnits.Contains(lowerUnit))
					{
						// Whole weeks become days, and the fraction is converted to minutes of a
						// week. For example, 1.5 gives 7 days plus 5040 minutes, which is 10.5
						// days.
						if(number.IndexOf('.') != -1)
							parsedAge += new TimeSpan(WholePart(number) * 7, 0, FractionPart(number, 60d * 24d * 7d), 0);
						else
							parsedAge += new TimeSpan(Statics.ParseInt(number) * 7, 0, 0, 0, 0);
					}
					else if(MonthUnits.Contains(lowerUnit))
					{
						// Whole months are rounded to whole days and the fraction goes into
						// minutes. For example, 1.5 gives round(30.44) = 30 days plus round(0.5 ×
						// 43828.8) = 21914 minutes. A whole amount such as 2 gives round(60.87) =
						// 61 days.
						if(number.IndexOf('.') != -1)
						{
							int monthMinutes = FractionPart(number, 60d * 24d * 30.436666666666667);
							parsedAge += new TimeSpan(Statics.ParseInt(Math.Round(Convert.ToDouble(WholePart(number)) * 30.436666666666667).ToString()), 0, monthMinutes, 0);
						}
						else
							parsedAge += new TimeSpan(Statics.ParseInt(Math.Round(Statics.ParseDouble(number) * 30.436666666666667).ToString()), 0, 0, 0, 0);
					}
					else if(YearUnits.Contains(lowerUnit))
					{
						// Same scheme as months, with 365.24 days per year. For example, 2 gives
						// round(730.48) = 730 days, and 1.5 gives 365 days plus round(0.5 ×
						// 525945.6) = 262973 minutes.
						if(number.IndexOf('.') != -1)
						{
							int yearMinutes = FractionPart(number, 60d * 24d * 365.24);
							parsedAge += new TimeSpan(Statics.ParseInt(Math.Round(Convert.ToDouble(WholePart(number)) * 365.24).ToString()), 0, yearMinutes, 0);
						}
						else
							parsedAge += new TimeSpan(Statics.ParseInt(Math.Round(Statics.ParseDouble(number) * 365.24).ToString()), 0, 0, 0, 0);
					}
					else
					{
						// One unknown unit discards the whole age, including units already added,
						// and logs event 6002.
						Statics.LogEvent(new Event(6002,
											EventTypes.ParsingResults,
											EventLevels.Debug,
											"SearchSite__ParseAgeToDate",
											null,
											null,
											null,
											null,
											null,
											null,
											"Could not determine specific date from result age. Age was: " + input + " Value was: " + amount + " Unit was: " + unit), true, false, true);
						return default(DateTime);
					}
				}
				return this.ConvertToZeroTime(parsedAge);
			}
			catch(Exception e)
			{
				// Parse failures and capture index errors inside the try are logged as event 6003,
				// and default is returned.
				Statics.LogEvent(new Event(6003,
									EventTypes.ParsingResults,
									EventLevels.Debug,
									"SearchSite__ParseAgeToDate",
									null,
									null,
									e,
									null,
									null,
									null,
									"Error while parsing result age. Age was: " + input), true, false, true);
				return default(DateTime);
			}
		}

		/// <summary>
		/// Tries DateTime.TryParse in the current culture first, then RgxDateFormat. Returns
		/// default(DateTime) on failure, except for the "never" case.
		/// </summary>
		public DateTime ParseDate(string input)
		{
			input = input.Trim();
			if(string.IsNullOrEmpty(input))
				return default(DateTime);
			DateTime parsedDate = default(DateTime);
			if(DateTime.TryParse(input, out parsedDate))
				return parsedDate;
			if(!string.IsNullOrEmpty(RgxDateFormat))
			{
				Regex regex = new Regex(RgxDateFormat, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline | System.Text.RegularExpressions.RegexOptions.IgnorePatternWhitespace | System.Text.RegularExpressions.RegexOptions.CultureInvariant); // Regex that needs to match to determin the date.
				MatchCollection regexInstance = regex.Matches(input); // Performs instance of the above regex
				Match dateMatch = null;
				// When the pattern matches more than once, the last match is the one used.
				if(regexInstance.Count > 1)
					dateMatch = regexInstance[regexInstance.Count - 1];
				else if(regexInstance.Count > 0)
					dateMatch = regexInstance[0];
				// A pattern that does not match returns default here without writing a log entry.
				if(dateMatch == null)
					return default(DateTime);
				if(string.IsNullOrEmpty(dateMatch.Value))
					return default(DateTime);
				try
				{
					string strDay = null;
					int month = 0;
					int day = 0;
					int year = 0;
					string strDayAfter = null;
					bool isRelativeDay = false;

					if(regex.GroupNumberFromName("Day") != -1)
						strDay = dateMatch.Groups[regex.GroupNumberFromName("Day")].Value.Trim();
					if(!string.IsNullOrEmpty(strDay))
					{
						string lowerDay = strDay.ToLower();
						if(TodayWords.Contains(lowerDay))
						{
							isRelativeDay = true;
							DateTime today = DateTime.Now;
							month = today.Month;
							day = today.Day;
							year = today.Year;
						}
						else if(YesterdayWords.Contains(lowerDay))
						{
							isRelativeDay = true;
							DateTime yesterday = DateTime.Now.AddDays(-1);
							month = yesterday.Month;
							day = yesterday.Day;
							year = yesterday.Year;
						}
						else if(lowerDay == "never")
						{
							// "never" returns this fixed constant date instead of
							// default(DateTime).
							return new DateTime(1913, 12, 23);
						}
					}
					// The zero checks keep values already set by today or yesterday from being
					// overwritten. A month that is not numeric is resolved by name through
					// Statics.ParseMonth.
					if(month == 0 && regex.GroupNumberFromName("Month") != -1)
					{
						string strMonth = dateMatch.Groups[regex.GroupNumberFromName("Month")].Value.Trim();
						if(!int.TryParse(strMonth, out month))
							month = Statics.ParseMonth(strMonth);
					}
					if(day == 0 && regex.GroupNumberFromName("Date") != -1)
						day = Statics.ParseInt(dateMatch.Groups[regex.GroupNumberFromName("Date")].Value.Trim());
					if(year == 0 && regex.GroupNumberFromName("Year") != -1)
						year = Statics.ParseInt(dateMatch.Groups[regex.GroupNumberFromName("Year")].Value.Trim());
					// A missing or non-positive year means the current year. A two-digit year is
					// expanded by parsing "1/1/yy" in the current culture, so that culture's
					// two-digit-year window decides the century.
					if(year <= 0)
						year = DateTime.Now.Year;
					else if(year < 100)
						year = DateTime.ParseExact("1/1/" + year.ToString("00"), "d'/'M'/'yy", System.Globalization.CultureInfo.CurrentCulture).Year;

					// The ranges check each part alone. An impossible date such as 31 February
					// passes here but makes the DateTime constructor throw, and the catch turns
					// that into default. If the check fails, control falls through to the event
					// 6006 log at the end.
					if(month > 0 && month < 13 && day > 0 && day < 32 && year > 0 && year < 10000)
					{
						if(regex.GroupNumberFromName("AfterDay") != -1)
							strDayAfter = dateMatch.Groups[regex.GroupNumberFromName("AfterDay")].Value.Trim();
						if(string.IsNullOrEmpty(strDayAfter))
							return new DateTime(year, month, day);
						// Puts a fixed date in front of the AfterDay text so that time-only text
						// parses as a DateTime. Only the hour, minute and second of the result are
						// used.
						if(!DateTime.TryParse("4/4/" + strDayAfter, out parsedDate))
						{
							Statics.LogEvent(new Event(6007,
												EventTypes.ParsingResults,
												EventLevels.Debug,
												"SearchSite__ParseDate",
												"Fail",
												null,
												null,
												null,
												null,
												null,
												"Could not determine specific date from result date. Date was: " + input + " AfterDay: " + strDayAfter), true, false, true);
							return new DateTime(year, month, day);
						}
						DateTime final = new DateTime(year, month, day, parsedDate.Hour, parsedDate.Minute, parsedDate.Second);
						if(!UseExplicitUtcOffset)
							return final;
						// t is the site's offset minus the local offset now. Subtracting it moves
						// the site's clock time into local time. For example, with the site at
						// UTC+2 and local time at UTC−5, t is 7 hours and 14:00 on the site
						// becomes 07:00 locally.
						TimeSpan t = (UtcOffset - TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now));
						DateTime adjusted = final - t;
						if(!isRelativeDay)
							return adjusted;
						// The calendar day for today or yesterday came from the local clock, but
						// the site may already be on a different day. utcDef is the current time
						// on the site's clock. If its day differs, the result moves one day back
						// or forward. For example, at 23:30 local time with t = 7h, the site clock
						// reads 06:30 the next day, so a day is added.
						DateTime dtDef = DateTime.Now;
						DateTime utcDef = dtDef + t;
						if(dtDef.Day == utcDef.Day)
							return adjusted;
						if(dtDef > utcDef)
							return adjusted.AddDays(-1);
						return adjusted.AddDays(1);
					}
				}
				catch(Exception e)
				{
					// Exceptions from number parsing or DateTime construction are logged as event
					// 6005, and default is returned.
					Statics.LogEvent(new Event(6005,
										EventTypes.ParsingResults,
										EventLevels.Debug,
										"SearchSite__ParseDate",
										null,
										null,
										e,
										null,
										null,
										null,
										"Could not determine Year. Date was: " + input), true, false, true);
					return default(DateTime);
				}
			}
			// Reached when RgxDateFormat is empty or the parsed parts failed the range check. The
			// failure is logged as event 6006 before default is returned.
			Statics.LogEvent(new Event(6006,
								EventTypes.ParsingResults,
								EventLevels.Debug,
								"SearchSite__ParseDate",
								null,
								null,
								null,
								null,
								null,
								null,
								"Could not determine specific date. Date was: " + input), true, false, true);
			return default(DateTime);
		}
	}
}
