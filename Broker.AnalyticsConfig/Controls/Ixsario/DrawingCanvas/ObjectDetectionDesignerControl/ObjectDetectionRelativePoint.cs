/*
 * An immutable point stored as an offset from its owning item's top-left corner, together with the
 * scale factor it was captured at. ToAbsolutePoint adds the owner's current Left and Top, then
 * divides everything by a scale factor. That factor is 1 by default, or the stored one via
 * ToUnscaledAbsolutePoint.
 */
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionRelativePoint : BindableBase
    {
        public double ScaleFactor { get; } = 1;

        public ObjectDetectionRelativePoint(ObjectDetectionItemModel owner, double x, double y, double scaleFactor)
        {
            Owner = owner;
            X = x;
            Y = y;
            ScaleFactor = scaleFactor;
        }

        public ObjectDetectionItemModel Owner { get; }
        public double X { get; }
        public double Y { get; }

        public Point ToPoint()
        {
            return new Point(X, Y);
        }

        /// <summary>
        /// Offset and owner position are both divided by the factor. For example, Left 100, Top 40,
        /// X 20, Y 10 with factor 2 gives (60, 25). Owner must not be null here.
        /// </summary>
        public Point ToAbsolutePoint(double scaleFactor = 1)
        {
            return new Point((Owner.Left / scaleFactor) + (X / scaleFactor), (Owner.Top / scaleFactor) + (Y / scaleFactor));
        }

        internal Point ToUnscaledAbsolutePoint()
        {
            return ToAbsolutePoint(ScaleFactor);
        }

        /// <summary>
        /// The percent sign is appended to the raw factor, so a factor of 2 prints as "2%".
        /// </summary>
        public override string ToString() => $"({X}, {Y}, {ScaleFactor}%)";
    }
}
