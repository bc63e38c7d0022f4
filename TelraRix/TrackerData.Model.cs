using System.ComponentModel;
using System.Windows.Media;
using System.Xml.Serialization;

namespace TelraRix
{
    /// <summary>
    /// The instance part of TrackerData: one row of the trackers list of a result's details,
    /// filled from the site's tracker pattern. The counts are kept as the text the site shows.
    /// </summary>
    public partial class TrackerData
    {
        /// <summary>
        /// Constant names passed between the model classes to say what changed.
        /// </summary>
        public static class FieldNames
        {
            /// <summary>
            /// A search has finished scoring its results for the first time.
            /// </summary>
            public const string JustPreviewResults = "JustPreviewResults";
        }

        #region private attributes
        private TorrentData _parent;
        private string _lastChecked;
        private string _seeders;
        private string _leechers;
        private string _downloads;
        private string _tracker;
        // Held as text ("#AARRGGBB"), not as a Color, so that the class, which also holds the
        // program's hidden-string calls, loads where WPF is absent.
        private string _foregroundColor = "#FF000000";
        #endregion

        #region public attributes
        /// <summary>
        /// The result this tracker row belongs to.
        /// </summary>
        [XmlIgnore]
        public TorrentData Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                NotifyPropertyChanged("Parent");
            }
        }

        public string LastChecked
        {
            get { return _lastChecked; }
            set
            {
                _lastChecked = value;
                NotifyPropertyChanged("LastChecked");
            }
        }

        public string Seeders
        {
            get { return _seeders; }
            set
            {
                _seeders = value;
                NotifyPropertyChanged("Seeders");
            }
        }

        public string Leechers
        {
            get { return _leechers; }
            set
            {
                _leechers = value;
                NotifyPropertyChanged("Leechers");
            }
        }

        public string Downloads
        {
            get { return _downloads; }
            set
            {
                _downloads = value;
                NotifyPropertyChanged("Downloads");
            }
        }

        /// <summary>
        /// The tracker's address or name.
        /// </summary>
        public string Tracker
        {
            get { return _tracker; }
            set
            {
                _tracker = value;
                NotifyPropertyChanged("Tracker");
            }
        }

        /// <summary>
        /// The row's text colour, set from the tracker's state; black until a state is read.
        /// </summary>
        [XmlIgnore]
        public Color ForegroundColor
        {
            get { return TelraRix.Extension.StringExtension.ToColor(_foregroundColor); }
            set
            {
                _foregroundColor = value.ToString();
                NotifyPropertyChanged("ForegroundColor");
            }
        }
        #endregion

        protected void NotifyPropertyChanged(string propertyName)
        {
            // Copy to a local so a handler removed between the check and the call cannot cause a
            // null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
