/*
 * Snaps a value to the nearest multiple of a step, rounding halves away from zero.
 */
using System;
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions
{
    public static class MonitorWallExtensions
    {
        public static double RoundToNearestPixel(double value, int snapToNearestPixel)
        {
            // NaN input yields 0 rather than propagating.
            if (double.IsNaN(value)) return 0;

            // A step of zero or less returns the value unchanged; otherwise 7.5 with step 5 gives
            // 1.5, rounded to 2, then 10.
            if (snapToNearestPixel > 0)
                return System.Math.Round((value / snapToNearestPixel), MidpointRounding.AwayFromZero) * snapToNearestPixel;
            else
                return value;
        }
    }
}
