/*
 * Holds the values returned for a connection as a flat set of public read-write properties, shaped
 * for XML serialization. Each TimeSpan is kept out of the XML and carried instead by a companion
 * string property whose getter formats it and whose setter parses it, so both members share one
 * backing value. No member checks or depends on another, so they can be set and read in any order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace TelraRix
{
    public class ConnectResponse{

        #region INITIALIZE

        public long MachineId { get; set; }
        public long UserId { get; set; }
        public Version2 TRVersion { get; set; }

        /// <summary>
        /// Excluded from XML; the duration is written and read only through
        /// TimeBetweenPromotePopupsString.
        /// </summary>
        [XmlIgnore()]
        public TimeSpan TimeBetweenPromotePopups { get; set; }
        public string TimeBetweenPromotePopupsString
        {
            // A zero duration, the TimeSpan default, yields null, so the serializer writes no
            // element; otherwise 90 minutes, for example, gives 01:30:00.
            get { return TimeBetweenPromotePopups != new TimeSpan() ? TimeBetweenPromotePopups.ToString() : null; }
            // Null maps back to zero; any other text goes to TimeSpan.Parse, which throws on bad
            // input, so 01:30:00 returns 90 minutes.
            set { TimeBetweenPromotePopups = value != null ? TimeSpan.Parse(value) : new TimeSpan(); }
        }

        public int TrialDownloads { get; set; }
        [XmlIgnore()]
        public TimeSpan TrialLength { get; set; }
        /// <summary>
        /// Same scheme as TimeBetweenPromotePopupsString: zero becomes null and is omitted, while
        /// 7.00:00:00 parses to seven days.
        /// </summary>
        public string TrialLengthString {
            get
            {
                return TrialLength != new TimeSpan() ? TrialLength.ToString() : null;
            }
            set
            {
                // When the element is absent this setter is never called, so TrialLength keeps its
                // zero default, the same result as null here.
                TrialLength = value != null? TimeSpan.Parse(value): new TimeSpan();
            }
        }
        public TrialModes TrialMode { get; set; }
        public Version2 LatestStableVersion { get; set; }
        public Version2 LatestBetaVersion { get; set; }
        public Version2 LatestAlphaVersion { get; set; }
        public Boolean VersionValid { get; set; }
        public Boolean CanDownload { get; set; }
        public Boolean CanUpdate { get; set; }
        public Subscription Subscription { get; set; }
        public Boolean ForceUpdate { get; set; }
        public Boolean ForceShutdown { get; set; }
        public Boolean EncryptDefinitions { get; set; }
        public String MachineGuid { get; set; }
        public DateTime DateAdded { get; set; }
        public DateTime DateSubscriptionExpires { get; set; }
        public int DownloadsToday { get; set; }
        public int DownloadsThisWeek { get; set; }
        public int DownloadsThisMonth { get; set; }
        public int DownloadsThisYear { get; set; }
        public int Downloads { get; set; }
        public Boolean HidePaymentStuff { get; set; }
        public String QuickStartVideoUrl { get; set; }
        public String TitleEnding { get; set; }
        public String AppIcon { get; set; }
        public String HelpUrl { get; set; }
        public String Telrarix101Url { get; set; }
        public String FaqUrl { get; set; }
        public String DonateUrl { get; set; }
        public String VersionHistoryUrl { get; set; }
        public String HomePageUrl { get; set; }
        public String ContactUrl { get; set; }
        public String ForumsUrl { get; set; }
        public String BugReportUrl { get; set; }
        public String FeatureRequestUrl { get; set; }
        public String FacebookUrl { get; set; }
        public String TwitterUrl { get; set; }
        public String YoutubeUrl { get; set; }
        public String AlternativeToUrl { get; set; }
        public String AnonPrefix { get; set; }
        public String AnonIpPrefix { get; set; }
        public String UpdateBeta { get; set; }
        public String UpdateStable { get; set; }
        public List<int> DisabledErrorCodes { get; set; }
        private List<FacebookPost> FacebookPosts { get; set; }
        public String SvcContract { get; set; }
        /// <summary>
        /// These integers carry no range checks here and stay zero when absent from the XML.
        /// </summary>
        public int SvcMaxBufferPoolSize { get; set; }
        public int SvcMaxReceivedMessageSize { get; set; }
        public int SvcMaxBufferSize{ get; set; }
        public int SvcMaxDepth { get; set; }
        public int SvcMaxStringContentLength { get; set; }
        public int SvcMaxArrayLength { get; set; }
        public int SvcMaxBytesPerRead { get; set; }
        public String SvcEndpointAddressPrimary { get; set; }
        public String SvcEndpointAddressSecondary { get; set; }
        
        public String Urls { get; set; }

        #endregion


    }
}
