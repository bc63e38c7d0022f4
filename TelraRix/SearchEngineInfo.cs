/*
 * Holds the settings and progress of one search, namely the site, output format, paging position
 * and result counters, and is read and written with XmlSerializer. The site and format are kept as
 * series ids and turned into objects on demand by looking them up in the running application's
 * lists. The legacy "Name" and "Format" elements are accepted on load, turned into ids, and never
 * written back. The ShouldSerialize methods leave values out of the XML while they sit at their
 * defaults. The class also carries static helpers that each perform one member access on a WPF or
 * application object.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Xml.Serialization;
using Microsoft.Windows.Controls;
using Microsoft.Windows.Shell;
using Ookii.Dialogs.Wpf;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;
using TelraRix.WPF.TaskbarNotification;
using Views;
using Xceed.Wpf.Toolkit;
using Formatting = System.Xml.Formatting;


namespace TelraRix
{
    ///	<summary>
    /// Holds the parameters used for a search and for processing its results:
    /// Search Site, Format, Results Per Page and the paging position.
    ///	</summary>
    [Serializable]
    public class SearchEngineInfo
    {

        /// <summary>
        /// Cached site object, reused only while it is still in the application's SearchSites list.
        /// </summary>
        private SearchSite m_Site;
        /// <summary>
        /// Remembers the last name given through SiteOld; XmlIgnore keeps it out of the XML.
        /// </summary>
        [XmlIgnore]
        public string m_SiteOld;
        private FormatEnding m_Format;
        [XmlIgnore]
        public string m_FormatOld;
        /// <summary>
        /// A value of -1 marks the id as unset, and the id getters then fill in a default; the site
        /// getter tests for any negative value, while the format getter tests only for -1.
        /// </summary>
        private long m_SiteSeriesId = -1;
        private long m_FormatSeriesId = -1;
        /// <summary>
        /// Paging starts at page 1, and -1 marks the totals and page size as not yet known.
        /// </summary>
        private int m_CurrentPage = 1;
        private int m_TotalPages = -1;
        private int m_ResultsPerPage = -1;
        private int m_TotalResults = -1;
        private int m_redundantCount = 0;
        private int m_filteredCount = 0;
        private int m_BackCount = 0;
        private int m_SuccessfulCount = 0;

        public SearchEngineInfo() { }

        public override string ToString()
        {
            // Joins the site's definition name, the format, BackCount and CurrentPage, with
            // separator strings taken from TrackerData between them.
            return HowOftenToVisibilityConverter.GetDefinitionName(Site, 391, 457) + TrackerData.DecodeString5(30271804) +
                RoverWindow.GetFormat(Format, 429, 390) + TrackerData.DecodeString4(1906302232) +
                BackCount + TrackerData.DecryptString2(1140769496) + CurrentPage;
        }

        #region Properties
        #region Site

        public string SiteFormat
        {
            // Reading both ids can fill in the defaults; for example, ids 3 and 7 give "3", then
            // Statics.Separators[1], then "7".
            get { return SiteSeriesId + Statics.Separators[1] + FormatSeriesId; }
        }
        public bool IsBack
        {
            // True only when BackCount is positive and equals CurrentPage; for example, BackCount
            // 2 with page 2 gives true, and BackCount 0 always gives false.
            get { return (BackCount > 0) ? BackCount == CurrentPage : false; }
        }

        [XmlIgnore]
        public SearchSite Site
        {
            get
            {
                // When the cached site has been removed from or replaced in the application's
                // list, it is looked up again by SiteSeriesId and cached.
                if ((m_Site != null) && ((TelraRixApp)Application.Current).SearchSites.Contains(m_Site))
                    return m_Site;
                else
                    m_Site = AppActions.FindSearchSite(SiteSeriesId);
                return m_Site;
            }
        }
        [XmlElement(ElementName = "Name")]
        public string SiteOld
        {
            // Returns null and never serializes, so this element is read on load and never
            // written.
            get { return null; }
            set
            {
                // An empty name resets the id to -1, and the SiteSeriesId getter then swaps in the
                // default site on its next read.
                if (string.IsNullOrEmpty(value))
                    SiteSeriesId = -1;
                else
                {
                    m_SiteOld = value;
                    SiteSeriesId = AppActions.FindSearchSiteByName(value).SeriesId;
                }
            }
        }
        public bool ShouldSerializeSiteOld() { return false; }

        public long SiteSeriesId
        {
            get
            {
                // An unset id is replaced by the id of the site found under a fixed name from
                // TrackerData, and that id is cached.
                if (m_SiteSeriesId < 0)
                    m_SiteSeriesId = AppActions.FindSearchSiteByName(TrackerData.DecodeString2(306486764)).SeriesId;
                return m_SiteSeriesId;
            }
            set { if (m_SiteSeriesId != value) m_SiteSeriesId = value; }
        }
        /// <summary>
        /// The getter replaces -1 with the default, so this is false only if the default lookup
        /// itself yields -1.
        /// </summary>
        public bool ShouldSerializeSiteSeriesId() { return SiteSeriesId != -1; }

        #endregion
        #region Format

        [XmlIgnore]
        public FormatEnding Format
        {
            get
            {
                // Same refresh rule as Site: the cached format is used only while FormatEndings
                // still contains it.
                if ((m_Format != null) && ((TelraRixApp)Application.Current).FormatEndings.Contains(m_Format))
                    return m_Format;
                else
                    m_Format = AppActions.FindFormatEnding(FormatSeriesId);
                return m_Format;
            }

        }
        [XmlElement(ElementName = "Format")]
        public string FormatOld
        {
            get { return null; }
            set
            {
                // An empty value resets the id to -1, and FormatSeriesId then supplies the default
                // format on its next read.
                if (string.IsNullOrEmpty(value))
					FormatSeriesId = -1;
				else
				{
                    m_FormatOld = value;
                    FormatSeriesId = AppActions.FindFormatEndingByName(value).SeriesId;
                }
            }
        }
		public bool ShouldSerializeFormatOld() { return false; }

        public long FormatSeriesId
        {
            get
            {
                // Only exactly -1 triggers the default lookup; other negative values are returned
                // as they are.
                if (m_FormatSeriesId == -1)
                    m_FormatSeriesId = AppActions.FindFormatEndingByName(TrackerData.DecodeString4(1906302231)).SeriesId;
                return m_FormatSeriesId;
            }
            set { if (m_FormatSeriesId != value) m_FormatSeriesId = value; }
        }
		public bool ShouldSerializeFormatSeriesId() { return FormatSeriesId != -1; }
        #endregion

        #region I/O Counters

        /// <summary>
        /// The counters start at 0 and are written only when they are nonzero.
        /// </summary>
        public int redundantCount { get { return m_redundantCount; } set { if (m_redundantCount != value) m_redundantCount = value; } }
        public bool ShouldSerializeredundantCount() { return redundantCount != 0; }
        public int filteredCount { get { return m_filteredCount; } set { if (m_filteredCount != value) m_filteredCount = value; } }
        public bool ShouldSerializefilteredCount() { return filteredCount != 0; }
        public int BackCount { get { return m_BackCount; } set { if (m_BackCount != value) m_BackCount = value; } }
        public bool ShouldSerializeBackCount() { return (BackCount != 0); }
        public int SuccessfulCount { get { return m_SuccessfulCount; } set { if (m_SuccessfulCount != value) m_SuccessfulCount = value; } }
        public bool ShouldSerializeSuccessfulCount() { return SuccessfulCount != 0; }

        #endregion

        #region Pages

		[XmlIgnore]
		public int Page
		{
			get
			{
				// Turns CurrentPage into the site's page parameter; for example, page 3 with
				// multiplier 10 gives 20 on a zero-based site and 30 otherwise, and a multiplier
				// of 1 or less is ignored.
				if (TrayNotification.IsSearchPageZeroBased(Site, 573, 583))
				{
					if (Site.PageMultiplier > 1)
						return (CurrentPage - 1) * Site.PageMultiplier;
					else
						return CurrentPage - 1;
				}
				else if (Site.PageMultiplier > 1)
					return CurrentPage * Site.PageMultiplier;
				else
					return CurrentPage;
			}
		}



		/// <summary>  
		/// The current page in sequence for the iteration.  
		/// </summary>  
		/// <value>  
		/// The current page.  
		/// </value>  
		public int CurrentPage
		{
			get { return m_CurrentPage; }
			set
			{
				if (m_CurrentPage != value)
					m_CurrentPage = value;
			}
		}
		/// <summary>
		/// The default page 1 is left out of the XML.
		/// </summary>
		public bool ShouldSerializeCurrentPage() { return CurrentPage != 1; }

		/// <summary>  
		/// The number of pages to be collected for the search.  
		/// </summary>  
		/// <value>  
		/// The stored page count, or the count derived from the results, kept  
		/// within the page limit of the search site.  
		/// </value>  
		public int TotalPages
		{
			get
			{
				// Stays 0 when no site matches, and 0 means no cap is applied below.
				int pageLimit = 0;
				TelraRixApp app = (TelraRixApp)Application.Current;
				if ((app != null) && (app.SearchSites != null) && (app.SearchSites.Count > 0))
				{
					foreach (SearchSite item in app.SearchSites)
					{
						// Takes the limit from the first site with a definition name whose
						// SeriesId equals this search's id.
						if ((item != null) &&
							(HowOftenToVisibilityConverter.GetDefinitionName(item, 697, 759) != null) &&
							(SiteSeriesId != -1) &&
							(item.SeriesId == SiteSeriesId))
						{
							pageLimit = CommentData.ReadSearchPageLimit(item, 678, 660);
							break;
						}
					}
				}

				// With no stored count, the count is derived from the results, and the double
				// conversion avoids integer division; for example, 95 results at 10 per page gives
				// 10 pages, or 8 when the site limit is 8.
				if ((m_TotalPages == -1) && (ResultsPerPage > 0) && (TotalResults > 0))
				{
					int pages = Convert.ToInt32(Math.Ceiling(TotalResults / Convert.ToDouble(ResultsPerPage)));
					if ((pages > pageLimit) && (pageLimit > 0))
						return pageLimit;
					return pages;
				}

				// A stored count is also capped by the site limit, and -1 is returned when nothing
				// is known.
				if ((m_TotalPages > pageLimit) && (pageLimit > 0))
					return pageLimit;
				return m_TotalPages;
			}
			set
			{
				if (m_TotalPages != value)
					m_TotalPages = value;
			}
		}
		/// <summary>
		/// Tests the derived and capped getter value, so a derived count is written and comes back
		/// as the stored m_TotalPages on the next load.
		/// </summary>
		public bool ShouldSerializeTotalPages() { return TotalPages != -1; }

        /// <summary>  
        /// The maximum number of results to return in one chunk.  
        /// </summary>  
        /// <value>  
        /// The results per page. Hopefully close to the maximum number of  
        /// results allowed for a site page.  
        /// </value>  
        public int ResultsPerPage
        {
            // -1 until a page size is set; TotalPages derives a count only when this is positive.
            get { return m_ResultsPerPage; }
            set
            {
                if (m_ResultsPerPage != value)
                    m_ResultsPerPage = value;
            }
        }
        /// <summary>
        /// The unknown value -1 is left out of the XML.
        /// </summary>
        public bool ShouldSerializeResultsPerPage() { return ResultsPerPage != -1; }

        /// <summary>  
        /// The number of results discovered for this config, taken from the parsed  
        /// web result values.  
        /// </summary>  
        /// <value>  
        /// The total results.  
        /// </value>  
        public int TotalResults
        {
            // -1 until results are parsed; TotalPages derives a count only when this is positive.
            get { return m_TotalResults; }
            set
            {
                if (m_TotalResults != value)
                    m_TotalResults = value;
            }
        }
        public bool ShouldSerializeTotalResults() { return TotalResults != -1; }
        #endregion
        #endregion

        /// <summary>
        /// Removes the handler from PreviewMouseUp on the element.
        /// </summary>
        internal static void DetachMouseUpHandler(global::System.Windows.UIElement element, global::System.Windows.Input.MouseButtonEventHandler handler, int key1, int key2)
        {
            element.PreviewMouseUp -= handler;
        }

        /// <summary>
        /// Gives the column that the DataGrid sorting event refers to.
        /// </summary>
        internal static global::Microsoft.Windows.Controls.DataGridColumn GetEventColumn(global::Microsoft.Windows.Controls.DataGridSortingEventArgs e, int key1, int key2)
        {
            return e.Column;
        }

        /// <summary>
        /// Returns the selector's SelectedItems collection.
        /// </summary>
        internal static global::System.Collections.IList GetSelectedItems(global::System.Windows.Controls.Primitives.MultiSelector selector, int key1, int key2)
        {
            return selector.SelectedItems;
        }

        /// <summary>
        /// Reads the subscription's SubscriptionLength.
        /// </summary>
        internal static global::System.TimeSpan GetSubscriptionLength(global::TelraRix.Definition.Subscription subscription, int key1, int key2)
        {
            return subscription.SubscriptionLength;
        }

        /// <summary>
        /// Sets the program path that the jump task launches.
        /// </summary>
        internal static void SetApplicationPath(global::Microsoft.Windows.Shell.JumpTask task, string path, int key1, int key2)
        {
            task.ApplicationPath = path;
        }

        /// <summary>
        /// Assigns the body text of the email request.
        /// </summary>
        internal static void SetEmailBody(global::TelraRix.Definition.EmailRequest request, string body, int key1, int key2)
        {
            request.Body = body;
        }

        /// <summary>
        /// Sets the element's tooltip to any object, such as a string or a control.
        /// </summary>
        internal static void SetToolTip(global::System.Windows.FrameworkElement element, object toolTip, int key1, int key2)
        {
            element.ToolTip = toolTip;
        }

        /// <summary>
        /// Stores the given version on the connect request's TRVersion.
        /// </summary>
        internal static void SetTrVersion(global::TelraRix.Definition.ConnectRequest request, global::TelraRix.Definition.Version2 version, int key1, int key2)
        {
            request.TRVersion = version;
        }
    }
}
