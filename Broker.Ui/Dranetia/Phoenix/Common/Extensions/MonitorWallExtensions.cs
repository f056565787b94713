/*
 * Snaps a layout coordinate to a multiple of a pixel step, with halves rounding away from zero:
 * 12.5 with step 5 gives 15, NaN gives 0, and a step of zero or less leaves the value as is.
 */
using System;
using System.Windows;

namespace Dranetia.Phoenix.Common.Extensions
{
    public static class MonitorWallExtensions
    {
        public static double RoundToNearestPixel(this double value, int snapToNearestPixel)
        {
            if (double.IsNaN(value))
                return 0;

            if (snapToNearestPixel > 0)
                return Math.Round(value / snapToNearestPixel, MidpointRounding.AwayFromZero) * snapToNearestPixel;
            
            return value; // fractional value is ok
        }
    }
}
