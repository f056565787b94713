using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;

/// <summary>
/// Represents an angle.
/// </summary>
public struct AngleInfo
{
    /// <summary>
    /// Gets or sets the angle in radians.
    /// </summary>
    public double Radians { get; set; }

    /// <summary>
    /// Gets or sets the angle in degrees.
    /// </summary>
    public double Degrees { get; set; }

    /// <summary>
    /// Gets or sets the quadrant of this angle.
    /// </summary>
    public int Quadrant { get; set; }
}

public static class TrigonometryExtensions
{
    /// <summary>
    /// Gets the quadrant of a radian value.
    /// </summary>
    /// <param name="radians">The angle in radians.</param>
    /// <returns>The 1-based quadrant.</returns>
    public static int RadiansToQuadrant(this double radians)
    {
        if (radians is > 0 and <= Math.PI / 2)
        {
            return 1;
        }

        if (radians is > Math.PI / 2 and <= Math.PI)
        {
            return 2;
        }

        if (radians is > -Math.PI and < -Math.PI / 2)
        {
            return 3;
        }

        return 4;
    }

    /// <summary>
    /// Converts radians to degrees.
    /// </summary>
    /// <param name="radians">The radians to convert.</param>
    /// <returns>The degrees.</returns>
    public static double RadiansToDegrees(this double radians)
    {
        return Math.Round(radians * 180 / Math.PI, 6);
    }

    /// <summary>
    /// Converts degrees to radians.
    /// </summary>
    /// <param name="degrees">The degrees to convert.</param>
    /// <returns>The radians.</returns>
    public static double DegreesToRadians(this double degrees)
    {
        return (degrees * Math.PI) / 180;
    }

    public static AngleInfo GetAngleInfo(this Point point1, Point point2)
    {
        var xDiff = point2.X - point1.X;
        var yDiff = point2.Y - point1.Y;

        var angleInRadians = Math.Atan2(yDiff, xDiff);
        var angleInDegrees = angleInRadians.RadiansToDegrees();
        var quadrant = angleInRadians.RadiansToQuadrant();

        var angleInfo = new AngleInfo()
        {
            Radians = angleInRadians,
            Degrees = angleInDegrees,
            Quadrant = quadrant
        };

        return angleInfo;
    }

    public static Point GetPointAtAngleAndDistance(this Point sourcePoint, double degrees, double distance)
    {
        var radians = degrees.DegreesToRadians();

        double x = sourcePoint.X + distance * Math.Cos(radians);
        double y = sourcePoint.Y + distance * Math.Sin(radians);
        var result = new Point(x, y);

        return result;
    }
}
