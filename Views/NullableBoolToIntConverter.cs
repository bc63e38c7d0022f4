/*
 * Maps a nullable bool to an int for a one-way WPF binding: true gives 1, false gives -1, and null
 * gives 0, which suits a three-state check box feeding a sort direction or similar sign.
 * ConvertBack throws. The static helpers each forward one call: subscribing event handlers,
 * reading a match or element name, picking one of two subscription flags by key, replacing text
 * through StringExtension.SafeReplace, setting a selector's item, and asking a search site whether
 * input holds an error.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace Views
{
    [ValueConversion(typeof(int), typeof(int))]
    public class NullableBoolToIntConverter : IValueConverter
    {
        object IValueConverter.Convert(object aValue, Type aTargetType, object aParameter, System.Globalization.CultureInfo aCulture)
        {
            // The cast accepts a boxed bool or null. A boxed value of any other type, such as an
            // int, throws InvalidCastException.
            var isReversed = (bool?)aValue;
            if (isReversed == true)
                return 1;
            if (isReversed == false)
                return -1;
            return 0;
        }

        object IValueConverter.ConvertBack(object aValue, Type aTargetType, object aParameter, System.Globalization.CultureInfo aCulture)
        {
            throw new NotSupportedException();
        }

        internal static void AddUncheckedHandler(global::System.Windows.Controls.Primitives.ToggleButton button, global::System.Windows.RoutedEventHandler handler, int key1, int key2)
        {
            button.Unchecked += handler;
        }

        /// <summary>
        /// PreviewMouseUp tunnels from the root down, so the handler runs before the element's
        /// descendants receive MouseUp.
        /// </summary>
        internal static void AttachPreviewMouseUpHandler(global::System.Windows.UIElement element, global::System.Windows.Input.MouseButtonEventHandler handler, int key1, int key2)
        {
            element.PreviewMouseUp += handler;
        }

        /// <summary>
        /// Value is the whole matched text rather than a capture group, and it is empty when the
        /// match failed.
        /// </summary>
        internal static string GetCaptureValue(global::System.Text.RegularExpressions.Match match, int key1, int key2)
        {
            return match.Value;
        }

        internal static string GetElementName(global::System.Windows.FrameworkElement element, int key1, int key2)
        {
            return element.Name;
        }

        /// <summary>
        /// Two subscription flags share this helper: XOR 17 reads Details, any other key pair (18 at the
        /// call site) DetailsPageLink.
        /// </summary>
        internal static bool IsDetailsEnabled(global::TelraRix.Definition.Subscription subscription, int key1, int key2)
        {
            // For example, key1 5 and key2 20 give 5 XOR 20 = 17, so Details is read.
            return (key1 ^ key2) == 17 ? subscription.Details : subscription.DetailsPageLink;
        }

        internal static string ReplaceSafely(string input, string oldValue, string newValue, bool ignoreCase, int key1, int key2)
        {
            return global::TelraRix.Extension.StringExtension.SafeReplace(input, oldValue, newValue, ignoreCase);
        }

        internal static void SetSelectedItem(global::System.Windows.Controls.Primitives.Selector selector, object item, int key1, int key2)
        {
            selector.SelectedItem = item;
        }

        internal static bool SiteContainsError(global::TelraRix.Definition.SearchSite site, string input, int key1, int key2)
        {
            return site.ContainsError(input);
        }
    }
}
