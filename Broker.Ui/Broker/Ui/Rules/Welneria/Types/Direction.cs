/*
 * Holds a System.Windows point and an unsigned 16-bit angle, both set once at construction and
 * read-only afterwards.
 */
using System.Windows;

namespace Broker.Ui.Rules.Welneria.Types
{
    internal class Direction
    {
        public Direction(Point point, ushort angle)
        {
            Point = point;
            Angle = angle;
        }

        public Point Point { get; }

        public ushort Angle { get; }
    }
}
