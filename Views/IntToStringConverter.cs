/*
 * Two one-way WPF value converters turn numbers into display text. One handles boxed int, long or
 * double and shows a sentinel string for a minimum value, and the other scales a byte count into a
 * unit with a suffix. Both ConvertBack methods throw NotSupportedException, so bindings using them
 * must be one-way. Format strings and suffixes come from TrackerData lookups by number, and the
 * extra static helpers each read or set a single property, some choosing the property by the XOR
 * of two keys.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    [ValueConversion(typeof(int), typeof(string))]
    public class IntToStringConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value has no type and throws here before any branch. Types are compared
            // exactly, so short, float or decimal fall through to the final return.
            Type valueType = value.GetType();

            if (valueType == typeof(int))
            {
                int intValue = (int)value;
                // int.MinValue marks a missing value and gets a TrackerData string instead of
                // digits.
                if (intValue == int.MinValue)
                    return TrackerData.DecodeString2(306486686);
                return intValue.ToString();
            }

            if (valueType == typeof(long))
            {
                long longValue = (long)value;
                // This compares against int.MinValue, not long.MinValue, so long.MinValue prints
                // as digits.
                if (longValue == -2147483648L)
                    return TrackerData.DecryptString3(1354512420);
                return longValue.ToString();
            }

            if (valueType == typeof(double))
            {
                double doubleValue = (double)value;
                // Both int.MinValue and double.MinValue count as the sentinel for doubles.
                if (doubleValue == -2147483648.0 || doubleValue == double.MinValue)
                    return TrackerData.DecryptString2(1140769473);
                // Formatting uses the current thread culture, not the culture argument.
                return doubleValue.ToString();
            }

            // Any other type, such as a string, gets one fixed TrackerData string.
            return TrackerData.DecryptString4(481312010);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static object GetResource(global::System.Windows.ResourceDictionary resources, object resourceKey, int key1, int key2)
        {
            // The two ints do not affect the lookup.
            return resources[resourceKey];
        }

        internal static global::System.Windows.Media.SolidColorBrush GetStatusBrush(int key1, int key2)
        {
            // The result is Brushes.Red whatever keys are passed.
            return global::System.Windows.Media.Brushes.Red;
        }
    }

    [ValueConversion(typeof(long), typeof(string))]
    public class LongToSizeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value is unboxed directly, so a boxed int throws InvalidCastException.
            long size = (long)value;
            // This uses the same TrackerData key as the int converter's sentinel text.
            if (size == long.MinValue)
                return TrackerData.DecodeString2(306486686);

            // The bounds are inclusive, and every negative size except long.MinValue also lands
            // here. For example, 1024 formats as bytes, while 1025 goes on to kilobytes as 1025 /
            // 1024 ≈ 1.0009.
            if (size <= 1024L)
                return size.ToString(TrackerData.DecodeString3(361327461)) + TrackerData.DecodeString3(361327460);

            if (size <= 1048576L)
            {
                // The size is parsed back from its own decimal text, with double.MinValue as the
                // fallback argument. For example, 1048576 passes the <= check and gives 1024
                // kilobytes.
                double kilobytes = StringExtension.SafeToDouble(size.ToString(), double.MinValue) / 1024d;
                return kilobytes.ToString(TrackerData.DecryptString4(481312011)) + TrackerData.DecryptString4(481312008);
            }

            if (size <= 1073741824L)
            {
                double megabytes = StringExtension.SafeToDouble(size.ToString(), double.MinValue) / 1048576d;
                return megabytes.ToString(TrackerData.DecodeString4(1906302310)) + TrackerData.DecodeString4(1906302308);
            }

            if (size <= 1099511627776L)
            {
                double gigabytes = StringExtension.SafeToDouble(size.ToString(), double.MinValue) / 1073741824d;
                return gigabytes.ToString(TrackerData.DecryptString2(1140769482)) + TrackerData.DecryptString2(1140769483);
            }

            // Only sizes above 1099511627776 (2^40) reach this branch. It reuses the megabyte
            // format key with its own suffix key.
            double terabytes = StringExtension.SafeToDouble(size.ToString(), double.MinValue) / 1099511627776d;
            return terabytes.ToString(TrackerData.DecodeString4(1906302310)) + TrackerData.DecodeString4(1906302309);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Two date comparisons share this helper: XOR 10 asks whether first is later than second, any
        /// other key pair (11 at the call sites) whether the two dates differ.
        /// </summary>
        internal static bool CompareDates(global::System.DateTime first, global::System.DateTime second, int key1, int key2)
        {
            return (key1 ^ key2) == 10 ? first > second : first != second;
        }

        internal static string GetInitialDirectory(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, int key1, int key2)
        {
            // As in the other single-property helpers here, the two keys do not change the result.
            return dialog.InitialDirectory;
        }

        internal static global::System.TimeSpan GetTimeDownloadsLeft(global::TelraRix.Definition.Subscription subscription, int key1, int key2)
        {
            return subscription.TimeDownloadsLeft;
        }

        internal static int GetTrialDownloads(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return response.TrialDownloads;
        }

        /// <summary>
        /// Three request fields share this helper: XOR 49 sets Bios, 50 ProcessorId, any other key pair
        /// (51 at the call sites) Uuid.
        /// </summary>
        internal static void SetHardwareId(global::TelraRix.Definition.ConnectRequest request, string value, int key1, int key2)
        {
            switch (key1 ^ key2)
            {
                case 49: request.Bios = value; break;
                case 50: request.ProcessorId = value; break;
                default: request.Uuid = value; break;
            }
        }

        internal static void SetUserAgent(global::System.Net.HttpWebRequest request, string userAgent, int key1, int key2)
        {
            request.UserAgent = userAgent;
        }

        internal static void SetUtcOffset(global::TelraRix.Definition.ConnectRequest request, global::System.TimeSpan offset, int key1, int key2)
        {
            request.UtcOffset = offset;
        }
    }
}
