/*
 * Turns a TimeSpan into a two-decimal count in the largest fitting unit (seconds, minutes, hours,
 * days or weeks) for one-way WPF bindings. The same unit ladder is applied to the time since
 * DateTime's default value, and a value whose text matches that result is shown as "0 seconds".
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Views
{
    [ValueConversion(typeof(TimeSpan), typeof(string))]
    public class TimeSpanToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string formattedTimeSpan = null;
            var timeSpanValue = (TimeSpan)value;
            // Each threshold is an exclusive upper bound: 90 seconds gives "1.50 minutes" and 36
            // hours gives "1.50 days". Negative spans fall into the seconds branch, and N2 follows
            // the current thread culture.
            if (timeSpanValue < new TimeSpan(0, 1, 0))
                formattedTimeSpan = timeSpanValue.TotalSeconds.ToString("N2") + " seconds";
            else if (timeSpanValue < new TimeSpan(1, 0, 0))
                formattedTimeSpan = timeSpanValue.TotalMinutes.ToString("N2") + " minutes";
            else if (timeSpanValue < new TimeSpan(1, 0, 0, 0))
                formattedTimeSpan = timeSpanValue.TotalHours.ToString("N2") + " hours";
            else if (timeSpanValue < new TimeSpan(7, 0, 0, 0))
                formattedTimeSpan = timeSpanValue.TotalDays.ToString("N2") + " days";
            else if (timeSpanValue >= new TimeSpan(7, 0, 0, 0))
                formattedTimeSpan = (timeSpanValue.TotalDays / 7).ToString("N2") + " weeks";

            string formattedElapsed = null;
            // default(DateTime) is midnight of year one, so this span lands in the weeks branch
            // for any realistic clock.
            var elapsed = DateTime.Now - default(DateTime);
            if (elapsed < new TimeSpan(0, 1, 0))
                formattedElapsed = elapsed.TotalSeconds.ToString("N2") + " seconds";
            else if (elapsed < new TimeSpan(1, 0, 0))
                formattedElapsed = elapsed.TotalMinutes.ToString("N2") + " minutes";
            else if (elapsed < new TimeSpan(1, 0, 0, 0))
                formattedElapsed = elapsed.TotalHours.ToString("N2") + " hours";
            else if (elapsed < new TimeSpan(7, 0, 0, 0))
                formattedElapsed = elapsed.TotalDays.ToString("N2") + " days";
            else
                formattedElapsed = (elapsed.TotalDays / 7).ToString("N2") + " weeks";

            // The comparison is on formatted text, so a value that rounds to the same two-decimal
            // week count also yields "0 seconds".
            if (formattedTimeSpan == formattedElapsed)
                return "0 seconds";
            return formattedTimeSpan;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        internal static string GetBaseUrl(global::TelraRix.Definition.ProxySite site, int key1, int key2)
        {
            return site.BaseUrl;
        }

        internal static global::System.DateTime GetDateAdded(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
        {
            return response.DateAdded;
        }

        internal static int GetMinorVersion(global::System.Version version, int key1, int key2)
        {
            return version.Minor;
        }
    }
}
