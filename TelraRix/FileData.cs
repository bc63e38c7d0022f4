/*
 * Represents one file of a torrent as a row in a WPF files list, holding its name, size and parent
 * torrent and raising PropertyChanged so bindings update. BackgroundOpacity scores the file name
 * against the search text that the parent's own parent returns for the torrent's format, but only
 * when file highlighting is enabled in settings. No setter raises BackgroundOpacity, so a binding
 * shows a new value only after OnBackgroundOpacityChanged is called. The static helpers at the end
 * pass calls through to settings, icons, selectors and definition rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Xml.Serialization;
using TelraRix.Definition;

namespace TelraRix
{
    /// <summary>
    /// Provides object for the items in the files list.
    /// </summary>
    public class FileData
        : INotifyPropertyChanged
    {
        public override string ToString()
        {
            return FileName;
        }

        private TorrentData _parent;
        /// <summary>
        /// The parent torrent for this file.
        /// </summary>
        [XmlIgnore]
        public TorrentData Parent
        {
            get => _parent;
            set { _parent = value; OnPropertyChanged("Parent"); }
        }

        [XmlIgnore]
        public double BackgroundOpacity
        {
            get
            {
                // The search text comes from the grandparent, so both levels must be set;
                // otherwise the row gets no highlight.
                if (Parent != null && Parent.Parent != null)
                {
                    if (Properties.Settings.Default.HighlightFiles)
                        return HighlightStrength(FileName, Parent.Parent.GetSearch(Parent.Format.Format), Properties.Settings.Default.HighlightFilesWeighted);
                }
                
                return 0;
            }
        }

        /// <summary>
        /// How well a name matches the terms of a search text, from 0 to 1; terms starting with
        /// "-" are left out. Unweighted, any match gives 1.
        /// </summary>
        internal static double HighlightStrength(string name, string searchText, bool weighted)
        {
            var d = 0.0;
            var search = searchText.Split(' ').ToList();

            // After a removal, i is stepped back so the term that shifted into slot i is checked
            // too.
            for (var i = 0; i < search.Count; i++)
            {
                if (search[i].StartsWith("-"))
                {
                    search.Remove(search[i]);
                    i--;
                }
            }

            // Empty terms left by repeated spaces still count here. They are skipped below, so
            // they lower the weighted maximum below 1. If every term was negated, the count is
            // zero and the weight is infinite, but the loop never runs and 0 is returned.
            var weight = 0.8 / search.Count;

            for (var j = 0; j < search.Count; j++)
            {
                if (string.IsNullOrEmpty(search[j].Trim()))
                    continue;

                // The terms just before and after this one are passed along, or null at either end
                // of the list.
                if (TelraRix.Extension.StringExtension.IsWithin(name, search[j], j > 0 ? search[j - 1] : null, j < search.Count - 1 ? search[j + 1] : null))
                {
                    if (!weighted)
                        return 1;

                    // The first match also adds a 0.2 base. With 4 terms the weight is 0.2, so two
                    // matches give 0.4 + 0.2 = 0.6 and four matches give 1.0.
                    d += d == 0 ? (0.2 + weight) : weight;
                }
            }

            return d;
        }

        private string _file;
        /// <summary>
        /// The file name
        /// </summary>
        public string FileName
        {
            get => _file;
            set
            {
                if (value != _file)
                {
                    _file = value;
                    OnPropertyChanged("File");
                }
            }
        }

        private long _size;
        /// <summary>
        /// The file size in bytes
        /// </summary>
        public long FileSize
        {
            get => _size;
            set
            {
                if (value != _size)
                {
                    _size = value;
                    OnPropertyChanged("Size");
                }
            }
        }

        /// <summary>
        /// Occurs when the background opacity is changed.
        /// </summary>
        public void OnBackgroundOpacityChanged() => OnPropertyChanged("BackgroundOpacity");

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying to a local means a handler removed after the null check cannot cause a null
            // call.
            var propertyChanged = PropertyChanged;

            if (propertyChanged != null)
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Returns the row's Id column whatever keys are passed.
        /// </summary>
        internal static global::TelraRix.Definition.DefinitionColumn GetDefinitionColumn(global::TelraRix.Definition.DefinitionRow row, int key1, int key2)
        {
            return row.Id;
        }

        internal static global::System.Drawing.Icon GetErrorIcon(int key1, int key2)
        {
            return global::System.Drawing.SystemIcons.Error;
        }

        internal static void SaveSettings(global::System.Configuration.ApplicationSettingsBase settings, int key1, int key2)
        {
            settings.Save();
        }

        internal static void SubscribeSelectionChanged(global::System.Windows.Controls.Primitives.Selector selector, global::System.Windows.Controls.SelectionChangedEventHandler handler, int key1, int key2)
        {
            selector.SelectionChanged += handler;
        }
    }
}
