/*
 * Converts a vector to a Point and scales points between normalized and absolute coordinates, axis
 * by axis. It returns default (0,0) when any input fails IsValid. For example, (0.5, 0.25) in a
 * 200 by 100 size maps to (100, 25), and back again.
 */
namespace Broker.Common.Extensions
{
    using System.Windows;

    public static class PointExtensions
    {
        public static Point ToPoint(this Pelravel.Media.Vector self)
        {
            if (!self.IsValid())
                return default;

            return new Point(self.x, self.y);
        }

        public static Point NormalizedToAbsolute(this Point self, Size maxSize)
        {
            if (!self.IsValid() || !maxSize.IsValid())
                return default;

            return new Point(self.X * maxSize.Width, self.Y * maxSize.Height);
        }
        public static Point AbsoluteToNormalized(this Point self, Size maxSize)
        {
            if (!self.IsValid() || !maxSize.IsValid())
                return default;
            return new Point(self.X / maxSize.Width, self.Y / maxSize.Height);
        }
    }
}
