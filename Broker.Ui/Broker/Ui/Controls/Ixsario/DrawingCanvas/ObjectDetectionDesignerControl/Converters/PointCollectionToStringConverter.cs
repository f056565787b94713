/*
 * Renders a list of WPF points as comma-separated text of the form new Point(x, y), with each
 * coordinate rounded to a whole number. For example, (12.6, 3.2) and (0, 40) give "new Point(13,
 * 3), new Point(0, 40)".
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converts a collection of points to PointCollection string
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PointCollectionToStringConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            var result = new StringBuilder();
            // A value that is not an IList<Point> yields an empty string, as does an empty list.
            // Binding.DoNothing is not used here.
            if (value is IList<Point> points)
            {
                bool first = true;
                foreach (var point in points)
                {
                    // The first flag puts separators only between entries, never before the first
                    // or after the last.
                    if (!first)
                    {
                        result.Append(", ");
                    }

                    result.Append("new Point(" + Format(point.X) + ", " + Format(point.Y) + ")");
                    first = false;
                }
            }

            return result.ToString();
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private string Format(double d)
        {
            // The "0" custom format drops the fractional part by rounding to the nearest whole
            // number.
            return d.ToString("0");
        }
    }
}
