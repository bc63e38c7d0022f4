/*
 * Converts a bound int to display text for a one-way WPF binding. Six reserved values
 * (int.MinValue, -1 and the four highest ints) each map to their own string fetched from
 * TrackerData, and every other value is formatted with ToString. The static helpers below each do
 * a single member access on a WPF or TelraRix object. They share no state and need no call order.
 */
using System;
using System.Text;
using System.Windows.Data;
using TelraRix;

namespace Views
{
    [ValueConversion(typeof(int), typeof(string))]
    public class IntToStringConverter2 : IValueConverter
    {
        /// <summary>
        /// The cast in the switch throws InvalidCastException when the bound value is null or is
        /// not a boxed int, for example a boxed long.
        /// </summary>
        object IValueConverter.Convert(object aValue, Type aTargetType, object aParameter, System.Globalization.CultureInfo aCulture)
        {
            switch ((int)aValue)
            {
                case int.MinValue:
                    return TrackerData.DecodeString6(2142989995);
                case -1:
                    return TrackerData.DecodeString(1703544183);
                case int.MaxValue:
                    return TrackerData.DecryptString(747579743);
                // The values 2147483646 through 2147483644 are int.MaxValue minus 1, 2 and 3.
                case 2147483646:
                    return TrackerData.DecodeString4(1906302311);
                case 2147483645:
                    return TrackerData.DecodeString3(361327458);
                case 2147483644:
                    return TrackerData.DecodeString5(30271813);
                // Any other value, such as 42, becomes "42". aCulture is not passed on, so
                // ToString uses the current thread culture.
                default:
                    return ((int)aValue).ToString();
            }
        }

        /// <summary>
        /// Only source-to-target conversion exists, so a binding that writes back through this
        /// converter throws here.
        /// </summary>
        object IValueConverter.ConvertBack(object aValue, Type aTargetType, object aParameter, System.Globalization.CultureInfo aCulture)
        {
            throw new NotSupportedException();
        }

        internal static void AddCommandBinding(global::System.Windows.Input.CommandBindingCollection bindings, global::System.Windows.Input.CommandBinding binding, int key1, int key2)
        {
            bindings.Add(binding);
        }

        /// <summary>
        /// The grid's own live collection is returned, so columns added or removed through it
        /// change the grid directly.
        /// </summary>
        internal static global::System.Windows.Controls.ColumnDefinitionCollection GetColumnDefinitions(global::System.Windows.Controls.Grid grid, int key1, int key2)
        {
            return grid.ColumnDefinitions;
        }

        internal static global::System.Windows.Threading.Dispatcher GetDispatcher(global::System.Windows.Application application, int key1, int key2)
        {
            return application.Dispatcher;
        }

        internal static bool IsRequired(global::TelraRix.Definition.DefinitionPropertyInfo propertyInfo, int key1, int key2)
        {
            return propertyInfo.Required;
        }

        internal static void SetImageSource(global::System.Windows.Controls.Image image, global::System.Windows.Media.ImageSource source, int key1, int key2)
        {
            image.Source = source;
        }

        /// <summary>
        /// Sets Silent on the browser's underlying IWebBrowser2, which WPF does not expose. The COM object
        /// exists only once the control has been created, so an early call throws.
        /// </summary>
        internal static void SetSilentMode(global::System.Windows.Controls.WebBrowser browser, bool silent, int key1, int key2)
        {
            ((dynamic)typeof(global::System.Windows.Controls.WebBrowser).GetField("_axIWebBrowser2", global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.NonPublic).GetValue(browser)).Silent = silent;
        }
    }
}
