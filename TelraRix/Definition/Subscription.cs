/*
 * Describes a subscription plan: its validity window, its type, lengths carried as strings for
 * XML, download allowances, price and features, with a base64 image decoded into a BitmapFrame
 * when it is set. IsValid checks the dates against the local clock, and Specifications and
 * DisplayPrice build display text from the plan's numbers.
 */
using System;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    public class Subscription
    {
        private BitmapFrame m_Image;

        public long SubscriptionId { get; set; }
        public DateTime AddedDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DeprecatedDate { get; set; }

        public SubscriptionTypes SubscriptionType { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Kept out of the XML; SubscriptionLengthString carries it. A zero length is written as
        /// null and null reads back as zero, while 30 days is written as "30.00:00:00".
        /// </summary>
        [XmlIgnore]
        public TimeSpan SubscriptionLength { get; set; }

        public string SubscriptionLengthString
        {
            get
            {
                if (this.SubscriptionLength != default(TimeSpan))
                {
                    return this.SubscriptionLength.ToString();
                }
                else
                {
                    return null;
                }
            }

            set
            {
                this.SubscriptionLength = (value != null ? TimeSpan.Parse(value) : default(TimeSpan));
            }
        }
        public int DownloadsLeft { get; set; }

        /// <summary>
        /// Carried as text by TimeDownloadsLeftString under the same zero-as-null rule.
        /// </summary>
        [XmlIgnore]
        public TimeSpan TimeDownloadsLeft { get; set; }

        public string TimeDownloadsLeftString
        {
            get
            {
                if (this.TimeDownloadsLeft != default(TimeSpan))
                {
                    return this.TimeDownloadsLeft.ToString();
                }
                else
                {
                    return null;
                }
            }

            set
            {
                this.TimeDownloadsLeft = (value != null ? TimeSpan.Parse(value) : default(TimeSpan));
            }
        }
        public decimal Price { get; set; }
        public string PeriodLength { get; set; }
        public string Support { get; set; }
        public bool Recurring { get; set; }
        public string PreOrderString { get; set; }

        /// <summary>
        /// Returns true if the item is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Each unset (default) date leaves that side of the window open, so a subscription
                // with neither date set is always valid; otherwise it is valid only from StartDate
                // to DeprecatedDate by local time.
                if ((this.DeprecatedDate != default(DateTime) && DateTime.Now > this.DeprecatedDate) || 
                    (this.StartDate != default(DateTime) && DateTime.Now < this.StartDate))
                { 
                    return false; 
                }
                return true;
            }
        }

        public override string ToString()
        {
            return this.Description;
        }

        /// <summary>
        /// Image for subscription
        /// </summary>
        public string ImageString
        {
            // Decodes straight into m_Image; the base64 text is not kept and the getter throws, so
            // the frame is reached only through Image.
            set
            {
                this.m_Image = TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(value);
            }
            get
            {
                throw new Exception("Not Used!");
            }
        }

        public BitmapFrame Image { get { return this.m_Image; } }

        // Subscription Details
        public int DownloadLimit { get; set; }
        public int RoversPerFile { get; set; }
        public bool AdvancedSearch { get; set; }
        public bool Automation { get; set; }
        public bool Details { get; set; }
        public bool DetailsPageLink { get; set; }

        [XmlIgnore]
        public string Specifications
        {
            get
            {
                // Unlike Reward, the download count is shown as a total without "+", so
                // DownloadLimit = 10 gives "Downloads / Day: 10"; a negative value means
                // unlimited.
                return (this.DownloadLimit < 0 ? "Downloads: UNLIMITED" : "Downloads / Day: " + this.DownloadLimit.ToString()) + "\r\n" +
                    (this.RoversPerFile < 0 ? "Rovers: UNLIMITED" : "Rovers: +" + this.RoversPerFile.ToString()) + "\r\n" +
                    "Advanced Search: " + (this.AdvancedSearch ? "YES" : "NO") + "\r\n" +
                    "Automation: " + (this.Automation ? "YES" : "NO") + "\r\n" +
                    "Details View: " + (this.Details ? "YES" : "NO") + "\r\n" +
                    "Details Links: " + (this.DetailsPageLink ? "YES" : "NO");
            }
        }

        [XmlIgnore]
        public string DisplayPrice
        {
            // Price is formatted with the current culture, so Price 4.99 and PeriodLength "Month"
            // give "$4.99 / Month"; a null PeriodLength leaves the text ending in " / ".
            get { return "$" + this.Price + " / " + PeriodLength; }
        }
    }
}
