/*
 * Picks one of eight configurable cursors for a rotation handle from the mouse angle. The angle is
 * shifted by 90 degrees and then sorted into sectors: 30-degree bands centred on 0, 90, 180 and
 * 270 choose the side cursors, and the 60-degree bands between them choose the corners. Clockwise
 * swaps the top and bottom choices, while left and right stay the same.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converter that converts a mouse position angle to an appropriate cursor
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class RotateAngleToCursorConverter : IValueConverter
    {
        /// <summary>
        ///     Gets or sets a value indicating whether to adjust the cursor depending on orientation
        /// </summary>
        public bool Clockwise { get; set; }

        public Cursor? BottomLeft { get; set; }

        public Cursor? BottomRight { get; set; }

        public Cursor? Bottom { get; set; }

        public Cursor? Left { get; set; }

        public Cursor? Right { get; set; }

        public Cursor? TopLeft { get; set; }

        public Cursor? Top { get; set; }

        public Cursor? TopRight { get; set; }

        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (value is double)
            {
                double angle = (double)value;
                // Angles outside 0–360 and non-double values return Binding.DoNothing. A cursor
                // property that was never set is returned as null.
                if (angle >= 0 && angle <= 360)
                {
                    // Example: an input of 0 becomes 90 and yields Bottom when Clockwise is set,
                    // Top otherwise. An input of 300 becomes 390, wraps to 30 and yields
                    // BottomRight or TopRight.
                    angle += 90;
                    if (angle > 360)
                    {
                        angle -= 360;
                    }

                    if (angle >= 0 && angle <= 15)
                    {
                        return Right;
                    }

                    if (angle > 15 && angle < 75)
                    {
                        return Clockwise ? BottomRight : TopRight;
                    }

                    if (angle >= 75 && angle <= 105)
                    {
                        return Clockwise ? Bottom : Top;
                    }

                    if (angle > 105 && angle < 165)
                    {
                        return Clockwise ? BottomLeft : TopLeft;
                    }

                    if (angle >= 165 && angle <= 195)
                    {
                        return Left;
                    }

                    if (angle > 195 && angle < 255)
                    {
                        return Clockwise ? TopLeft : BottomLeft;
                    }

                    if (angle >= 255 && angle <= 285)
                    {
                        return Clockwise ? Top : Bottom;
                    }

                    if (angle > 285 && angle < 345)
                    {
                        return Clockwise ? TopRight : BottomRight;
                    }

                    // Only the band above 345 up to 360 reaches this line, closing the circle with
                    // the same Right cursor as 0–15.
                    return Right;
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
