/*
 * Records one log entry stamped with the local time of its construction, with most fields
 * read-only and three mutable flags for display and sending. Display properties derive text and
 * colour from the stored fields: StatusMessage falls back to Location, DisplayDetails joins the
 * full message with the date, and ForegroundColor maps the level to a colour. The static helpers
 * each wrap a single member access or call on framework or project types.
 */
using System;
using System.Windows.Media;
using TelraRix.Definition;
using TelraRix.Extension;

namespace TelraRix
{
    public class Event
    {
        private DateTime dateTime;
        private int id;
        private string location;
        private EventLevels level;
        private string source;
        private string statusMessage;
        private string completeMessage;
        private string error;

        private SearchSite site;
        private FormatEnding format;
        private string url;
        private string extra;
        private bool visible = true;
        private bool isSent = false;

        /// <summary>
        /// Initializes a new instance of the Event class
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="location">The location.</param>
        /// <param name="level">The level.</param>
        /// <param name="source">The source.</param>
        /// <param name="statusMessage">The actual event message to display</param>
        public Event(int id, string location, EventLevels level, string source,
            string statusMessage, string completeMessage, Exception error,
            SearchSite site, FormatEnding format, string url, string extra)
        {
            // DateTime.Now is read once here, so Date reflects creation time rather than the
            // moment the event is shown.
            dateTime = DateTime.Now;
            this.id = id;
            this.location = location;
            this.level = level;
            this.source = source;
            this.statusMessage = statusMessage;
            this.completeMessage = completeMessage;
            // The exception is kept only as its ToString text (type, message and stack trace), so
            // the event holds no reference to the exception object; a null exception leaves Error
            // null.
            this.error = error == null ? null : error.ToString();
            this.site = site;
            this.format = format;
            this.url = url;
            this.extra = extra;
        }

        #region Properties

        public DateTime Date
        {
            get { return dateTime; }
        }
        public int Id
        {
            get { return id; }
        }
        public string Location
        {
            get { return location; }
        }
        public EventLevels Level
        {
            get { return level; }
        }
        public string Source
        {
            get { return source; }
        }
        public string StatusMessage
        {
            get
            {
                // Null or empty status text falls back to Location, so statusMessage "" with
                // location "Search" yields "Search".
                return string.IsNullOrEmpty(statusMessage) ? Location : statusMessage;
            }
        }
        public string CompleteMessage
        {
            get { return completeMessage; }
        }
        public string Error
        {
            get { return error; }
        }
        public SearchSite Site
        {
            get { return site; }
        }
        public FormatEnding Format
        {
            get { return format; }
        }
        public string Url
        {
            get { return url; }
        }

        /// <summary>
        /// Extra, Visible and IsSent are the only settable properties; every other value is fixed
        /// at construction.
        /// </summary>
        public string Extra
        {
            get { return extra; }
            set { extra = value; }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        public bool IsSent
        {
            get { return isSent; }
            set { isSent = value; }
        }
        
        public string DisplayDetails
        {
            get
            {
                // Without a complete message only the date is shown; otherwise the message, a
                // separator string from TrackerData and the date are joined in that order.
                if (string.IsNullOrEmpty(CompleteMessage))
                    return Date.ToString();
                return string.Concat(CompleteMessage, TrackerData.DecryptString(747579659), Date.ToString());
            }
        }

        public Color ForegroundColor
        {
            get
            {
                // Error and Warning take colours from other helpers; every other level falls back
                // to black.
                if (Level == EventLevels.Error)
                    return Properties.Resources.GetRedColor(398, 474);
                if (Level == EventLevels.Warning)
                    return UpdateProgress.GetAccentColor(971, 993);
                return Colors.Black;
            }
        }
        #endregion

        internal static bool CompareVersions(global::TelraRix.Definition.Version2 first, global::TelraRix.Definition.Version2 second, int key1, int key2)
        {
            // Uses Version2's > operator, so the result is true only when first is strictly
            // greater and equal versions give false.
            return first > second;
        }

        internal static bool FocusElement(global::System.Windows.UIElement element, int key1, int key2)
        {
            // Focus returns true only if the element actually took keyboard focus.
            return element.Focus();
        }

        internal static global::System.Windows.Input.InputGestureCollection GetInputGestures(global::System.Windows.Input.RoutedCommand command, int key1, int key2)
        {
            return command.InputGestures;
        }

        internal static string GetPattern(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.RgxCensored;
        }

        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException unless the calling thread holds the
        /// lock on lockObject, so call this only after a matching Monitor.Enter on the same object.
        /// </summary>
        internal static void ReleaseLock(object lockObject, int key1, int key2)
        {
            global::System.Threading.Monitor.Exit(lockObject);
        }

        internal static void SetCreatePrompt(global::Ookii.Dialogs.Wpf.VistaSaveFileDialog dialog, bool value, int key1, int key2)
        {
            dialog.CreatePrompt = value;
        }

        internal static void SetWantToUseFeature(global::TelraRix.Definition.ConnectRequest request, bool value, int key1, int key2)
        {
            request.WantToUseFeature = value;
        }
    }
}
