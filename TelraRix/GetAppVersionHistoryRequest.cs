/*
 * Carries the request and response data for fetching the app's version history as XML-serializable
 * property bags. The request repeats the machine identity, version, locale and feature fields of
 * the update check and adds a VersionHistoryType selector; the response returns the whole history
 * as a single string. UtcOffset is hidden from XML and carried by UtcOffsetString, both backed by
 * one TimeSpan field.
 */
namespace TelraRix {
    using System;
    using System.Xml.Serialization;
    
    
    public partial class GetAppVersionHistoryRequest {
        
        /// <summary>
        /// Identity strings are kept unchecked; whatever the caller sets is serialized unchanged,
        /// and null ones are not written.
        /// </summary>
        private string biosField;
        
        private string moboField;
        
        private string osSerialField;
        
        private string processorIdField;
        
        private string uuidField;
        
        private string macField;
        
        private Version2 tRVersionField;
        
        private string languageField;
        
        private string cultureCodeField;
        
        /// <summary>
        /// Backing field shared by UtcOffset and UtcOffsetString; default(TimeSpan) is zero and
        /// means no offset.
        /// </summary>
        private System.TimeSpan utcOffsetField;
        
        private bool wantToUseFeatureField;
        
        private VersionHistoryTypes versionHistoryTypeField;
        
        public string Bios {
            get {
                return this.biosField;
            }
            set {
                this.biosField = value;
            }
        }
        
        public string Mobo {
            get {
                return this.moboField;
            }
            set {
                this.moboField = value;
            }
        }
        
        public string OsSerial {
            get {
                return this.osSerialField;
            }
            set {
                this.osSerialField = value;
            }
        }
        
        public string ProcessorId {
            get {
                return this.processorIdField;
            }
            set {
                this.processorIdField = value;
            }
        }
        
        public string Uuid {
            get {
                return this.uuidField;
            }
            set {
                this.uuidField = value;
            }
        }
        
        public string Mac {
            get {
                return this.macField;
            }
            set {
                this.macField = value;
            }
        }
        
        public Version2 TRVersion {
            get {
                return this.tRVersionField;
            }
            set {
                this.tRVersionField = value;
            }
        }
        
        public string Language {
            get {
                return this.languageField;
            }
            set {
                this.languageField = value;
            }
        }
        
        public string CultureCode {
            get {
                return this.cultureCodeField;
            }
            set {
                this.cultureCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.TimeSpan UtcOffset {
            get {
                return this.utcOffsetField;
            }
            set {
                this.utcOffsetField = value;
            }
        }
        
        public string UtcOffsetString {
            get {
                // default(TimeSpan) equals TimeSpan.Zero, so this matches the zero check on the
                // update request: a +05:30 offset gives "05:30:00", while zero gives null and
                // drops the element.
                if ((this.UtcOffset != default(System.TimeSpan))) {
                    return this.UtcOffset.ToString();
                }
                else {
                    return null;
                }
            }
            set {
                // Writes the field directly rather than through UtcOffset; null gives zero so an
                // omitted element keeps the default, and unparseable text throws from
                // TimeSpan.Parse.
                this.utcOffsetField = ((value != null) ? TimeSpan.Parse(value) : default(System.TimeSpan));
            }
        }
        
        public bool WantToUseFeature {
            get {
                return this.wantToUseFeatureField;
            }
            set {
                this.wantToUseFeatureField = value;
            }
        }
        
        /// <summary>
        /// Being an enum value type it is never null, so an unset request carries the enum's zero
        /// value.
        /// </summary>
        public VersionHistoryTypes VersionHistoryType {
            get {
                return this.versionHistoryTypeField;
            }
            set {
                this.versionHistoryTypeField = value;
            }
        }
    }
    
    public partial class GetAppVersionHistoryResponse {
        
        private string versionHistoryField;
        
        /// <summary>
        /// The history arrives as one opaque string that nothing here parses, and it is null when
        /// the response has no such element.
        /// </summary>
        public string VersionHistory {
            get {
                return this.versionHistoryField;
            }
            set {
                this.versionHistoryField = value;
            }
        }
    }
}
