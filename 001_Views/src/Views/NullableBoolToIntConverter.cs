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
            // Unboxing to bool? lets a null value through as "no value", which maps to 0; a boxed
            // value of any other type throws InvalidCastException.
            var isReversed = (bool?)aValue;
            if (isReversed == true)
                return 1;
            if (isReversed == false)
                return -1;
            return 0;
        }

        /// <summary>
        /// The binding is one-way only, so writing a value back from the target throws.
        /// </summary>
        object IValueConverter.ConvertBack(object aValue, Type aTargetType, object aParameter, System.Globalization.CultureInfo aCulture)
        {
            throw new NotSupportedException();
        }
    }
}
