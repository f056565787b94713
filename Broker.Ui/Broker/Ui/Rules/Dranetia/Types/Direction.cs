/*
 * Immutable pairing of a WPF point with an angle, both fixed by the constructor.
 */
using System.Windows;

namespace Broker.Ui.Rules.Dranetia.Types
{
    internal class Direction
    {
        public Point Point { get; }

        public ushort Angle { get; }

        public Direction(Point point, ushort angle)
        {
            Point = point;
            Angle = angle;
        }
    }
}
