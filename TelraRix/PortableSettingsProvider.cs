/*
 * Keeps application settings in an XML file beside the loaded assembly, not in the per-user
 * configuration store. GetPropertyValues reads each property's text through getNode, and
 * SetPropertyValues updates or adds elements through setNode and then saves the whole document.
 * All of these share one XmlDocument in the xml field. getXmlDoc loads it on first use and
 * rebuilds it from Settings.Default when the file is missing, fails to load or lacks its root
 * node. The class also has static helpers that each read or assign one member of the object passed
 * in; only two of them look at their two int keys.
 */
namespace TelraRix
{
    using System.Collections.Specialized;
    using System.Configuration;
    using System.IO;
    using System.Security.Permissions;
    using System.Xml;
    using Properties;
    using System;

    public class PortableSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        /// <summary>
        /// Null until the first getXmlDoc call; after that every read, write and save goes through
        /// this one instance.
        /// </summary>
        private XmlDocument xml;
        private string filename = TrackerData.DecryptString2(1140769495);

        public PortableSettingsProvider()
        {
            // Passing a null name makes Initialize supply the fixed fallback name.
            this.Initialize(null, null);
        }

        public override void Initialize(string name, NameValueCollection values)
        {
            // ProviderBase.Initialize rejects a null or empty name, so a name is filled in before
            // the base call.
            if (string.IsNullOrEmpty(name))
            {
                name = TrackerData.DecodeString2(306486672);
            }
            base.Initialize(name, values);
        }

        [PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
        public void Upgrade(SettingsContext context, SettingsPropertyCollection props)
        {
        }

        public virtual string GetAppSettingsFilename()
        {
            return this.filename;
        }

        /// <summary>
        /// Uses the loaded assembly's simple name. If that is blank, it uses the assembly file name
        /// without its extension, so "App.exe" gives "App". Assignments are ignored.
        /// </summary>
        public override string ApplicationName
        {
            get
            {
                string name = global::Views.TelraRixApp.LoadedAssembly.GetName().Name;
                if (name.Trim().Length > 0)
                {
                    return name;
                }
                FileInfo info = new FileInfo(global::Views.TelraRixApp.LoadedAssembly.Location);
                return info.Name.Substring(0, info.Name.Length - info.Extension.Length);
            }
            set
            {
            }
        }

        /// <summary>
        /// The settings file sits in the loaded assembly's directory, so it moves along with the
        /// application folder.
        /// </summary>
        public virtual string GetAppSettingsPath()
        {
            FileInfo info = new FileInfo(global::Views.TelraRixApp.LoadedAssembly.Location);
            return info.DirectoryName;
        }

        [PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
        public void Reset(SettingsContext context)
        {
            // Works on Settings.Default whatever context is passed. Each value is marked clean and
            // set to its default's string form, then the whole collection goes through
            // SetPropertyValues, which writes the file.
            foreach (SettingsPropertyValue value in Settings.Default.PropertyValues)
            {
                value.IsDirty = false;
                value.PropertyValue = value.Property.DefaultValue.ToString();
            }
            this.SetPropertyValues(context, Settings.Default.PropertyValues);
        }

        [PermissionSet(SecurityAction.LinkDemand, Name="FullTrust")]
        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty prop)
        {
            // No earlier versions are kept, so this always throws.
            throw new NotSupportedException();
        }

        private XmlDocument getXmlDoc()
        {
            // The file is read only once per instance; later calls reuse the cached document.
            if (this.xml == null)
            {
                this.xml = new XmlDocument();
                string path = Path.Combine(this.GetAppSettingsPath(), this.GetAppSettingsFilename());
                if (File.Exists(path))
                {
                    try
                    {
                        this.xml.Load(path);
                    }
                    catch
                    {
                        this.createXmlDoc();
                    }
                }
                else
                {
                    this.createXmlDoc();
                }
            }
            // Runs on every call, not only after loading. A document whose root query matches
            // nothing, or throws, gets the declaration, root and default elements added.
            try
            {
                if (this.xml.SelectSingleNode(TrackerData.DecryptString3(1354512430)) == null)
                {
                    this.createXmlDoc();
                }
            }
            catch
            {
                this.createXmlDoc();
            }
            return this.xml;
        }

        private void createXmlDoc()
        {
            // The root must be appended before the loop, because setNode adds new elements under
            // the node the root query finds.
            XmlDeclaration declaration = this.xml.CreateXmlDeclaration(TrackerData.DecryptString(747579733), TrackerData.DecryptString4(481312004), string.Empty);
            this.xml.AppendChild(declaration);
            XmlNode root = this.xml.CreateNode(XmlNodeType.Element, TrackerData.DecodeString(1703544186), TrackerData.DecodeString6(2142989985));
            this.xml.AppendChild(root);
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                // A fresh SettingsPropertyValue carries the property's default, so the rebuilt
                // file starts from the defaults.
                this.setNode(new SettingsPropertyValue(property));
            }
        }

        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
        {
            SettingsPropertyValueCollection coll = new SettingsPropertyValueCollection();
            foreach (SettingsProperty property in props)
            {
                // Marked clean because these values come straight from the file and have not been
                // changed.
                SettingsPropertyValue propertyValue = new SettingsPropertyValue(property)
                {
                    IsDirty = false
                };
                // Only the serialized text is set; SettingsPropertyValue turns it into a typed
                // value when PropertyValue is first read.
                propertyValue.SerializedValue = this.getNode(property);
                coll.Add(propertyValue);
            }
            return coll;
        }

        private string getNode(SettingsProperty prop)
        {
            // Any exception from the lookup is swallowed, and the default is used instead.
            try
            {
                if (this.getXmlDoc().SelectSingleNode(TrackerData.DecryptString3(1354512429) + prop.Name) != null)
                {
                    return this.getXmlDoc().SelectSingleNode(TrackerData.DecodeString2(306486673) + prop.Name).InnerText;
                }
            }
            catch
            {
            }
            // Missing elements fall back to the property's default as a string, or to a fixed
            // string when there is no default.
            return ((prop.DefaultValue == null) ? TrackerData.DecodeString6(2142989985) : prop.DefaultValue.ToString());
        }

        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            // Every value is written to the in-memory document first, then the document is saved
            // once.
            foreach (SettingsPropertyValue value in propvals)
            {
                this.setNode(value);
            }
            try
            {
                string path = Path.Combine(this.GetAppSettingsPath(), this.GetAppSettingsFilename());
                this.getXmlDoc().Save(path);
            }
            catch (Exception)
            {
            }
        }

        private void setNode(SettingsPropertyValue prop)
        {
            // If the element already exists, its text is replaced in place, so each property keeps
            // a single element.
            XmlElement node = (XmlElement) this.getXmlDoc().SelectSingleNode(TrackerData.DecryptString2(1140769492) + prop.Name);
            if (node != null)
            {
                node.InnerText = (prop.PropertyValue == null) ? TrackerData.DecodeString6(2142989985) : prop.PropertyValue.ToString();
                return;
            }
            // XmlDocument.CreateElement throws when the property name is not a valid XML name, and
            // nothing here catches that.
            node = this.getXmlDoc().CreateElement(prop.Name);
            node.InnerText = (prop.PropertyValue == null) ? TrackerData.DecodeString5(30271823) : prop.PropertyValue.ToString();
            this.getXmlDoc().SelectSingleNode(TrackerData.DecryptString3(1354512430)).AppendChild(node);
        }

        public override string Name
        {
            get
            {
                // Fixed provider name returned on every read.
                return TrackerData.DecodeString3(361327385);
            }
        }

        /// <summary>
        /// From here on, each helper reads or assigns one member of its argument; unless noted,
        /// key1 and key2 are not used.
        /// </summary>
        internal static string GetDownloadPagePattern(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.DownloadPageURLPattern;
        }

        internal static bool GetIsChecked(global::System.Windows.Controls.MenuItem menuItem, int key1, int key2)
        {
            return menuItem.IsChecked;
        }

        internal static bool GetLogOff(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            // Chooses by key1 XOR key2: keys 64 and 1 give 65 and return CanUpdate, while any
            // other result returns ForceShutdown.
            return (key1 ^ key2) == 65 ? response.CanUpdate : response.ForceShutdown;
        }

        internal static string GetResultsPattern(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.RgxResult;
        }

        internal static string GetText(global::System.Windows.Controls.TextBox textBox, int key1, int key2)
        {
            return textBox.Text;
        }

        internal static global::TelraRix.Definition.DefinitionTypes GetTypeOfUpdate(global::TelraRix.Definition.UpdateInfo update, int key1, int key2)
        {
            return update.DefinitionType;
        }

        /// <summary>
        /// Two request fields share this helper: XOR 11 sets Mobo, any other key pair (12 at the call
        /// site) OsSerial.
        /// </summary>
        internal static void SetDefinitionRequestField(global::TelraRix.Definition.GetDefinitionRequest request, string value, int key1, int key2)
        {
            // For example, keys 3 and 8 XOR to 11 and set Mobo; keys 4 and 8 give 12 and set
            // OsSerial.
            if ((key1 ^ key2) == 11) request.Mobo = value; else request.OsSerial = value;
        }

        internal static void SetMaximumRedirections(global::System.Net.HttpWebRequest request, int maximum, int key1, int key2)
        {
            // Assigns the redirect limit straight through.
            request.MaximumAutomaticRedirections = maximum;
        }

        internal static void SetPlacement(global::System.Windows.Controls.ContextMenu menu, global::System.Windows.Controls.Primitives.PlacementMode placement, int key1, int key2)
        {
            menu.Placement = placement;
        }

        /// <summary>
        /// Assigns the index straight through.
        /// </summary>
        internal static void SetSelectedIndex(global::System.Windows.Controls.Primitives.Selector selector, int index, int key1, int key2)
        {
            selector.SelectedIndex = index;
        }
    }
}
