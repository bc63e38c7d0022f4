/*
 * Maps a bound int or double to its sign (1, 0 or -1) for WPF binding, with Int32.MinValue, and
 * for doubles also Double.MinValue, treated as 0. Conversion runs one way only. The static helpers
 * below each wrap a single framework or model call, such as reading a property, comparing values
 * or loading an assembly, and each takes two extra int arguments; GetSiteFlag is the only one
 * whose result they decide.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using TelraRix.Definition;

namespace Views
{
    [ValueConversion(typeof(int), typeof(int))]
    public class IntValueConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null value throws here at GetType(). Example: -5 gives -1, while -2147483648 gives
            // 0 through the MinValue check.
            if (value.GetType() == typeof(Int32))
            {
                if ((Int32)value > 0)
                    return 1;
                if ((Int32)value == 0)
                    return 0;
                if ((Int32)value == Int32.MinValue)
                    return 0;
                else
                    return -1;
            }
            // Any value that is not an int must be a boxed double, because this is an unboxing
            // cast; a boxed float or decimal throws InvalidCastException. Example: 2.5 gives 1,
            // -2147483648.0 gives 0 and -0.1 gives -1.
            if ((Double)value > 0)
                return 1;
            if ((Double)value == 0)
                return 0;
            if ((Double)value == Int32.MinValue)
                return 0;
            if ((Double)value == Double.MinValue)
                return 0;
            else
                return -1;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Binding back from target to source is refused, so a binding through this converter
            // must be one-way.
            throw new NotSupportedException();
        }

        internal static GroupCollection GetMatchGroups(Match match, int key1, int key2)
        {
            return match.Groups;
        }

        internal static Process GetRunningProcess(int key1, int key2)
        {
            return Process.GetCurrentProcess();
        }

        internal static Assembly LoadAssembly(AssemblyName name, int key1, int key2)
        {
            return Assembly.Load(name);
        }

        internal static Cursor GetHandCursor(int key1, int key2)
        {
            return Cursors.Hand;
        }

        internal static bool IsLessThan(TimeSpan left, TimeSpan right, int key1, int key2)
        {
            return left < right;
        }

        internal static bool AreDatesEqual(DateTime left, DateTime right, int key1, int key2)
        {
            return left == right;
        }

        internal static void SetWindowIcon(Window window, ImageSource icon, int key1, int key2)
        {
            window.Icon = icon;
        }

        internal static Type GetObjectType(object value, int key1, int key2)
        {
            return value.GetType();
        }

        internal static bool IsDateBefore(DateTime left, DateTime right, int key1, int key2)
        {
            return left < right;
        }

        internal static double GetWindowTop(Window window, int key1, int key2)
        {
            return window.Top;
        }

        internal static bool GetSiteFlag(SearchSite site, int key1, int key2)
        {
            // The two keys select which flag is read. For example, key1 = 32 and key2 = 7 give 39,
            // which returns AnonymouseAlways; any other pair returns NoResults404.
            if ((key2 ^ key1) == 39)
                return site.AnonymouseAlways;
            return site.NoResults404;
        }

        internal static void SetProcessFileName(ProcessStartInfo startInfo, string fileName, int key1, int key2)
        {
            startInfo.FileName = fileName;
        }

        internal static void SetRewardId(PostRewardRequest request, long rewardId, int key1, int key2)
        {
            request.RewardId = rewardId;
        }

        internal static bool IsFileReadOnly(FileInfo file, int key1, int key2)
        {
            return file.IsReadOnly;
        }

        internal static TimeZone GetCurrentTimeZone(int key1, int key2)
        {
            return TimeZone.CurrentTimeZone;
        }

        internal static string ConvertToString(object value, int key1, int key2)
        {
            // string.Concat with one object argument returns the empty string for null and
            // value.ToString() otherwise, so this call never returns null.
            return string.Concat(value);
        }
    }
}
