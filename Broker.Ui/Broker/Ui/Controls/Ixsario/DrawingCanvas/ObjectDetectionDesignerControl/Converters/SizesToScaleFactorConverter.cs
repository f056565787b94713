/*
 * Computes how far inner content must scale to fit an outer box. It uses the smaller of the width
 * and height ratios so that both dimensions fit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions.NumericExtensions;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converts the sizes of the designer canvas and the Viewbox to a scale factor
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SizesToScaleFactorConverter : IMultiValueConverter
    {
        public object Convert(
            object[] values,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Values are read in a fixed order: outer width, outer height, inner width, then an
            // optional inner height. The post-increment keeps that order, so the order of the
            // multi-binding must match it.
            int index = 0;
            try
            {
                double outerWidth = values.ExtractValue<double>(index++);
                double outerHeight = values.ExtractValue<double>(index++);
                double innerWidth = values.ExtractValue<double>(index++);
                // Only the fourth value has a default. A missing, null or unset inner height
                // becomes NaN, which switches to width-only scaling.
                double innerHeight = values.ExtractValue<double>(index++, double.NaN);

                if (outerWidth <= 0 || outerHeight <= 0 || innerWidth <= 0)
                {
                    return Binding.DoNothing;
                }

                double scaleFactorX = outerWidth / innerWidth;
                if (innerHeight.IsNaN())
                {
                    return scaleFactorX;
                }

                // Example: an outer box of 800×600 and inner content of 400×400 give ratios of 2
                // and 1.5, so 1.5 is returned.
                double scaleFactorY = outerHeight / innerHeight;
                return Math.Min(scaleFactorX, scaleFactorY);
            }
            catch (InvalidCastException)
            {
                return Binding.DoNothing;
            }
            catch
            {
                // Any other failure, including a missing or unconvertible required value, also
                // returns Binding.DoNothing.
                return Binding.DoNothing;
            }
        }

        public object[] ConvertBack(
            object value,
            Type[] targetTypes,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
