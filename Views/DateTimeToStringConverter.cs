/*
 * Turns a bound DateTime into display text for a one-way WPF binding. The class also holds static
 * helpers, each forwarding a single framework call such as event invocation, collection adds,
 * navigation or parsing.
 */
using System;
using System.Globalization;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using TelraRix.Extension;

namespace Views
{
   [ValueConversion(typeof(DateTime), typeof(string))]
   public class DateTimeToStringConverter : IValueConverter
   {
      public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
      {
         // Unboxing a null value here throws NullReferenceException. The two extreme DateTime
         // values are checked first and mapped to one fixed text from TrackerData, so they never
         // reach the date formatting below.
         if (IntValueConverter.AreDatesEqual((DateTime)value, DateTime.MaxValue, 191, 139) || IntValueConverter.AreDatesEqual((DateTime)value, DateTime.MinValue, 353, 341))
         {
            return TelraRix.TrackerData.DecodeString4(1906302315);
         }
         DateTime date = (DateTime)value;
         // A time of day that compares equal to a zero TimeSpan, that is midnight, takes the
         // date-only branch through HoverBubbleAdorner.FormatShortDate. Any other time falls
         // through to the date plus time.
         if (MainWindow5.TimeSpansEqual(NullableBoolToVisibilityConverter.GetTimeOfDay(ref date, 422, 481), default(TimeSpan), 741, 659))
         {
            return HoverBubbleAdorner.FormatShortDate(ref date, 433, 492);
         }
         // Both parts are formatted with the current thread culture, not the culture argument.
         return date.ToShortDateString() + TelraRix.TrackerData.DecryptString2(1140769486) + date.ToShortTimeString();
      }

      public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
      {
         throw new NotSupportedException();
      }

      internal static void InvokeHandler(EventHandler handler, object sender, EventArgs args, int key, int check)
      {
         handler.Invoke(sender, args);
      }

      internal static bool IsPrefixMatch(string text, string prefix, int key, int check)
      {
         // The two integers pick the comparison. Key 0 with check 31 gives 31 and uses
         // StringExtension.SafeStartsWith, while key 0 with check 30 gives 30 and falls back to
         // the culture-sensitive string.StartsWith.
         if ((check ^ key) == 31)
         {
            return StringExtension.SafeStartsWith(text, prefix);
         }
         return text.StartsWith(prefix);
      }

      internal static int AddElement(UIElementCollection collection, UIElement element, int key, int check)
      {
         return collection.Add(element);
      }

      internal static void NavigateTo(WebBrowser browser, Uri address, int key, int check)
      {
         browser.Navigate(address);
      }

      internal static float ParseSingle(string text, int key, int check)
      {
         // Convert.ToSingle returns 0 for a null string and parses with the current culture. "1.5"
         // yields 1.5 under an en-US culture, and text that isn't a number throws FormatException.
         return System.Convert.ToSingle(text);
      }

      internal static void SetKeepAlive(HttpWebRequest request, bool keepAlive, int key, int check)
      {
         request.KeepAlive = keepAlive;
      }

      internal static DateTime GetDate(ref DateTime date, int key, int check)
      {
         return date.Date;
      }
   }
}
