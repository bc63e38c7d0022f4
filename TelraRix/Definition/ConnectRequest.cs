/*
 * Carries machine identifiers, client version, locale and the fields of one request as a flat
 * object that XmlSerializer writes and reads between Toolbar and Connect, with ConnectType
 * recording which kind of request it is.
 */
using System;
using System.Xml.Serialization;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    /// <summary>
    /// This object serves as the universal object used to communicate between Toolbar and Connect. Inside of Connect this is used for
    /// both Serialization/Deserialization from the Toolbar.
    /// </summary>
    public class ConnectRequest
    {
        public string Bios { get; set; }
        public string Mobo { get; set; }
        public string OsSerial { get; set; }
        public string ProcessorId { get; set; }
        public string Uuid { get; set; }
        public string Mac { get; set; }
        public bool Portable { get; set; }
        public Version2 TRVersion { get; set; }
        public string Language { get; set; }
        public string CultureCode { get; set; }

        /// <summary>
        /// The offset is kept out of the XML and travels as text through UtcOffsetString instead.
        /// </summary>
        [XmlIgnore]
        public TimeSpan UtcOffset { get; set; }
        public string UtcOffsetString
        {
            get
            {
                // A zero offset is written as null, so the element is left out, and the setter
                // turns null back into zero, so zero round-trips; minus five hours is written as
                // "-05:00:00", which TimeSpan.Parse reads back.
                if (this.UtcOffset != default(TimeSpan))
                {
                    return this.UtcOffset.ToString();
                }
                else
                {
                    return null;
                }
            }

            set
            {
                // Text that TimeSpan.Parse cannot read throws during deserialization.
                this.UtcOffset = (value != null ? TimeSpan.Parse(value) : default(TimeSpan));
            }
        }

        public bool WantToUseFeature { get; set; }

        public bool LogOff { get; set; }

        /// <summary>
        /// Used to determine what purpose this ConnectRequest object serves.
        /// </summary>
        public ConnectTypes ConnectType { get; set; }

        public string Method { get; set; }
        public string GUID { get; set; }
        public string DownloadGUID { get; set; }
        public string Title { get; set; }
        public string Hash { get; set; }
        public string SimpleSearch { get; set; }
        public long SearchSiteId { get; set; }
        public int PassLimit { get; set; }
        public int Pass { get; set; }
        public bool UseProxyIp { get; set; }
        public string ProxySetting { get; set; }
        public bool UserUseSiteIp { get; set; }
    }
}
