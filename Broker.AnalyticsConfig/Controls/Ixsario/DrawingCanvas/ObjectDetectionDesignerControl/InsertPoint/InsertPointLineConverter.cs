/*
 * Turns a shape's ordered points into the edges that InsertPointLine items sit on: one edge for
 * each neighbouring pair, plus a closing edge back to the first point once there are three or more
 * points. Input that isn't a list of points yields Binding.DoNothing, and converting back is not
 * supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint
{
    public class InsertPointLineConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var points = value as IList<ObjectDetectionRelativePoint>;
            var lines = new List<InsertPointLineModel>();

            if (points != null)
            {
                // Example: 4 points give edges 0-1, 1-2 and 2-3, then the closing edge 3-0; 2
                // points give only 0-1; 0 or 1 point gives an empty list. Each edge takes its
                // owner from its second point.
                for (var i = 1; i <= points.Count - 1; i++)
                {
                    var p1 = points[i - 1];
                    var p2 = points[i];

                    lines.Add(new InsertPointLineModel(p2.Owner, p1, p2));
                }

                // Add a line to join the end and the beginning of the path when there are at least three points.
                if (points.Count >= 3)
                {
                    var p1 = points[points.Count - 1];
                    var p2 = points[0];
                    lines.Add(new InsertPointLineModel(p2.Owner, p1, p2));
                }

                return lines;
            }

            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
