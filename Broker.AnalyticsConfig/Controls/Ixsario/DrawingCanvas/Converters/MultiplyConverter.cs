/*
 * Multiplies all values of a multi-binding as doubles and can round the product. An empty array
 * gives 1.0, and converting back always throws.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    public class MultiplyConverter : IMultiValueConverter
    {
        public int? RoundToDecimalPlaces { get; set; }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var result = 1.0;
            for (var index = 0; index < values.Length; index++)
            {
                // If any source is still UnsetValue, Binding.DoNothing leaves the target's current
                // value untouched rather than producing a partial product.
                if (values[index] == DependencyProperty.UnsetValue)
                {
                    return Binding.DoNothing;
                }

                // The invariant culture reads "2.5" as two and a half in every locale, and a null
                // value counts as 0.
                result *= System.Convert.ToDouble(values[index], CultureInfo.InvariantCulture);
            }

            if (RoundToDecimalPlaces.HasValue)
            {
                // Math.Round uses banker's rounding, so 1.5 × 3 = 4.5 rounds to 4 with zero
                // places.
                result = Math.Round(result, RoundToDecimalPlaces.Value);
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new Exception("Not implemented");
        }
    }
}
