/*
 * Gives a binding the centroid of a shape from CalculatePolygonCentroid. It accepts absolute Point
 * lists as they are, and ObjectDetectionRelativePoint lists after mapping each entry with ToPoint.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Converters
{
    /// <summary>
    ///     Converts a collection of points into the points centroid
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class PointsToCentroidConverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            // At least two points are required. A single point, an empty list or any other type
            // falls through to Binding.DoNothing.
            if (value is IList<Point> points && points.Count > 1)
            {
                return points.CalculatePolygonCentroid();
            }

            // This is checked only after the Point case fails. The relative points are converted
            // one by one, and the result goes through the same centroid calculation.
            if (value is IList<ObjectDetectionRelativePoint> relPoints && relPoints.Count > 1)
            {
                return relPoints.Select(rp => rp.ToPoint()).ToList().CalculatePolygonCentroid();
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
