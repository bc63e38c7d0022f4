/*
 * Builds a WPF tray notification from a title, a message, optional extra text and an optional
 * icon, all set once in the constructor. The static helpers stand apart from that control. Each
 * one runs a single statement on the object it is given: it subscribes an event, reads or sets a
 * property, or calls a cleaning or regex routine.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TelraRix.Definition;

namespace TelraRix
{
    /// <summary>
    /// Interaction logic for TrayNotification.xaml
    /// </summary>
    public partial class TrayNotification : ContentControl
    {
        #region constructor

        public TrayNotification(string title, string message, string extra, ImageSource icon)
        {
            // This must run before the named XAML elements are used, because they are only created
            // when the markup loads.
            this.InitializeComponent();
            this.TitleBlock.Text = title;
            this.MessageBlock.Text = message;
            // ExtraBlock starts collapsed in XAML; it is shown only for non-empty extra text, so
            // null or empty leaves no blank line.
            if (!string.IsNullOrEmpty(extra))
            {
                this.ExtraBlock.Visibility = Visibility.Visible;
                this.ExtraBlock.Text = extra;
            }

            // With a null icon, IconImage keeps its XAML source and the Auto column may collapse
            // to zero width.
            if (icon != null)
            {
                this.IconImage.Source = icon;
            }
        }

        #endregion constructor

        /// <summary>
        /// Each call adds the handler again, so calling this twice makes it run twice on every
        /// collapse.
        /// </summary>
        internal static void AddCollapsedHandler(global::System.Windows.Controls.Expander expander, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
        {
            expander.Collapsed += handler;
        }

        internal static string CleanString(string text, int key1, int key2)
        {
            return global::TelraRix.Extension.StringExtension.SafeClean(text);
        }

        /// <summary>
        /// This reads the laid-out height, which stays zero until WPF has measured and arranged the
        /// element.
        /// </summary>
        internal static double GetHeight(global::System.Windows.FrameworkElement element, int key1, int key2)
        {
            return element.ActualHeight;
        }

        internal static global::System.Windows.ResourceDictionary GetResources(global::System.Windows.FrameworkElement element, int key1, int key2)
        {
            return element.Resources;
        }

        internal static bool IsSearchPageZeroBased(global::TelraRix.Definition.SearchSite site, int key1, int key2)
        {
            return site.IsSearchPage0Based;
        }

        /// <summary>
        /// The pattern is a regular expression, and an invalid one throws. For example, "a1b22"
        /// with pattern "\d+" and replacement "#" gives "a#b#".
        /// </summary>
        internal static string ReplaceWithPattern(string input, string pattern, string replacement, int key1, int key2)
        {
            return global::System.Text.RegularExpressions.Regex.Replace(input, pattern, replacement);
        }

        internal static void SetFrom(global::TelraRix.Definition.EmailRequest request, string from, int key1, int key2)
        {
            request.From = from;
        }

        /// <summary>
        /// This only sets the shortcut text shown beside the menu item. It does not bind a key.
        /// </summary>
        internal static void SetInputGestureText(global::System.Windows.Controls.MenuItem menuItem, string text, int key1, int key2)
        {
            menuItem.InputGestureText = text;
        }

        internal static void SetIsHtml(global::TelraRix.Definition.EmailRequest request, bool isHtml, int key1, int key2)
        {
            request.IsHtml = isHtml;
        }
    }
}
