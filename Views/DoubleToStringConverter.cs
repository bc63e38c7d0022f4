/*
 * Turns a double into display text for a one-way WPF binding. Values that helper checks flag as
 * minimum, NaN or infinite get a string looked up by number; every other value is rounded to two
 * decimals. The class also holds static wrappers around framework calls. All but two of them
 * ignore their two int arguments; the other two branch on the XOR of those arguments.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using TelraRix.Definition;

namespace Views
{
    [ValueConversion(typeof(double), typeof(string))]
    public class DoubleToStringConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double rounded;

            // The cast unboxes, so a value that is not a boxed double, including null, throws
            // here.
            if ((double)value == double.MinValue)
            { return TelraRix.TrackerData.DecryptString(747579736); }

            if ((double)value == double.MinValue)
            { return TelraRix.TrackerData.DecryptString3(1354512427); }

            if ((double)value == double.MinValue)
            { return TelraRix.TrackerData.DecodeString6(2142989994); }

            if (TelraRix.DefinitionManager.IsNotANumber((double)value, 948, 966))
            { return TelraRix.TrackerData.DecryptString4(481312009); }

            if (OptionsWindow.IsInfinitePositive((double)value, 82, 66))
            { return TelraRix.TrackerData.DecryptString2(1140769480); }

            if (TelraRix.HoverBubble.IsNegativeInfinity((double)value, 654, 668))
            { return TelraRix.TrackerData.DecryptString3(1354512426); }

            // For example, 3.14159 becomes 3.14.
            rounded = Math.Round((double)value, 2);

            // Formatting uses the current thread culture, not the culture argument.
            return rounded.ToString();
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any binding that writes back through this converter will throw.
            throw new NotSupportedException();
        }

        internal static Application GetCurrentApplication(int first, int second)
        {
            return Application.Current;
        }

        internal static DispatcherOperation BeginInvokeOnDispatcher(Dispatcher dispatcher, Delegate method, object[] args, int first, int second)
        {
            // The call queues the delegate and returns the operation without waiting for it to
            // run.
            return dispatcher.BeginInvoke(method, args);
        }

        internal static int GetStringLength(string text, int first, int second)
        {
            return text.Length;
        }

        internal static int GetClickCount(MouseButtonEventArgs args, int first, int second)
        {
            return args.ClickCount;
        }

        internal static Thickness GetMargin(FrameworkElement element, int first, int second)
        {
            return element.Margin;
        }

        internal static bool IsPropertyReadOnly(DefinitionPropertyInfo property, int first, int second)
        {
            return property.IsReadOnly;
        }

        internal static void SetRequestVersion(GetDefinitionRequest request, Version2 version, int first, int second)
        {
            // The version is set only when the XOR of the two arguments is 28, for example 0 and
            // 28. Otherwise the request is left unchanged.
            if ((second ^ first) == 28)
                request.TRVersion = version;
        }

        internal static SettingsProvider GetSettingsProvider(SettingsProviderCollection providers, string name, int first, int second)
        {
            return providers[name];
        }

        internal static object GetPropertyValue(PropertyInfo property, object target, object[] index, int first, int second)
        {
            return property.GetValue(target, index);
        }

        internal static string GetSiteText(SearchSite site, int first, int second)
        {
            // An XOR of 16 selects the comment pattern. Any other value selects the home page
            // address.
            if ((second ^ first) == 16)
                return site.RgxComment;
            else
                return site.HomePageURL;
        }

        internal static Version2 GetNewVersion(UpdateInfo info, int first, int second)
        {
            return info.NewVersion;
        }
    }
}
