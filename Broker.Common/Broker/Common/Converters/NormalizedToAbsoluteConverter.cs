using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Broker.Common.Converters;

/// <summary>
/// Scales normalized shape values to the size of the surface they are drawn on: a number times
/// the one length given after it, or a list of points times the width and height given after it.
/// </summary>
public class NormalizedToAbsoluteConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length >= 3 && values[0] is IEnumerable<Point> points && values[1] is double width && values[2] is double height)
            return new PointCollection(points.Select(x => new Point(x.X * width, x.Y * height)));

        if (values.Length >= 2 && values[0] is double value && values[1] is double length)
            return value * length;

        return DependencyProperty.UnsetValue;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
