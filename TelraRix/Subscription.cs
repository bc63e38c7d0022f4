/*
 * Describes one subscription plan: its price, support, recurrence, download allowances and feature
 * flags, with the same date-window validity check as Discount. SubscriptionLength is marked
 * XmlIgnore, and its string twin carries the value instead, mapping a zero TimeSpan to null; the
 * download timing values have the same kind of string twins. The plan image is built lazily from
 * SubscriptionImageString through SimpleHelpers.LoadBitmap and cached in a private field.
 * UpdateFromServer reloads that cache after the string changes, because the getter alone keeps
 * returning the image it cached first.
 */
using System;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows;
using System.Xml;
using System.Windows.Media;
using System.Windows.Threading;

namespace TelraRix
{
    public class Subscription
    {
        /// <summary>
        /// Cached image, filled on the first non-empty read of SubscriptionImage or by
        /// UpdateFromServer; setting SubscriptionImageString does not clear it.
        /// </summary>
        private ImageSource _subscriptionimage;
        private long _subscriptionid;
        private DateTime _addeddate;
        private DateTime _startdate;
        private DateTime _deprecateddate;
        private SubscriptionTypes _subscriptiontype;
        private string _description;
        private decimal _price;
        private SupportTypes _supporttype;
        private string _support;
        private bool _recurring;
        private string _subscriptionlengthunitstring;
        private string _subscriptionimagestring;
        private TimeSpan _subscriptionlength;
        private int _downloadsleft;
        private int _downloadlimit;
        private TimeSpan _timedownloadsleft;
        private TimeSpan _timedownloadsrefresh;
        private int _roversperfile;
        private bool _advancedsearch;
        private bool _automation;
        private bool _details_;
        private bool _detailspagelink;

        public long SubscriptionId
        {
            get { return _subscriptionid; }
            set { _subscriptionid = value; }
        }

        public DateTime AddedDate
        {
            get { return _addeddate; }
            set { _addeddate = value; }
        }

        public DateTime StartDate
        {
            get { return _startdate; }
            set { _startdate = value; }
        }

        public DateTime DeprecatedDate
        {
            get { return _deprecateddate; }
            set { _deprecateddate = value; }
        }

        public SubscriptionTypes SubscriptionType
        {
            get { return _subscriptiontype; }
            set { _subscriptiontype = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public decimal Price
        {
            get { return _price; }
            set { _price = value; }
        }

        public SupportTypes SupportType
        {
            get { return _supporttype; }
            set { _supporttype = value; }
        }

        public string Support
        {
            get { return _support; }
            set { _support = value; }
        }

        public bool Recurring
        {
            get { return _recurring; }
            set { _recurring = value; }
        }

        public string SubscriptionLengthUnitString
        {
            get { return _subscriptionlengthunitstring; }
            set { _subscriptionlengthunitstring = value; }
        }

        public string SubscriptionImageString
        {
            get { return _subscriptionimagestring; }
            set { _subscriptionimagestring = value; }
        }

        /// <summary>
        /// Hidden from XmlSerializer, so SubscriptionLengthString is the form that gets written and
        /// read.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TimeSpan SubscriptionLength
        {
            get { return _subscriptionlength; }
            set { _subscriptionlength = value; }
        }

        public string SubscriptionLengthString
        {
            // A zero TimeSpan maps to null, so a zero length and an unset one look the same; for
            // example, 30 days round-trips as "30.00:00:00".
            get { return (SubscriptionLength != new TimeSpan()) ? SubscriptionLength.ToString() : null; }
            // Null resets the length to zero; any other text must parse as a TimeSpan, so an empty
            // or malformed string makes TimeSpan.Parse throw.
            set { SubscriptionLength = (value != null) ? TimeSpan.Parse(value) : new TimeSpan(); }
        }

        public int DownloadsLeft
        {
            get { return _downloadsleft; }
            set { _downloadsleft = value; }
        }

        public int DownloadLimit
        {
            get { return _downloadlimit; }
            set { _downloadlimit = value; }
        }

        public TimeSpan TimeDownloadsLeft
        {
            get { return _timedownloadsleft; }
            set { _timedownloadsleft = value; }
        }

        public string TimeDownloadsLeftString
        {
            // Uses the same null-for-zero mapping as SubscriptionLengthString, so a zero remaining
            // time is written as null.
            get { return (TimeDownloadsLeft != new TimeSpan()) ? TimeDownloadsLeft.ToString() : null; }
            set { TimeDownloadsLeft = (value != null) ? TimeSpan.Parse(value) : new TimeSpan(); }
        }

        public TimeSpan TimeDownloadsRefresh
        {
            get { return _timedownloadsrefresh; }
            set { _timedownloadsrefresh = value; }
        }

        public string TimeDownloadsRefreshString
        {
            get { return (TimeDownloadsRefresh != new TimeSpan()) ? TimeDownloadsRefresh.ToString() : null; }
            // A null string clears the refresh interval to zero, and non-null text is parsed the
            // same way as the other TimeSpan strings.
            set { TimeDownloadsRefresh = (value != null) ? TimeSpan.Parse(value) : new TimeSpan(); }
        }

        public int RoversPerFile
        {
            get { return _roversperfile; }
            set { _roversperfile = value; }
        }

        public bool AdvancedSearch
        {
            get { return _advancedsearch; }
            set { _advancedsearch = value; }
        }

        public bool Automation
        {
            get { return _automation; }
            set { _automation = value; }
        }

        public bool Details
        {
            get { return _details_; }
            set { _details_ = value; }
        }

        public bool DetailsPageLink
        {
            get { return _detailspagelink; }
            set { _detailspagelink = value; }
        }

        public bool IsValid
        {
            get
            {
                // Uses the same rule as Discount.IsValid: unset dates are ignored, and the plan is
                // invalid from its deprecation moment onward or before its start.
                if (DeprecatedDate != new DateTime() && (DateTime.Now - DeprecatedDate).TotalDays >= 0)
                    return false;

                if (StartDate != new DateTime() && DateTime.Now < StartDate)
                    return false;

                return true;
            }
        }

        public override string ToString()
        {
            return this.Description;
        }

        public ImageSource SubscriptionImage
        {
            get
            {   
                // Returns the cached image when present, so a later change to
                // SubscriptionImageString is not picked up here until UpdateFromServer runs.
                if (_subscriptionimage != null)
                    return _subscriptionimage;

                // A null or empty string means no image; nothing is cached, so a later non-empty
                // string is loaded on the next read.
                if (SubscriptionImageString == null || SubscriptionImageString == String.Empty)
                    return null;

                _subscriptionimage = SimpleHelpers.LoadBitmap(SubscriptionImageString);

                return _subscriptionimage;
            }
        }

        /// <summary>
        /// Refreshes the cached image from the current SubscriptionImageString, clearing it when
        /// the string is null or empty; call it after the string is replaced, or readers keep
        /// seeing the old image.
        /// </summary>
        public void UpdateFromServer()
        {
            if (SubscriptionImageString == null || SubscriptionImageString == String.Empty)
            {
                _subscriptionimage = null;
                return;
            }

            _subscriptionimage = SimpleHelpers.LoadBitmap(SubscriptionImageString);
        }
    }
}
