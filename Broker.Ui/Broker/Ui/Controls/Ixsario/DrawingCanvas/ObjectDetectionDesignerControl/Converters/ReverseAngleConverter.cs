/*
 * Turns a direction around by half a turn for display.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converts an angle in the range 0-360 (increasing clockwise)
    ///     relatively reversed /180
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ReverseAngleConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // Any non-double input returns Binding.DoNothing.
            if (value is double)
            {
                double angle = (double)value;
                // Adding 180 and subtracting 360 once, only above 360, maps 270 to 90 and 0 to
                // 180. The wrap test is strict, so 180 becomes 360 rather than 0.
                angle += 180;
                if (angle > 360)
                {
                    angle -= 360;
                }

                return angle;
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
