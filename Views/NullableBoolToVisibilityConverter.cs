  /*
   * WPF value converters that turn a nullable bool or a HowOftens value into Visibility for
   * one-way bindings. Each converter class also holds small internal static helpers that forward
   * to a single framework or model call. The two trailing int arguments on those helpers affect
   * the result only in GetDownloadCount.
   */
  using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using System.Diagnostics.CodeAnalysis;
using Ookii.Dialogs.Wpf;
using DefinitionBase = TelraRix.Definition.DefinitionBase;

namespace Views
{
    [ValueConversion(typeof(Nullable<bool>), typeof(Visibility))]
    public class NullableBoolToVisibilityConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Nullable<bool> normal;
            Nullable<bool> inverted;

            // Any non-null ConverterParameter inverts the mapping, whatever its value, even the
            // string "false": true gives Collapsed, while false or null gives Visible.
            if (parameter != null)
            {
                // A null value unboxes to an empty Nullable<bool>, but a value of any other type,
                // such as a string, throws InvalidCastException here.
                inverted = (Nullable<bool>)value;
                // GetValueOrDefault treats null as false, so a null source shows the element in
                // inverted mode.
                if (inverted.GetValueOrDefault())
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            else
            {
                normal = (Nullable<bool>)value;
                // Only true shows the element; both false and null fall through to Collapsed.
                if (normal.GetValueOrDefault())
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion runs one way only, so a TwoWay binding throws as soon as the target
            // writes a value back.
            throw new System.NotSupportedException();
        }

        internal static void AttachPastingHandler(global::System.Windows.DependencyObject element, global::System.Windows.DataObjectPastingEventHandler handler, int key1, int key2)
        {
            // Registers the handler for the DataObject.Pasting attached event on this element.
            global::System.Windows.DataObject.AddPastingHandler(element, handler);
        }

        internal static global::System.DateTimeOffset GetCurrentTime(int key1, int key2)
        {
            // Returns local time with its UTC offset, not UTC.
            return global::System.DateTimeOffset.Now;
        }

        /// <summary>
        /// Two download counts share this helper: XOR 110 reads DownloadsToday, any other key pair (111 at
        /// the call site) DownloadsThisWeek.
        /// </summary>
        internal static int GetDownloadCount(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return (key1 ^ key2) == 110 ? response.DownloadsToday : response.DownloadsThisWeek;
        }

        internal static global::System.TimeSpan GetTimeOfDay(ref global::System.DateTime date, int key1, int key2)
        {
            // Gives the time elapsed since midnight, so 14:30 on any date yields a span of 14
            // hours 30 minutes.
            return date.TimeOfDay;
        }

        internal static global::System.Windows.DependencyObject GetVisualParent(global::System.Windows.DependencyObject element, int key1, int key2)
        {
            // Returns null when the element is the root of its visual tree.
            return global::System.Windows.Media.VisualTreeHelper.GetParent(element);
        }

        internal static void SetVerticalAlignment(global::System.Windows.FrameworkElement element, global::System.Windows.VerticalAlignment alignment, int key1, int key2)
        {
            element.VerticalAlignment = alignment;
        }

        internal static void ShowWindow(global::System.Windows.Window window, global::System.Windows.Window owner, int key1, int key2)
        {
            global::TelraRix.Extension.WindowExtension.Show(window, owner);
        }
    }
}
namespace Views
{
    [ValueConversion(typeof(HowOftens), typeof(Visibility))]
    public class HowOftenToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Unboxing a null value to the enum throws NullReferenceException, and a boxed value of
        /// another type throws InvalidCastException.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only HowOftens.Once hides the element; Daily and Weekly show it.
            if ((HowOftens)value == HowOftens.Once)
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotSupportedException();
        }

        internal static bool ActivateWindow(global::System.Windows.Window window, int key1, int key2)
        {
            // Returns whether the window was brought to the foreground and activated.
            return window.Activate();
        }

        internal static global::System.Delegate CreateHandler(global::System.Type delegateType, object target, string method, int key1, int key2)
        {
            // Binds an instance method of target by name; it throws ArgumentException if no method
            // with a matching signature exists.
            return global::System.Delegate.CreateDelegate(delegateType, target, method);
        }

        internal static string GetDefinitionName(global::TelraRix.Definition.DefinitionBase definition, int key1, int key2)
        {
            return definition.Name;
        }

        internal static int GetDisplayIndex(global::System.Windows.Controls.DataGridColumn column, int key1, int key2)
        {
            // Gives the column's position in display order, which can differ from its index in the
            // grid's Columns collection after the user reorders columns.
            return column.DisplayIndex;
        }

        internal static bool IsAdministrator(global::TelraRix.Definition.StartDefinitionManagerResponse response, int key1, int key2)
        {
            return response.IsAdmin;
        }

        internal static global::System.Text.RegularExpressions.Match MatchPattern(global::System.Text.RegularExpressions.Regex regex, string input, int key1, int key2)
        {
            // When nothing matches, this returns a Match whose Success is false rather than null.
            return regex.Match(input);
        }

        internal static string ReplaceText(string text, string oldValue, string newValue, int key1, int key2)
        {
            // Replaces every ordinal occurrence; an empty oldValue throws ArgumentException, and a
            // null newValue removes the matches.
            return text.Replace(oldValue, newValue);
        }
    }
}
