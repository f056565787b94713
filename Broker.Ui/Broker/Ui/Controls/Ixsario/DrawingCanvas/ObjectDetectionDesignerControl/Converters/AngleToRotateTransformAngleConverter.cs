/*
 * Turns an item's angle into the value handed to a RotateTransform by measuring it the other way
 * round: 360 minus the angle, so 90 becomes 270 and 0 becomes 360. Non-double or out-of-range
 * input returns Binding.DoNothing and leaves the target unchanged. ConvertBack throws, so the
 * binding can only flow from source to target.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converts the angle from an ObjectDetectionItem to that of a RotateTransform
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class AngleToRotateTransformAngleConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value is double angle)
            {
                if (angle >= 0 && angle <= 360)
                {
                    return 360d - angle;
                }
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
