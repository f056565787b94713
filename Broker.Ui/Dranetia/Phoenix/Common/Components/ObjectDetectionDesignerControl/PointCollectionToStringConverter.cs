/*
 * Turns a list of points into text of the form new Point(x, y), joined by a comma and space, with
 * coordinates rounded to whole numbers. Only conversion to text exists; ConvertBack throws.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Windows;
using System.Windows.Data;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
    public class PointCollectionToStringConverter : IValueConverter
    {
        /*====================================================================*/

        #region Interface Implementation
        /*--------------------------------------------------------------------*/

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            StringBuilder stringBuilder = new StringBuilder();

            // Anything that is not an IList<Point>, null included, gives an empty string.
            if (value is IList<Point> points)
            {
                // skipComma is true only before the first point, so no separator leads the text.
                bool skipComma = true;

                foreach (Point point in points)
                {
                    if (!skipComma)
                    {
                        stringBuilder.Append(", ");
                    }

                    // Example: (10.4, 20.6) and (5, 5) give new Point(10, 21), new Point(5, 5).
                    stringBuilder.Append("new Point(" + Format(point.X) + ", " + Format(point.Y) + ")");
                    skipComma = false;
                }
            }

            return stringBuilder.ToString();
        }

        /*--------------------------------------------------------------------*/

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
        /*====================================================================*/

        #region Private Member Functions

        /*--------------------------------------------------------------------*/

        private string Format(double d)
        {
            // The format 0 drops the fraction by rounding, and the current culture applies because
            // no provider is passed.
            return d.ToString("0");
        }

        #endregion
        /*====================================================================*/
    }
}
