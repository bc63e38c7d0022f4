/*
 * Serializable definition holding tooltip text, icon text, two URLs and a space replacement, and
 * turning the icon text into a WPF image. The image is cached in a field that is not serialized.
 * Icon fills the cache from IconString on first read, and UpdateFromServer rebuilds or clears it
 * at once.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace TelraRix
{
    [Serializable]
    public class Plugin : DefinitionBase
    {
        /// <summary>
        /// Kept out of serialization, so after deserialization it stays null until Icon or
        /// UpdateFromServer rebuilds it.
        /// </summary>
        [NonSerialized]
        private ImageSource m_Icon;

        private string m_Tooltip;
        public string Tooltip
        {
            get
            {
                return this.m_Tooltip;
            }
            set
            {
                this.m_Tooltip = value;
            }
        }

        private string m_IconString;
        public string IconString
        {
            get
            {
                return this.m_IconString;
            }
            set
            {
                this.m_IconString = value;
            }
        }

        private string m_OnceUrl;
        public string OnceUrl
        {
            get
            {
                return this.m_OnceUrl;
            }
            set
            {
                this.m_OnceUrl = value;
            }
        }

        private string m_RecurringUrl;
        public string RecurringUrl
        {
            get
            {
                return this.m_RecurringUrl;
            }
            set
            {
                this.m_RecurringUrl = value;
            }
        }

        private string m_SpaceReplacement;
        public string SpaceReplacement
        {
            get
            {
                return this.m_SpaceReplacement;
            }
            set
            {
                this.m_SpaceReplacement = value;
            }
        }

        public ImageSource Icon
        {
            get
            {
                // Converts only when nothing is cached and IconString is non-empty. Later changes
                // to IconString leave the cached image in place.
                if (this.m_Icon != null) return this.m_Icon;
                if (!string.IsNullOrEmpty(this.IconString)) this.m_Icon = IconToWPFConverter.PDFToWPF(this.IconString);
                return this.m_Icon;
            }
        }

        /// <summary>
        /// Replaces the cache from the current IconString, or sets it to null when IconString is
        /// null or empty.
        /// </summary>
        public void UpdateFromServer()
        {
            if (string.IsNullOrEmpty(this.IconString)) this.m_Icon = null;
            else this.m_Icon = IconToWPFConverter.PDFToWPF(this.IconString);
        }
    }
}
