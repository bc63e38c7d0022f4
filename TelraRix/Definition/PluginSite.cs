using System;
using System.Windows.Media.Imaging;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    [Serializable]
    public class PluginSite : DefinitionBase
    {
        // URL Pattern
        /// <summary>
        /// Hint text for the plugin.
        /// </summary>
        public string Tooltip { get; set; }

        /// <summary>
        /// URL Loaded when the user clicks the Once Button. This is used for a site like Mininova where the site takes the search string and displays all the information.
        /// </summary>
        public string OnceUrl { get; set; }

        /// <summary>
        /// URL Loaded when the user clicks the Recurring button. This is used for a site like EZTV where the site takes the search string and displays all the matches on
        /// a recurring basis.
        /// </summary>
        public string RecurringUrl { get; set; }

        /// <summary>
        /// String to be used in the Replace function to replace space characters.
        /// </summary>
        public string SpaceReplacement { get; set; }

        private string m_IconString = null;
        [NonSerialized()]
        private BitmapFrame m_Icon;

        /// <summary>
        /// Icon for site.
        /// </summary>
        public string IconString
        {
            get { return this.m_IconString; }
            set
            {
                this.m_IconString = value;
                // Decoded on set, just like SearchSite.IconString. The NonSerialized frame is lost
                // on binary deserialization until this property is set again.
                this.m_Icon = TelraRix.Extension.ImageExtensions.Base64StringToBitmapFrame(value);
            }
        }
        public BitmapFrame Icon { get{ return this.m_Icon; } }
    }
}
