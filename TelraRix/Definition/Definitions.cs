/*
 * Shapes for moving definitions as XML: Definitions groups the downloaded site, format, plugin and
 * proxy lists, while DefinitionEdit describes one definition type as property metadata plus rows
 * of name/value columns. A DefinitionRow reaches its columns either by name through ColumnByName
 * or, for its key, through Id, which searches the column names in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TelraRix.Extension;

namespace TelraRix.Definition
{
    // PageHelper and Definitions are used to Serialize/Deserialize the definition download.
    public class PageHelper
    {
        public int Page { get; set; }
    }

    public class Definitions
    {
        [XmlElement(IsNullable = true)]
        public List<SearchSite> Sites { get; set; }
        [XmlElement(IsNullable = true)]
        public List<FormatEnding> Formats { get; set; }
        [XmlElement(IsNullable = true)]
        public List<PluginSite> Plugins { get; set; }
        [XmlElement(IsNullable = true)]
        public List<ProxySite> Proxies { get; set; }
    }

    public class DefinitionEdit
    {
        public string TypeName { get; set; }
        public List<DefinitionPropertyInfo> Properties { get; set; }
        public List<DefinitionRow> Rows { get; set; }

        public override string ToString()
        {
            return TypeName;
        }
    }

    public class DefinitionPropertyInfo
    {
        public string PropertyName { get; set; }
        public string TypeName { get; set; }
        public string ValueType { get; set; }
        public InputFields InputField { get; set; }
        public List<string> AcceptableValues { get; set; }
        public string Label { get; set; }
        public int MaxLength { get; set; }
        public bool Required { get; set; }
        public bool IsHidden { get; set; }
        public bool IsReadOnly { get; set; }
        public string Regex { get; set; }
        public string RegexMessage { get; set; }
        public string InfoBubbleMessage { get; set; }

        public override string ToString()
        {
            return PropertyName;
        }
    }

    public class DefinitionRow
    {
        public string TypeName { get; set; }
        public List<DefinitionColumn> Columns { get; set; }

        /// <summary>
        /// Rebuilt on every read and kept out of the XML; returns null when there are no columns,
        /// and Dictionary.Add throws ArgumentException if two columns share a name.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, DefinitionColumn> ColumnByName
        {
            get
            {
                if (this.Columns == null || this.Columns.Count < 1) { return null; }
                var ret = new Dictionary<string, DefinitionColumn>();
                foreach (var column in this.Columns)
                {
                    ret.Add(column.Name, column);
                }
                return ret;
            }
        }

        /// <summary>
        /// Tries three names in turn: TypeName + "Id", then "Id", then any name ending in "Id"
        /// ignoring case. Each step uses SingleOrDefault, so two matches at one step throw
        /// InvalidOperationException instead of falling through. With TypeName "SearchSite" and
        /// columns SearchSiteId and SeriesId, the first step returns SearchSiteId; without
        /// SearchSiteId, the third step finds SeriesId alone and returns it, but SeriesId plus
        /// DefinitionId would throw.
        /// </summary>
        public DefinitionColumn Id
        {
            get
            {
                var ret = this.Columns.SingleOrDefault(x => x.Name == this.TypeName + "Id");
                if (ret != null) { return ret; }
                ret = this.Columns.SingleOrDefault(x => x.Name == "Id");
                if (ret != null) { return ret; }
                ret = this.Columns.SingleOrDefault(x => x.Name.EndsWith("Id", true, System.Globalization.CultureInfo.CurrentCulture));
                if (ret != null) { return ret; }
                throw new Exception("Unknown Id property");
            }
        }
    }

    public class DefinitionColumn
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public bool IsHidden { get; set; }
        public bool IsReadOnly { get; set; }

        public override string ToString()
        {
            return this.Name + ": " + this.Value;
        }
    }
}
