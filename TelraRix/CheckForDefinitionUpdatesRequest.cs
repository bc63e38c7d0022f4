/*
 * Carries the request and response data for a definition-update check as plain XML-serializable
 * property bags, with no logic except the UTC offset conversion. The request holds machine
 * identity strings, app version, locale, a feature flag and an update list; the response returns a
 * CanUpdate flag and its own update list. UtcOffset is kept out of XML and travels as the
 * UtcOffsetString surrogate, and both read and write the same backing field.
 */
namespace TelraRix {
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    
    
    public partial class CheckForDefinitionUpdatesRequest {
        
        /// <summary>
        /// Machine identity strings are stored exactly as set, with no validation or trimming, and
        /// a null value is simply left out of the XML.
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
        /// Shared backing store for both UtcOffset and UtcOffsetString; its zero default also
        /// stands for "no offset sent".
        /// </summary>
        private System.TimeSpan utcOffsetField;
        
        private bool wantToUseFeatureField;
        
        private List<UpdateInfo> updatesField;
        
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
        
        /// <summary>
        /// Excluded from XML so that UtcOffsetString alone carries the value, and the two cannot
        /// disagree because they share one field.
        /// </summary>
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
                // A zero offset maps to null so the element is omitted; for example UTC+2 yields
                // "02:00:00" while UTC itself yields null.
                if ((this.UtcOffset != new System.TimeSpan(0, 0, 0))) {
                    return this.UtcOffset.ToString();
                }
                else {
                    return null;
                }
            }
            set {
                // Null restores zero to match the getter, so a zero offset round-trips as zero;
                // otherwise TimeSpan.Parse must accept the text, e.g. "-05:00:00" gives minus five
                // hours, and malformed text throws FormatException during deserialization.
                this.utcOffsetField = ((value != null) ? 
                        System.TimeSpan.Parse(value) : 
                        new System.TimeSpan(0, 0, 0));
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
        /// The list reference is stored and returned as is, so the caller and this object share one
        /// list, and it stays null until set.
        /// </summary>
        public List<UpdateInfo> Updates {
            get {
                return this.updatesField;
            }
            set {
                this.updatesField = value;
            }
        }
    }
    
    public partial class CheckForDefinitionUpdatesResponse {
        
        /// <summary>
        /// False is both the default and what a response without this element deserializes to,
        /// since the field is then never assigned.
        /// </summary>
        private bool canUpdateField;
        
        private List<UpdateInfo> updatesField;
        
        public bool CanUpdate {
            get {
                return this.canUpdateField;
            }
            set {
                this.canUpdateField = value;
            }
        }
        
        public List<UpdateInfo> Updates {
            get {
                return this.updatesField;
            }
            set {
                this.updatesField = value;
            }
        }
    }
}
