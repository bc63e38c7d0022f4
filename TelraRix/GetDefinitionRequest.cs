/*
 * Request and response shapes for fetching a serialized definition. The request carries hardware
 * and OS identifier strings, the client Version2, language and culture text, a UTC offset, a
 * feature flag and an UpdateInfo; the response returns the definition as one string. Properties
 * are laid out for XML serialization: the TimeSpan offset is excluded and travels as text through
 * UtcOffsetString instead.
 */
using System;
using System.Xml.Serialization;

namespace TelraRix
{
    public class GetDefinitionRequest
    {
        #region Fields

        private string bios;
        private string mobo;
        private string osSerial;
        private string processorId;
        private string uuid;
        private string mac;
        private Version2 trVersion;
        private string language;
        private string cultureCode;
        private TimeSpan utcOffset;
        private bool wantToUseFeature;
        private UpdateInfo update;

        #endregion


        public string Bios
        {
            get { return bios; }
            set { bios = value; }
        }


        public string Mobo
        {
            get { return mobo; }
            set { mobo = value; }
        }

        public string OsSerial
        {
            get { return osSerial; }
            set { osSerial = value; }
        }


        public string ProcessorId
        {
            get { return processorId; }
            set { processorId = value; }
        }

        public string Uuid
        {
            get { return uuid; }
            set { uuid = value; }
        }


        public string Mac
        {
            get { return mac; }
            set { mac = value; }
        }


        public Version2 TRVersion
        {
            get { return trVersion; }
            set { trVersion = value; }
        }


        public string Language
        {
            get { return language; }
            set { language = value; }
        }


        public string CultureCode
        {
            get { return cultureCode; }
            set { cultureCode = value; }
        }


        /// <summary>
        /// Left out of the XML; the value round-trips through UtcOffsetString below.
        /// </summary>
        [XmlIgnore]
        public TimeSpan UtcOffset
        {
            get { return utcOffset; }
            set { utcOffset = value; }
        }

        public string UtcOffsetString
        {
            get
            {
                // A zero offset is written as null, so UTC+0 and an unset offset look the same
                // after a round trip; for example, 5 hours 30 minutes is written as "05:30:00" and
                // minus 5 hours as "-05:00:00".
                return UtcOffset != default(TimeSpan) ? UtcOffset.ToString() : null;
            }
            set
            {
                // Null reads back as zero; text that TimeSpan.Parse cannot read throws a
                // FormatException during deserialization.
                UtcOffset = value != null ? TimeSpan.Parse(value) : default(TimeSpan);
            }
        }


        public bool WantToUseFeature
        {
            get { return wantToUseFeature; }
            set { wantToUseFeature = value; }
        }

        public UpdateInfo Update
        {
            get { return update; }
            set { update = value; }
        }
    }



    public class GetDefinitionResponse
    {
        private string serializedDefinition;

        public string SerializedDefinition
        {
            get { return serializedDefinition; }
            set { serializedDefinition = value; }
        }
    }
}
