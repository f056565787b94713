/*
 * Converts sizes between fractions of a reference size and absolute values by per-axis
 * multiplication or division; e.g. (0.5, 0.25) against (200, 100) gives (100, 25).
 */
using System.Windows;

namespace Broker.Common.Extensions
{
    public static class SizeExtensions
    {
        public static Size NormalizedToAbsolute(this Size self, Size maxSize)
        {
            // If either size is 0 by 0, the result is 0 by 0.
            if (!self.IsValid() || !maxSize.IsValid())
            {
                return default;
            }

            return new Size(self.Width * maxSize.Width, self.Height * maxSize.Height);
        }

        public static Size AbsoluteToNormalized(this Size self, Size maxSize)
        {
            if (!self.IsValid() || !maxSize.IsValid())
            {
                return default;
            }

            return new Size(self.Width / maxSize.Width, self.Height / maxSize.Height);
        }
    }
}
