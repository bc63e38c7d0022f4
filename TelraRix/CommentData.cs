/*
 * Holds one comment posted on a torrent entry as a bindable object. Each property setter stores
 * its field and reports the change through OnPropertyChanged, so bound views refresh. Most string
 * setters assign and notify only when FilterItem.IsTextDifferent returns true, while PostedDate
 * and Score compare values directly. PostedString builds display text from PostedDate first, then
 * falls back to Age, then to a fixed string. Three static helpers at the end forward to
 * String.IndexOf, a site's SearchPageLimit and DependencyObject.SetValue.
 */
using System;
using TelraRix.Definition;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using TelraRix.SVC;
using System.ComponentModel;
using System.ServiceModel;
using System.Windows.Threading;
using System.Text;
using System.Timers;
using System.Net.Cache;
using System.Net.Security;
using TelraRix.Extension;
using Views;

namespace TelraRix
{
    public class CommentData : INotifyPropertyChanged
    {
        /// <summary>
        /// Back-reference to the owning torrent entry. The Parent property is XmlIgnore, so after
        /// deserialization this stays null until the owner sets it again.
        /// </summary>
        TorrentData parent;
        string status;
        string location;
        string avatar;
        string username;
        string reputation;
        /// <summary>
        /// The default DateTime marks an unknown date, and PostedString then falls back to Age.
        /// </summary>
        DateTime postedDate;
        string age;
        string comment;
        /// <summary>
        /// Null means no score, and IsNullable writes it as a nil element rather than omitting it.
        /// </summary>
        int? score;

        /// <summary>
        /// Joins Username and the PostedDate text, each preceded by a TrackerData string, through
        /// ServicesClient.ConcatenateStrings.
        /// </summary>
        public override string ToString()
        {
            return ServicesClient.ConcatenateStrings(TrackerData.DecryptString3(1354512510), Username, TrackerData.DecryptString2(1140769486), PostedDate.ToString(), 591, 551);
        }

        [XmlIgnore]
        public TorrentData Parent
        {
            get { return parent; }
            // Unlike the other setters, this one notifies even when the same parent is assigned
            // again.
            set
            {
                parent = value;
                OnPropertyChanged(TrackerData.DecryptString3(1354512505));
            }
        }
        public string Status
        {
            get { return status; }
            set
            {
                // Assignment and notification happen only when FilterItem.IsTextDifferent returns
                // true, which keeps repeated sets of the same text from raising events.
                if (FilterItem.IsTextDifferent(value, status, 549, 513))
                {
                    status = value;
                    OnPropertyChanged(TrackerData.DecodeString4(1906302214));
                }
            }
        }
        public string Location
        {
            get { return location; }
            set
            {
                if (FilterItem.IsTextDifferent(value, location, 768, 804))
                {
                    location = value;
                    OnPropertyChanged(TrackerData.DecodeString(1703544095));
                }
            }
        }

        public string Avatar
        {
            get { return avatar; }
            set
            {
                if (FilterItem.IsTextDifferent(value, avatar, 980, 1008))
                {
                    avatar = value;
                    OnPropertyChanged(TrackerData.DecryptString3(1354512509));
                }
            }
        }

        public string Username
        {
            get { return username; }
            set { if (FilterItem.IsTextDifferent(value, username, 425, 397)) { username = value; OnPropertyChanged(TrackerData.DecryptString4(481312020)); } }
        }

        public string Reputation
        {
            get { return reputation; }
            set { if (FilterItem.IsTextDifferent(value, reputation, 816, 788)) { reputation = value; OnPropertyChanged(TrackerData.DecodeString5(30271785)); } }
        }

        [XmlElement(IsNullable = true)]
        public DateTime PostedDate
        {
            get { return postedDate; }
            // Compared with != directly, and a single change raises two notifications, each named
            // by a TrackerData lookup.
            set { if (postedDate != value) { postedDate = value; OnPropertyChanged(TrackerData.DecodeString4(1906302213)); OnPropertyChanged(TrackerData.DecryptString(747579658)); } }
        }
        public string Age
        {
            get { return age; }
            // The stored text is the input joined with a TrackerData suffix by
            // ChangePassword.ConcatStrings, so the getter does not return exactly what was set.
            set { if (FilterItem.IsTextDifferent(age, value, 675, 647)) { age = ChangePassword.ConcatStrings(value, TrackerData.DecryptString4(481312092), 398, 508); OnPropertyChanged(TrackerData.DecodeString(1703544092)); OnPropertyChanged(TrackerData.DecodeString2(306486734)); } }
        }

        public string PostedString
        {
            get
            {
                string defaultDash;
                   // A real date wins: it is formatted by DateTimeToStringConverter with no
                   // parameter or culture, and Age is not consulted.
                   if (PostedDate != default(DateTime)) { return (string)new DateTimeToStringConverter().Convert(PostedDate, typeof(string), null, null); }
                        // Without a date, Age is cleaned and then trimmed; a null or empty result
                        // falls through to the fixed string below.
                        defaultDash = DefinitionManager.TrimText(TrayNotification.CleanString(Age, 340, 366), 971, 945);
                        if (!string.IsNullOrEmpty(defaultDash))
                            return defaultDash;
                        else
                            return TrackerData.DecodeString3(361327412);
            }
        }

        [XmlElement(IsNullable = true)]
        public int? Score
        {
            get { return score; }
            // Lifted comparison on int?, so null to null is no change, while null to 5 or 5 to
            // null is a change.
            set { if (value != score) { score = value; OnPropertyChanged(TrackerData.DecodeString4(1906302212)); } }
        }
        public string Comment
        {
            get { return comment; }
            set { if (FilterItem.IsTextDifferent(value, comment, 941, 905)) { comment = value; OnPropertyChanged(TrackerData.DecodeString6(2142990034)); } }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // after the null check cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        internal static int FindSubstringIndex(string text, string value, int key1, int key2)
        {
            // Culture-sensitive String.IndexOf; for example "abc" and "c" give 2, a missing value
            // gives -1, and a null text throws.
            return text.IndexOf(value);
        }

        internal static int ReadSearchPageLimit(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.SearchPageLimit;
        }

        internal static void SetPropertyValue(global::System.Windows.DependencyObject element, global::System.Windows.DependencyProperty property, object value, int key1, int key2)
        {
            // DependencyObject.SetValue checks thread access, so this must run on the element's
            // dispatcher thread.
            element.SetValue(property, value);
        }
    }
}
