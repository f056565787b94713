/*
 * Mutable pair of WPF points for a line segment. The parameterless constructor puts both ends at
 * (0,0), and ToString prints both points.
 */
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Model;

public class LineModel(Point point1, Point point2)
{
    public LineModel() : this(new Point(), new Point())
    {
    }

    public Point Point1 { get; set; } = point1;

    public Point Point2 { get; set; } = point2;

    public override string ToString()
    {
        return string.Format("({0}, {1})", Point1, Point2);
    }
}
