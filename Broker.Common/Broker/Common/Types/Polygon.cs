/*
 * Holds a polygon's corner points as a read-only list; a null array becomes an empty list.
 */
using System.Collections.Generic;
using System.Windows;

namespace Broker.Common.Types
{
    public class Polygon
    {
        public Polygon(Point[] points)
        {
            Points = points ?? new Point[0];
        }

        public IReadOnlyList<Point> Points { get; }
    }
}
