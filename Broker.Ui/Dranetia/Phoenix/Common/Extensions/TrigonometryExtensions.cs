/*
 * Converts between radians and degrees and describes the direction from one WPF point to another.
 * Angles come from Atan2 on screen coordinates, where Y grows downward, so a positive angle points
 * below the start point, and GetPointAtAngleAndDistance steps out along the same convention.
 */
using System;
using System.Windows;

namespace Dranetia.Phoenix.Common.Extensions
{
    public struct AngleInfo
    {
        public double Radians { get; set; }
        public double Degrees { get; set; }
        public int Quadrant { get; set; }
    }

    public static class TrigonometryExtensions
    {
        /// <summary>
        /// Boundary angles: π/2 gives 1 and π gives 2, while 0, -π/2 and -π fall through to 4.
        /// </summary>
        public static int RadiansToQuadrant(this double radians)
        {
            if (radians > 0 && radians <= Math.PI / 2.0)
                return 1;

            if (radians > Math.PI / 2.0 && radians <= Math.PI)
                return 2;

            if (radians > -Math.PI && radians < -Math.PI / 2.0)
                return 3;

            return 4;
        }

        public static double RadiansToDegrees(this double radians)
        {
            // Rounded to six decimal places, so π gives exactly 180.
            return Math.Round(radians * 180 / Math.PI, 6);
        }

        public static double DegreesToRadians(this double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        public static AngleInfo GetAngleInfo(this Point point1, Point point2)
        {
            var dx = point2.X - point1.X;
            var radians = Math.Atan2(point2.Y - point1.Y, dx);
            var degrees = radians.RadiansToDegrees();
            var quadrant = radians.RadiansToQuadrant();

            return new AngleInfo()
            {
                Radians = radians,
                Degrees = degrees,
                Quadrant = quadrant
            };
        }

        public static Point GetPointAtAngleAndDistance(this Point sourcePoint, double degrees, double distance)
        {
            var radians = DegreesToRadians(degrees);
            var x = sourcePoint.X + distance * Math.Cos(radians);
            var y = sourcePoint.Y + distance * Math.Sin(radians);
            return new Point(x, y);
        }
    }
}
