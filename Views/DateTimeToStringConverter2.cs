/*
 * Formats a DateTime for one-way WPF bindings: either extreme DateTime value shows as "Never",
 * midnight shows the short date alone, and any other time shows the date plus the short time. The
 * static helpers return a property, call a framework or library method, or choose between two
 * actions from the XOR of two integers.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Views
{
    [ValueConversion(typeof(DateTime), typeof(string))]
    public class DateTimeToStringConverter2 : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed with no type check, so a null or non-DateTime input throws
            // here.
            if ((DateTime)value == DateTime.MaxValue)
                return "Never";
            if ((DateTime)value == DateTime.MinValue)
                return "Never";
            // Only an exact midnight drops the time part; a single tick past midnight adds " at "
            // and the short time, formatted in the current thread culture, not the culture
            // argument.
            if (((DateTime)value).TimeOfDay == default(TimeSpan))
                return ((DateTime)value).ToShortDateString();
            return ((DateTime)value).ToShortDateString() + " at " + ((DateTime)value).ToShortTimeString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static bool CheckWindowActive(global::System.Windows.Window window, int key1, int key2)
        {
            // When key1 XOR key2 is 3 this only reads IsActive; otherwise it calls Activate and
            // returns that result.
            return (key1 ^ key2) == 3 ? window.IsActive : window.Activate();
        }

        internal static global::System.Windows.Media.Imaging.BitmapFrame CreateBitmapFrame(global::System.IO.Stream stream, int key1, int key2)
        {
            return global::System.Windows.Media.Imaging.BitmapFrame.Create(stream);
        }

        internal static global::System.Globalization.CultureInfo GetCurrentCulture(global::System.Threading.Thread thread, int key1, int key2)
        {
            return thread.CurrentCulture;
        }

        internal static int GetSelectedIndex(global::System.Windows.Controls.Primitives.Selector selector, int key1, int key2)
        {
            return selector.SelectedIndex;
        }

        internal static bool IsSuccess(global::System.Text.RegularExpressions.Match match, int key1, int key2)
        {
            return match.Success;
        }

        internal static global::System.Windows.Media.Color ParseColor(string text, int key1, int key2)
        {
            return global::TelraRix.Extension.StringExtension.ToColor(text);
        }

        internal static void SetDialogPath(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, string path, int key1, int key2)
        {
            // An XOR of 114 sets FileName; any other result sets InitialDirectory.
            if ((key1 ^ key2) == 114) dialog.FileName = path; else dialog.InitialDirectory = path;
        }

        internal static long ToLong(double value, int key1, int key2)
        {
            // Rounds to nearest with ties to even (2.5 becomes 2, 3.5 becomes 4) and throws
            // OverflowException outside the long range.
            return global::System.Convert.ToInt64(value);
        }
    }
}
