/*
 * Describes a reward: its validity dates, a description, a length, two images sent as base64 text,
 * and the extra allowances it grants, which Specifications turns into a text summary. Lengths move
 * through XML as strings, and image text is decoded into BitmapFrame objects as soon as it is set.
 */
using System;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using System.Collections.Generic;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    public class Reward
    {

        public long RewardId { get; set; }
        public DateTime AddedDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DeprecatedDate { get; set; }

        // Referal Details.
        public string Description { get; set; }

        /// <summary>
        /// Kept out of the XML; RewardLengthString carries it, writing zero as null and reading
        /// null back as zero, so a missing element means no length.
        /// </summary>
        [XmlIgnore]
        public TimeSpan RewardLength { get; set; }

        public string RewardLengthString
        {
            get
            {
                if (this.RewardLength != default(TimeSpan))
                {
                    return this.RewardLength.ToString();
                }
                else
                {
                    return null;
                }
            }

            set
            {
                this.RewardLength = (value != null ? TimeSpan.Parse(value) : default(TimeSpan));
            }
        }

        /// <summary>
        /// Image for reward
        /// </summary>
        private BitmapFrame m_Image;
        /// <summary>
        /// The setter decodes the base64 text at once and keeps only the frame; the text is not
        /// stored and reading this property throws, so Image is the only way to reach the result.
        /// </summary>
        public string ImageString
        {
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

        /// <summary>
        /// Icon for Sharing
        /// </summary>
        private BitmapFrame m_Icon;
        public string IconString
        {
            set
            {
                this.m_Icon = TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(value);
            }
            get
            {
                throw new Exception("Not Used!");
            }
        }
        public BitmapFrame Icon { get { return this.m_Icon; } }

        // Subscription Details
        public int MoreDownloadsPerDay { get; set; }
        public int MoreRoversPerFile { get; set; }
        public bool AdvancedSearch { get; set; }
        public bool Automation { get; set; }
        public bool Details { get; set; }
        public bool DetailsLinks { get; set; }
        public string ShareSite { get; set; }
        public string ShareUrl { get; set; }
        public List<string> ErrorRegex { get; set; }
        public List<string> ErrorMessage { get; set; }
        public List<string> ErrorMessageTitle { get; set; }
        public string MatchRegex { get; set; }

        [XmlIgnore]
        public string Specifications
        {
            get
            {
                // A negative count reads as unlimited; otherwise it is shown as an increase, so
                // MoreDownloadsPerDay = 3 gives "Downloads / Day: +3" and -1 gives "Downloads:
                // UNLIMITED". The six lines are joined with CR LF.
                return (this.MoreDownloadsPerDay < 0 ? "Downloads: UNLIMITED" : "Downloads / Day: +" + this.MoreDownloadsPerDay.ToString()) + "\r\n" +
                    (this.MoreRoversPerFile < 0 ? "Rovers: UNLIMITED" : "Rovers: +" + this.MoreRoversPerFile.ToString()) + "\r\n" +
                    "Advanced Search: " + (this.AdvancedSearch ? "YES" : "NO") + "\r\n" +
                    "Automation: " + (this.Automation ? "YES" : "NO") + "\r\n" +
                    "Details View: " + (this.Details ? "YES" : "NO") + "\r\n" +
                    "Details Links: " + (this.DetailsLinks ? "YES" : "NO");
            }
        }
    }
}
