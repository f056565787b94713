/*
 * Computes the factor that fits a source image into the space shown for it, from the bound actual
 * width and height and from the source width and optional height. When a height is given, the
 * smaller of the two ratios wins, which keeps the whole image inside the space; without one, only
 * the width ratio counts. Bad input leaves the target value unchanged.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Dranetia.Phoenix.Common.Extensions;
using Dranetia.Phoenix.Common.Extensions.NumericExtensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
    public class SizesToScaleFactorConverter : IMultiValueConverter
    {
        /*====================================================================*/

        #region Interface Implementation
        /*--------------------------------------------------------------------*/

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            int index = 0;
            try
            {
                double actualWidth = values.ExtractValue<double>(index++);
                double actualHeight = values.ExtractValue<double>(index++);
                double sourceWidth = values.ExtractValue<double>(index++);
                // The fourth value defaults to NaN, which below means width-only scaling.
                double sourceHeight = values.ExtractValue<double>(index++, double.NaN);
                // Zero or negative sizes, as ActualWidth and ActualHeight are before layout, keep
                // the old value; sourceHeight is not tested here.
                if (actualWidth <= 0 || actualHeight <= 0 || sourceWidth <= 0)
                {
                    // Returning DoNothing will cause WPF to keep the current value.

                    return Binding.DoNothing;
                }

                double scale1 = actualWidth / sourceWidth;
                if (DoubleEx.IsNaN(sourceHeight))
                {
                    return scale1;
                }

                double scale2 = actualHeight / sourceHeight;
                // Example: 800 by 600 shown for a 1920 by 1080 source gives ratios of 0.4167 and
                // 0.5556, so 0.4167 is returned.
                return Math.Min(scale1, scale2);
            }
            catch (InvalidCastException)
            {
                return Binding.DoNothing;
            }
            catch
            {
                return Binding.DoNothing;
            }
        }

        /*--------------------------------------------------------------------*/

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
        /*====================================================================*/
    }
}
