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
            // Both extreme values count as no date and show the fixed word.
            if ((DateTime)value == DateTime.MaxValue)
                return "Never";
            if ((DateTime)value == DateTime.MinValue)
                return "Never";
            // A value at exactly midnight shows the date alone, in the current culture's short
            // format.
            if (((DateTime)value).TimeOfDay == default(TimeSpan))
                return ((DateTime)value).ToShortDateString();
            return ((DateTime)value).ToShortDateString() + " at " + ((DateTime)value).ToShortTimeString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
