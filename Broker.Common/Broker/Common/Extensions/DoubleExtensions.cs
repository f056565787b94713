using System;

namespace Broker.Common.Extensions
{
    public static class DoubleExtensions
    {
        /// <summary>
        /// Min is tested first, so Clamp(5, 10, 0) gives 10 and Clamp(20, 10, 0) gives 0. NaN fails
        /// both comparisons and comes back as NaN.
        /// </summary>
        public static double Clamp(this double value, double min, double max)
        {
            if (value < min)
            {
                return min;
            }

            return value > max ? max : value;
        }

        /// <summary>
        /// Equal but for rounding errors of double arithmetic.
        /// </summary>
        public static bool AlmostEqual(this double value, double other, double tolerance = 1e-6)
        {
            return Math.Abs(value - other) <= tolerance;
        }
    }
}
