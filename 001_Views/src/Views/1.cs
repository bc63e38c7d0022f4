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
    /// <summary>
    /// One-way converter from an optional flag to Visibility; null counts as false, so a null value
    /// is Collapsed normally and Visible when inverted.
    /// </summary>
    [ValueConversion(typeof(Nullable<bool>), typeof(Visibility))]
    public class NullableBoolToVisibilityConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Nullable<bool> normal;
            Nullable<bool> inverted;

            // Any non-null parameter inverts the result; its value and type are never read, so
            // "False" still inverts.
            if (parameter != null)
            {
                // The unboxing cast throws InvalidCastException if the bound value is not a bool
                // or null.
                inverted = (Nullable<bool>)value;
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
                if (normal.GetValueOrDefault())
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings are supported; a two-way binding fails on the first write
            // back.
            throw new System.NotSupportedException();
        }
    }
}
namespace Views
{
    [ValueConversion(typeof(HowOftens), typeof(Visibility))]
    public class HowOftenToVisibilityConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only HowOftens.New hides the element; every other value, including any added later,
            // shows it.
            if ((HowOftens)value == HowOftens.New)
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
    }
}
