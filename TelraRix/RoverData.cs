using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using TelraRix.Definition;
using Views;

namespace TelraRix
{
    /// <summary>
    /// One rover: a saved search with its schedule, filters, searches and results. Rovers are held
    /// in Model.Rovers and written to and read from the rover files as a List of RoverData.
    /// </summary>
    public partial class RoverData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region private attributes
        private string _guid = Guid.NewGuid().ToString();
        private string _search;
        private string _category;
        private string _resolution;
        private HowOftens _howOften;
        private string _dailyDays;
        private List<long> _siteSeriesIds = new List<long>();
        private List<long> _formatSeriesIds = new List<long>();
        private Actions _action;
        private bool _useAutoActionLimit;
        private int _manualActionLimit;
        private bool _downloadAll;
        private bool _dontStop;
        private int _rank;
        private Statuses _status;
        private DateTime _dateNextExpectedSuccess;
        private ObservableCollection<RoverSearch> _roverSearches;
        private bool _skipSetLabelCounts;
        #endregion

        public RoverData() { }

        #region Saved values

        /// <summary>
        /// Identifies the rover, for example to find the window that edits it. Made once for a new
        /// rover and then kept in the rover file.
        /// </summary>
        public string GUID
        {
            get { return _guid; }
            set
            {
                if (value != _guid)
                {
                    _guid = value;
                    NotifyPropertyChanged("GUID");
                }
            }
        }

        /// <summary>
        /// The search text as the user typed it.
        /// </summary>
        public string Search
        {
            get { return _search; }
            set
            {
                if (value != _search)
                {
                    _search = value;
                    NotifyPropertyChanged("Search");
                    NotifyPropertyChanged("SearchFixed");
                }
            }
        }

        /// <summary>
        /// The search text used to query the sites: Search with runs of white space made single
        /// spaces and the ends trimmed; empty when there is no search text.
        /// </summary>
        [XmlIgnore]
        public string SearchFixed
        {
            get
            {
                if (string.IsNullOrEmpty(_search))
                    return string.Empty;
                return Regex.Replace(_search, @"\s+", " ").Trim();
            }
        }

        /// <summary>
        /// One of the category labels (see the constants above).
        /// </summary>
        public string Category
        {
            get { return _category; }
            set
            {
                if (value != _category)
                {
                    _category = value;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        public string Resolution
        {
            get { return _resolution; }
            set
            {
                if (value != _resolution)
                {
                    _resolution = value;
                    NotifyPropertyChanged("Resolution");
                }
            }
        }

        public HowOftens HowOften
        {
            get { return _howOften; }
            set
            {
                if (value != _howOften)
                {
                    _howOften = value;
                    NotifyPropertyChanged("HowOften");
                    NotifyPropertyChanged("ActionLimit");
                    NotifyPropertyChanged("DateNextRun");
                }
            }
        }

        /// <summary>
        /// For a daily rover, one marker per weekday from Sunday; 'y' marks a day it runs on.
        /// </summary>
        public string DailyDays
        {
            get { return _dailyDays; }
            set
            {
                if (value != _dailyDays)
                {
                    _dailyDays = value;
                    NotifyPropertyChanged("DailyDays");
                    NotifyPropertyChanged("DateNextRun");
                }
            }
        }

        /// <summary>
        /// The SeriesIds of the sites the rover searches. Never null for a new rover.
        /// </summary>
        public List<long> SiteSeriesIds
        {
            get { return _siteSeriesIds; }
            set
            {
                if (!ReferenceEquals(value, _siteSeriesIds))
                {
                    _siteSeriesIds = value;
                    NotifyPropertyChanged("SiteSeriesIds");
                }
            }
        }

        /// <summary>
        /// The SeriesIds of the formats the rover searches with. Never null for a new rover.
        /// </summary>
        public List<long> FormatSeriesIds
        {
            get { return _formatSeriesIds; }
            set
            {
                if (!ReferenceEquals(value, _formatSeriesIds))
                {
                    _formatSeriesIds = value;
                    NotifyPropertyChanged("FormatSeriesIds");
                }
            }
        }

        public Actions Action
        {
            get { return _action; }
            set
            {
                if (value != _action)
                {
                    _action = value;
                    NotifyPropertyChanged("Action");
                }
            }
        }

        /// <summary>
        /// When true, ActionLimit is worked out from the scores of the rover's earlier results
        /// instead of taken from ManualActionLimit.
        /// </summary>
        public bool UseAutoActionLimit
        {
            get { return _useAutoActionLimit; }
            set
            {
                if (value != _useAutoActionLimit)
                {
                    _useAutoActionLimit = value;
                    NotifyPropertyChanged("UseAutoActionLimit");
                    NotifyPropertyChanged("ActionLimit");
                }
            }
        }

        /// <summary>
        /// The points a result needs before the action runs on it; int.MinValue when the text
        /// entered did not parse.
        /// </summary>
        public int ManualActionLimit
        {
            get { return _manualActionLimit; }
            set
            {
                if (value != _manualActionLimit)
                {
                    _manualActionLimit = value;
                    NotifyPropertyChanged("ManualActionLimit");
                    NotifyPropertyChanged("ActionLimit");
                }
            }
        }

        /// <summary>
        /// Download every result over the limit instead of only the best one.
        /// </summary>
        public bool DownloadAll
        {
            get { return _downloadAll; }
            set
            {
                if (value != _downloadAll)
                {
                    _downloadAll = value;
                    NotifyPropertyChanged("DownloadAll");
                }
            }
        }

        /// <summary>
        /// Keep searching and acting after the last search has a finished result.
        /// </summary>
        public bool DontStop
        {
            get { return _dontStop; }
            set
            {
                if (value != _dontStop)
                {
                    _dontStop = value;
                    NotifyPropertyChanged("DontStop");
                }
            }
        }

        /// <summary>
        /// 1-based position in the rover list; 0 means not ranked yet.
        /// </summary>
        public int Rank
        {
            get { return _rank; }
            set
            {
                if (value != _rank)
                {
                    _rank = value;
                    NotifyPropertyChanged("Rank");
                }
            }
        }

        public Statuses Status
        {
            get { return _status; }
            set
            {
                if (value != _status)
                {
                    _status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// When the next episode is expected; default(DateTime) when unknown.
        /// </summary>
        public DateTime DateNextExpectedSuccess
        {
            get { return _dateNextExpectedSuccess; }
            set
            {
                if (value != _dateNextExpectedSuccess)
                {
                    _dateNextExpectedSuccess = value;
                    NotifyPropertyChanged("DateNextExpectedSuccess");
                    NotifyPropertyChanged("Timing");
                    NotifyPropertyChanged("DateNextRun");
                }
            }
        }

        /// <summary>
        /// The rover's searches, oldest first; the last one is the current search. The getter
        /// creates the collection when there is none. Every search added gets this rover as its
        /// Parent.
        /// </summary>
        public ObservableCollection<RoverSearch> RoverSearches
        {
            get
            {
                if (_roverSearches == null)
                {
                    _roverSearches = new ObservableCollection<RoverSearch>();
                    _roverSearches.CollectionChanged += OnRoverSearchesChanged;
                }
                return _roverSearches;
            }
            set
            {
                if (ReferenceEquals(value, _roverSearches))
                    return;
                if (_roverSearches != null)
                    _roverSearches.CollectionChanged -= OnRoverSearchesChanged;
                _roverSearches = value;
                if (_roverSearches != null)
                {
                    _roverSearches.CollectionChanged += OnRoverSearchesChanged;
                    WireUpRoverSearches();
                }
                NotifyPropertyChanged("RoverSearches");
                OnSearchesChanged();
            }
        }

        #endregion

        #region Derived values

        [XmlIgnore]
        public int SitesCount
        {
            get { return SiteSeriesIds == null ? 0 : SiteSeriesIds.Count; }
        }

        [XmlIgnore]
        public int FormatsCount
        {
            get { return FormatSeriesIds == null ? 0 : FormatSeriesIds.Count; }
        }

        /// <summary>
        /// The loaded sites named by SiteSeriesIds; ids of sites not loaded are left out.
        /// </summary>
        [XmlIgnore]
        public List<SearchSite> Sites
        {
            get
            {
                List<SearchSite> sites = new List<SearchSite>();
                if (System.Windows.Application.Current == null || SiteSeriesIds == null)
                    return sites;
                foreach (long id in SiteSeriesIds.ToList())
                {
                    SearchSite site = AppActions.FindSearchSite(id);
                    if (site != null)
                        sites.Add(site);
                }
                return sites;
            }
        }

        /// <summary>
        /// The loaded formats named by FormatSeriesIds; ids of formats not loaded are left out.
        /// </summary>
        [XmlIgnore]
        public List<FormatEnding> Formats
        {
            get
            {
                List<FormatEnding> formats = new List<FormatEnding>();
                if (System.Windows.Application.Current == null || FormatSeriesIds == null)
                    return formats;
                foreach (long id in FormatSeriesIds.ToList())
                {
                    FormatEnding format = AppActions.FindFormatEnding(id);
                    if (format != null)
                        formats.Add(format);
                }
                return formats;
            }
        }

        /// <summary>
        /// The current (last) search, or null when the rover has none.
        /// </summary>
        [XmlIgnore]
        public RoverSearch LastRoverSearch
        {
            get
            {
                ObservableCollection<RoverSearch> searches = _roverSearches;
                if (searches == null || searches.Count < 1)
                    return null;
                return searches[searches.Count - 1];
            }
        }

        /// <summary>
        /// The search before the current one, or null when there are fewer than two.
        /// </summary>
        [XmlIgnore]
        public RoverSearch SecondToLastRoverSearch
        {
            get
            {
                ObservableCollection<RoverSearch> searches = _roverSearches;
                if (searches == null || searches.Count < 2)
                    return null;
                return searches[searches.Count - 2];
            }
        }

        /// <summary>
        /// The results of all the rover's searches, in search order.
        /// </summary>
        [XmlIgnore]
        public List<TorrentData> Torrents
        {
            get
            {
                List<TorrentData> torrents = new List<TorrentData>();
                ObservableCollection<RoverSearch> searches = _roverSearches;
                if (searches == null)
                    return torrents;
                foreach (RoverSearch search in searches.ToList())
                {
                    if (search != null && search.Torrents != null)
                        torrents.AddRange(search.Torrents.ToList());
                }
                return torrents;
            }
        }

        /// <summary>
        /// The timing of the current search; Waiting when the rover has no search.
        /// </summary>
        [XmlIgnore]
        public Timings Timing
        {
            get
            {
                RoverSearch last = LastRoverSearch;
                return last == null ? Timings.Waiting : last.Timing;
            }
        }

        /// <summary>
        /// True once every search has finished its first scoring of results.
        /// </summary>
        [XmlIgnore]
        public bool AllSearchPointsLoaded
        {
            get
            {
                ObservableCollection<RoverSearch> searches = _roverSearches;
                if (searches == null)
                    return true;
                foreach (RoverSearch search in searches.ToList())
                {
                    if (search != null && !search.StartupPointsFinished)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// The points a result needs before the rover's action runs on it. ManualActionLimit,
        /// unless UseAutoActionLimit is set on a repeating rover: then it is the average score of
        /// the best finished results of the earlier searches, 0 (no action) while the scores are
        /// still loading, and ManualActionLimit when no earlier search has a finished result.
        /// </summary>
        [XmlIgnore]
        public int ActionLimit
        {
            get
            {
                if (!UseAutoActionLimit || HowOften == HowOftens.Once)
                    return ManualActionLimit;
                if (!AllSearchPointsLoaded)
                    return 0;

                List<RoverSearch> searches = RoverSearches.ToList();
                long total = 0;
                int count = 0;
                // The current search is left out: its best result is what the limit is for.
                for (int i = 0; i < searches.Count - 1; i++)
                {
                    TorrentData best = searches[i] == null ? null : searches[i].BestFinishedTorrent;
                    if (best == null)
                        continue;
                    total += best.Points;
                    count++;
                }
                if (count < 1)
                    return ManualActionLimit;
                return (int)(total / count);
            }
        }

        /// <summary>
        /// When the current search is due to run again: its last run plus the hours set for its
        /// timing (the Finished, New, Current, Late and VeryLate SearchEveryXHours settings); for
        /// a waiting search, the time it becomes due. DateTime.MinValue when it never ran,
        /// DateTime.MaxValue when the rover has no search.
        /// </summary>
        [XmlIgnore]
        public DateTime DateNextRun
        {
            get
            {
                RoverSearch last = LastRoverSearch;
                if (last == null)
                    return DateTime.MaxValue;
                if (last.DateLastRan == default(DateTime))
                    return DateTime.MinValue;

                double hours;
                switch (last.Timing)
                {
                    case Timings.Finished:
                        hours = Properties.Settings.Default.FinishedSearchEveryXHours;
                        break;
                    case Timings.Waiting:
                        return last.GetDateToUseForAgeCalcs();
                    case Timings.New:
                        hours = Properties.Settings.Default.NewSearchEveryXHours;
                        break;
                    case Timings.Current:
                        hours = Properties.Settings.Default.CurrentSearchEveryXHours;
                        break;
                    case Timings.Late:
                        hours = Properties.Settings.Default.LateSearchEveryXHours;
                        break;
                    default:
                        hours = Properties.Settings.Default.VeryLateSearchEveryXHours;
                        break;
                }
                try
                {
                    return last.DateLastRan.AddHours(hours);
                }
                catch (ArgumentOutOfRangeException)
                {
                    return DateTime.MaxValue;
                }
            }
        }

        #endregion

        #region Runtime state

        /// <summary>
        /// While true, changes from the searches do not recount the main window's filter labels.
        /// </summary>
        [XmlIgnore]
        public bool SkipSetLabelCounts
        {
            get { return _skipSetLabelCounts; }
            set { _skipSetLabelCounts = value; }
        }

        #endregion

        #region Searches wiring

        /// <summary>
        /// Makes this rover the Parent of each of its searches, after loading from a file.
        /// </summary>
        public void WireUpRoverSearches()
        {
            ObservableCollection<RoverSearch> searches = _roverSearches;
            if (searches == null)
                return;
            foreach (RoverSearch search in searches.ToList())
            {
                if (search != null && search.Parent != this)
                    search.Parent = this;
            }
        }

        private void OnRoverSearchesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                foreach (RoverSearch search in e.NewItems)
                {
                    if (search != null && search.Parent != this)
                        search.Parent = this;
                }
            }
            OnSearchesChanged();
        }

        private void OnSearchesChanged()
        {
            NotifyPropertyChanged("LastRoverSearch");
            NotifyPropertyChanged("SecondToLastRoverSearch");
            UpdateAlert();
        }

        /// <summary>
        /// Called by a search when one of its values changes: republishes the values the rover
        /// derives from its searches and recounts the main window's filter labels (unless
        /// SkipSetLabelCounts is set).
        /// </summary>
        public void UpdateFromChild(string propertyName)
        {
            NotifyPropertyChanged("Timing");
            NotifyPropertyChanged("DateNextRun");
            if (propertyName == TrackerData.FieldNames.JustPreviewResults)
            {
                NotifyPropertyChanged("AllSearchPointsLoaded");
                NotifyPropertyChanged("ActionLimit");
            }
            QueueLabelCounts();
        }

        /// <summary>
        /// Called when the results of a search change: republishes the rover's results and
        /// state, and recounts the filter labels.
        /// </summary>
        public void UpdateAlert()
        {
            NotifyPropertyChanged("Torrents");
            NotifyPropertyChanged("Timing");
            NotifyPropertyChanged("DateNextRun");
            NotifyPropertyChanged("ActionLimit");
            QueueLabelCounts();
        }

        private static readonly CoalescedDispatch labelCounts = new CoalescedDispatch(SetLabelCounts);

        /// <summary>
        /// Queues one recount of the main window's filter labels on the UI thread; changes that
        /// arrive before it runs share it.
        /// </summary>
        private void QueueLabelCounts()
        {
            if (!SkipSetLabelCounts)
                labelCounts.Queue();
        }

        private static void SetLabelCounts()
        {
            MainWindow2 mainWindow = System.Windows.Application.Current.MainWindow as MainWindow2;
            if (mainWindow != null)
                mainWindow.UpdateFilterCounts();
        }

        #endregion

        #region Notification

        /// <summary>
        /// Raises PropertyChanged for the named value, for bindings that show derived values.
        /// </summary>
        public void PublicOnPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copy to a local so a handler removed between the check and the call cannot cause a
            // null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
