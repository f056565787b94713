using System;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions {
    /// <summary>
    /// Extension methods for rounding values to the nearest pixel in a monitor wall grid.
    /// </summary>
    public static class MonitorWallExtensions {

        /// <summary>
        /// Rounds a double value to the nearest pixel, based on a snap-to pixel value.
        /// </summary>
        /// <param name="value">The value to be rounded.</param>
        /// <param name="snapToNearestPixel">The pixel snap value.</param>
        /// <returns>The rounded value.</returns>
        public static double RoundToNearestPixel(double value, int snapToNearestPixel) {

            if (double.IsNaN(value)) {
                return 0;
            }

            if (snapToNearestPixel > 0) {
                return Math.Round((double)value / snapToNearestPixel, MidpointRounding.AwayFromZero) * snapToNearestPixel;
            }
            return value;
        }
    }
}
