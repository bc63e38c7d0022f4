using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;
using TelraRix.Definition;
using TelraRix.Extension;
using Views;

namespace TelraRix
{
    /// <summary>
    /// One search result: a torrent found on a site, with its details, files, trackers and comments.
    /// The result parser fills it, the merge and scoring code updates it, and it is saved inside the
    /// rover files as part of its RoverSearch.
    /// </summary>
    public partial class TorrentData : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        #region private attributes
        private RoverSearch _parent;
        private SearchSite _site;
        private FormatEnding _format;
        private long _siteSeriesId = -1;
        private long _formatSeriesId = -1;
        private string _title;
        private string _category;
        private string _subCategory;
        private string _guid;
        private string _downloadGuid;
        private string _hash;
        private string _uploader;
        private string _uploaderComment;
        private long _seeders;
        private long _leechers;
        private long _fileSizeLong;
        /// <summary>
        /// int.MinValue means the site gave no file count; the parser sets the count only when its
        /// pattern has the group.
        /// </summary>
        private int _numOfFiles = int.MinValue;
        private int _numOfComments;
        private double _rating;
        private bool? _verified;
        private DateTime _dateUploaded;
        private DateTime _dateFinished;
        private int _points;
        private int _rank;
        private bool _isBestTorrent;
        private bool _isDownloading;
        #endregion

        /// <summary>
        /// Set by the download code for the torrent being finished: whether the download was
        /// started by the user rather than by automation. Runtime state only.
        /// </summary>
        [XmlIgnore]
        public bool downloadDirectUserAction;

        /// <summary>
        /// While true, setting DateFinished only copies the finish state: nothing is saved. Used
        /// when a finish date is taken over from another entry of the same torrent.
        /// </summary>
        [XmlIgnore]
        public bool IgnoreFinish;

        public TorrentData() { }

        #region Parent, site and format

        /// <summary>
        /// The search this result belongs to. Excluded from XML so that saving a search does not
        /// walk back into it.
        /// </summary>
        [XmlIgnore]
        public RoverSearch Parent
        {
            get { return _parent; }
            set
            {
                if (_parent != value)
                {
                    _parent = value;
                    OnPropertyChanged("Parent");
                }
            }
        }

        public long SiteSeriesId
        {
            get { return _siteSeriesId; }
            set
            {
                if (_siteSeriesId != value)
                {
                    _siteSeriesId = value;
                    _site = null;
                    NotifyPropertyChanged("SiteSeriesId");
                    NotifyPropertyChanged("Site");
                }
            }
        }

        public long FormatSeriesId
        {
            get { return _formatSeriesId; }
            set
            {
                if (_formatSeriesId != value)
                {
                    _formatSeriesId = value;
                    _format = null;
                    NotifyPropertyChanged("FormatSeriesId");
                    NotifyPropertyChanged("Format");
                }
            }
        }

        /// <summary>
        /// The site the result was found on, looked up by SiteSeriesId. The cached site is kept
        /// only while the application still lists it, like SearchEngineInfo.Site.
        /// </summary>
        [XmlIgnore]
        public SearchSite Site
        {
            get
            {
                TelraRixApp app = Application.Current as TelraRixApp;
                if (app == null)
                    return _site;
                if (_site != null && app.SearchSites != null && app.SearchSites.Contains(_site))
                    return _site;
                _site = AppActions.FindSearchSite(SiteSeriesId);
                return _site;
            }
        }

        /// <summary>
        /// The format the result was searched with, looked up by FormatSeriesId.
        /// </summary>
        [XmlIgnore]
        public FormatEnding Format
        {
            get
            {
                TelraRixApp app = Application.Current as TelraRixApp;
                if (app == null)
                    return _format;
                if (_format != null && app.FormatEndings != null && app.FormatEndings.Contains(_format))
                    return _format;
                _format = AppActions.FindFormatEnding(FormatSeriesId);
                return _format;
            }
        }

        #endregion

        #region Parsed values

        public string Title
        {
            get { return _title; }
            set
            {
                if (value != _title)
                {
                    _title = value;
                    NotifyPropertyChanged("Title");
                    NotifyPropertyChanged("BackgroundOpacity");
                }
            }
        }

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

        public string SubCategory
        {
            get { return _subCategory; }
            set
            {
                if (value != _subCategory)
                {
                    _subCategory = value;
                    NotifyPropertyChanged("SubCategory");
                }
            }
        }

        /// <summary>
        /// The site's id for the result; together with SiteSeriesId it identifies the same torrent
        /// across searches.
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

        public string DownloadGUID
        {
            get { return _downloadGuid; }
            set
            {
                if (value != _downloadGuid)
                {
                    _downloadGuid = value;
                    NotifyPropertyChanged("DownloadGUID");
                }
            }
        }

        public string Hash
        {
            get { return _hash; }
            set
            {
                if (value != _hash)
                {
                    _hash = value;
                    NotifyPropertyChanged("Hash");
                }
            }
        }

        public string Uploader
        {
            get { return _uploader; }
            set
            {
                if (value != _uploader)
                {
                    _uploader = value;
                    NotifyPropertyChanged("Uploader");
                }
            }
        }

        /// <summary>
        /// The uploader's description, read from the details page each time the details window
        /// opens, so it is not saved.
        /// </summary>
        [XmlIgnore]
        public string UploaderComment
        {
            get { return _uploaderComment; }
            set
            {
                if (value != _uploaderComment)
                {
                    _uploaderComment = value;
                    NotifyPropertyChanged("UploaderComment");
                }
            }
        }

        /// <summary>
        /// int.MinValue means the page gave no seeder count.
        /// </summary>
        public long Seeders
        {
            get { return _seeders; }
            set
            {
                if (value != _seeders)
                {
                    _seeders = value;
                    NotifyPropertyChanged("Seeders");
                    NotifyPropertyChanged("SeedsToLeechersRatio");
                }
            }
        }

        /// <summary>
        /// int.MinValue means the page gave no leecher count.
        /// </summary>
        public long Leechers
        {
            get { return _leechers; }
            set
            {
                if (value != _leechers)
                {
                    _leechers = value;
                    NotifyPropertyChanged("Leechers");
                    NotifyPropertyChanged("SeedsToLeechersRatio");
                }
            }
        }

        /// <summary>
        /// Seeders per leecher. Infinity when there are seeders but no leechers; 0 when either
        /// count is unknown or there are no seeders.
        /// </summary>
        [XmlIgnore]
        public double SeedsToLeechersRatio
        {
            get
            {
                if (Seeders <= 0 || Leechers < 0)
                    return 0d;
                if (Leechers == 0)
                    return double.PositiveInfinity;
                return Convert.ToDouble(Seeders) / Convert.ToDouble(Leechers);
            }
        }

        /// <summary>
        /// The size in bytes; long.MinValue means unknown.
        /// </summary>
        public long FileSizeLong
        {
            get { return _fileSizeLong; }
            set
            {
                if (value != _fileSizeLong)
                {
                    _fileSizeLong = value;
                    NotifyPropertyChanged("FileSizeLong");
                }
            }
        }

        public int NumOfFiles
        {
            get { return _numOfFiles; }
            set
            {
                if (value != _numOfFiles)
                {
                    _numOfFiles = value;
                    NotifyPropertyChanged("NumOfFiles");
                }
            }
        }

        /// <summary>
        /// int.MinValue means unknown.
        /// </summary>
        public int NumOfComments
        {
            get { return _numOfComments; }
            set
            {
                if (value != _numOfComments)
                {
                    _numOfComments = value;
                    NotifyPropertyChanged("NumOfComments");
                }
            }
        }

        /// <summary>
        /// int.MinValue means the site gives no rating.
        /// </summary>
        public double Rating
        {
            get { return _rating; }
            set
            {
                if (value != _rating)
                {
                    _rating = value;
                    NotifyPropertyChanged("Rating");
                }
            }
        }

        /// <summary>
        /// True for a verified upload, false for one the site marks otherwise, null when unknown.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public bool? Verified
        {
            get { return _verified; }
            set
            {
                if (value != _verified)
                {
                    _verified = value;
                    NotifyPropertyChanged("Verified");
                }
            }
        }

        /// <summary>
        /// default(DateTime) means the upload date is unknown.
        /// </summary>
        public DateTime DateUploaded
        {
            get { return _dateUploaded; }
            set
            {
                if (value != _dateUploaded)
                {
                    _dateUploaded = value;
                    NotifyPropertyChanged("DateUploaded");
                    NotifyPropertyChanged("Age");
                }
            }
        }

        /// <summary>
        /// Time since the upload, computed on every read.
        /// </summary>
        [XmlIgnore]
        public TimeSpan Age
        {
            get { return DateTime.Now - DateUploaded; }
        }

        #endregion

        #region Finished state

        /// <summary>
        /// DateTime.MinValue: no finish state (IsFinished null). DateTime.MaxValue: marked not
        /// finished (IsFinished false). Any other date: finished at that time (IsFinished true).
        /// Setting it saves the rovers (when SaveOnTorrent is on) unless IgnoreFinish is set or
        /// the entry belongs to no search.
        /// </summary>
        public DateTime DateFinished
        {
            get { return _dateFinished; }
            set
            {
                if (value == _dateFinished)
                    return;
                _dateFinished = value;
                OnFinishedChanged();
                if (!IgnoreFinish && Parent != null)
                    QueueSave();
            }
        }

        /// <summary>
        /// Sets the finish date and publishes the change without saving the rovers.
        /// </summary>
        public void SetDateFinishedWithoutSave(DateTime date)
        {
            if (date == _dateFinished)
                return;
            _dateFinished = date;
            OnFinishedChanged();
        }

        /// <summary>
        /// null when no finish state is known, false when the entry was marked not finished
        /// (DateFinished is DateTime.MaxValue), true when it finished.
        /// </summary>
        [XmlIgnore]
        public bool? IsFinished
        {
            get
            {
                if (_dateFinished == DateTime.MinValue)
                    return null;
                if (_dateFinished == DateTime.MaxValue)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// The finish state as a TorrentStates value: Finished for IsFinished true, Banned for
        /// false and Normal for null. Setting Finished on an entry already finished keeps its
        /// date.
        /// </summary>
        [XmlIgnore]
        public TorrentStates State
        {
            get
            {
                bool? isFinished = IsFinished;
                if (isFinished == true)
                    return TorrentStates.Finished;
                if (isFinished == false)
                    return TorrentStates.Banned;
                return TorrentStates.Normal;
            }
            set
            {
                switch (value)
                {
                    case TorrentStates.Finished:
                        if (IsFinished != true)
                            DateFinished = DateTime.Now;
                        break;
                    case TorrentStates.Banned:
                        DateFinished = DateTime.MaxValue;
                        break;
                    default:
                        DateFinished = DateTime.MinValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Copies this entry's finish date onto every other entry of the same torrent (same site
        /// and GUID) in all searches of the rover, without saving them one by one.
        /// </summary>
        public void SetIsFinishedOnRoverTorrents()
        {
            if (Parent == null || Parent.Parent == null || Parent.Parent.RoverSearches == null)
                return;
            if (string.IsNullOrEmpty(GUID))
                return;

            foreach (RoverSearch search in Parent.Parent.RoverSearches.ToList())
            {
                if (search == null || search.Torrents == null)
                    continue;
                foreach (TorrentData torrent in search.Torrents.ToList())
                {
                    if (torrent == null || torrent == this)
                        continue;
                    if (torrent.SiteSeriesId != SiteSeriesId || torrent.GUID != GUID)
                        continue;
                    torrent.SetDateFinishedWithoutSave(DateFinished);
                }
            }
        }

        private void OnFinishedChanged()
        {
            NotifyPropertyChanged("DateFinished");
            NotifyPropertyChanged("IsFinished");
            NotifyPropertyChanged("State");
        }

        #endregion

        #region Scoring and runtime state

        /// <summary>
        /// The score given by RoverSearch; recomputed after loading. It is serialized so that a
        /// copy made by an XML round trip (DeepCopy, the filtered export) keeps it.
        /// </summary>
        public int Points
        {
            get { return _points; }
            set
            {
                if (value != _points)
                {
                    _points = value;
                    NotifyPropertyChanged("Points");
                }
            }
        }

        /// <summary>
        /// 1-based position in its search's list, set by RoverSearch.SetTorrentRanks.
        /// </summary>
        [XmlIgnore]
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

        [XmlIgnore]
        public bool IsBestTorrent
        {
            get { return _isBestTorrent; }
            set
            {
                if (value != _isBestTorrent)
                {
                    _isBestTorrent = value;
                    NotifyPropertyChanged("IsBestTorrent");
                }
            }
        }

        [XmlIgnore]
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set
            {
                if (value != _isDownloading)
                {
                    _isDownloading = value;
                    NotifyPropertyChanged("IsDownloading");
                }
            }
        }

        /// <summary>
        /// Highlight strength of the row: how well the title matches the terms of its search, by
        /// the HighlightTorrents settings. Works like FileData.BackgroundOpacity.
        /// </summary>
        [XmlIgnore]
        public double BackgroundOpacity
        {
            get
            {
                if (Parent == null || Parent.Parent == null || Format == null || string.IsNullOrEmpty(Title))
                    return 0;
                if (!Properties.Settings.Default.HighlightTorrents)
                    return 0;
                return FileData.HighlightStrength(Title, Parent.GetSearch(Format.Format), Properties.Settings.Default.HighlightTorrentsWeighted);
            }
        }

        /// <summary>
        /// Occurs when the highlight settings change.
        /// </summary>
        public void OnBackgroundOpacityChanged()
        {
            OnPropertyChanged("BackgroundOpacity");
        }

        #endregion

        #region Notification

        /// <summary>
        /// Publishes a change of the named value, to the search this entry belongs to as well.
        /// </summary>
        public void PublicUpdate(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged for the named value, for bindings only.
        /// </summary>
        public void PublicOnPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Raises PropertyChanged and tells the parent search, which re-publishes the values it
        /// derives from its entries.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
            RoverSearch parent = _parent;
            if (parent != null && !string.IsNullOrEmpty(propertyName))
                parent.UpdateFromChild(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            // Copy to a local so a handler removed between the check and the call cannot cause a
            // null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Saving

        // AppActions.SaveRoversIfEnabled refreshes (saves) the rovers; it is reached through a
        // lambda so that this class loads without AppActions.
        private static readonly CoalescedDispatch saveRovers = new CoalescedDispatch(() => AppActions.SaveRoversIfEnabled());

        /// <summary>
        /// Queues one save of the rovers on the UI thread when SaveOnTorrent is on; finish
        /// changes that arrive before it runs share it.
        /// </summary>
        private static void QueueSave()
        {
            if (Properties.Settings.Default.SaveOnTorrent)
                saveRovers.Queue();
        }

        #endregion
    }
}
