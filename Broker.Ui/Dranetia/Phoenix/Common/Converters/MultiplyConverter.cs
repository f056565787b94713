/*
 * Multiplies every bound value as a double, starting from 1.0, so an empty array gives 1.0. For
 * example, values {2, "1.5"} give 3.0. When RoundToDecimalPlaces is 2, a result of 3.14159 becomes
 * 3.14.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Dranetia.Phoenix.Common.Converters
{
    /// <summary>
    /// Multiplies multiple input components
    /// </summary>
    public class MultiplyConverter : IMultiValueConverter
    {
        /// <summary>
        /// Optional parameter to limit the decimal place included in the multiplication result.
        /// </summary>
        public int? RoundToDecimalPlaces { get; set; }

        /// <inheritdoc/>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = 1.0;
            for (var i = 0; i < values.Length; i++)
            {
                // If any value is still unset, the binding is skipped and the target keeps its
                // current value.
                if (values[ i ] == DependencyProperty.UnsetValue)
                {
                    return Binding.DoNothing;
                }

                // Strings are parsed with the invariant culture, so "1.5" works but "1,5" does
                // not.
                result *= System.Convert.ToDouble(values[ i ], CultureInfo.InvariantCulture);
            }

            if (RoundToDecimalPlaces.HasValue)
            {
                // Math.Round here rounds midpoints to even.
                result = Math.Round(result, RoundToDecimalPlaces.Value);
            }

            return result;
        }

        /// <inheritdoc/>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new Exception("Not implemented");
        }
    }
}
