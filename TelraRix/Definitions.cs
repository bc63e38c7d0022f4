/*
 * Root object for XML serialization, holding a list of search sites and a list of format endings.
 * Because each list carries XmlElement, its items are written as repeated sibling elements
 * directly under the root, not inside a wrapper element.
 */
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;


using System.Windows.Media.Animation;
using System.ServiceModel;
using Ookii.Dialogs.Wpf;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using Microsoft.Win32;
using System.Net.Sockets;
using System.Timers;
using System.Windows.Controls;

namespace TelraRix
{
    public class Definitions
    {
        private List<SearchSite> _Sites;
        private List<FormatEnding> _Formats;

        /// <summary>
        /// IsNullable = true asks the serializer to mark a null value explicitly instead of leaving
        /// the element out.
        /// </summary>
        [XmlElement(IsNullable = true)]
        public List<SearchSite> Sites
        {
            get { return _Sites; }
            set { _Sites = value; }
        }

        [XmlElement(IsNullable = true)]
        public List<FormatEnding> Formats
        {
            get { return _Formats; }
            set { _Formats = value; }
        }
    }
}
