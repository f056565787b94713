/*
 * An immutable point stored as an offset from its owning model's Left and Top, together with the
 * scale factor it was captured at. ToAbsolutePoint adds the owner's position and divides by a
 * scale; ToUnscaledAbsolutePoint applies the stored one. BindableBase raises nothing here because
 * every property is get-only.
 */
using System.Windows;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Prism.Mvvm;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionRelativePoint : BindableBase
    {
        /// <summary>
        /// The only constructor overwrites the initializer, so this is always the constructor's
        /// argument.
        /// </summary>
        public double ScaleFactor { get; } = 1.0;

        public ObjectDetectionRelativePoint(ObjectDetectionItemModel owner, double x, double y, double scaleFactor)
        {
            this.Owner = owner;
            this.X = x;
            this.Y = y;
            this.ScaleFactor = scaleFactor;
        }

        public ObjectDetectionItemModel Owner { get; }
        public double X { get; }
        public double Y { get; }

        public Point ToPoint()
        {
            return new Point(X, Y);
        }

        public Point ToAbsolutePoint(double scaleFactor = 1.0)
        {
            // Owner must be non-null. Example: Left 100, Top 50, X 20, Y 10, scale 2 gives (60,
            // 30); a scale of 0 gives infinities or NaN.
            return new Point((this.Owner.Left / scaleFactor) + (this.X / scaleFactor), (this.Owner.Top / scaleFactor) + (this.Y / scaleFactor));
        }

        /// <summary>
        /// Gets the absolute point for the relative point, based on the <see cref="ScaleFactor"/> property.
        /// </summary>
        internal Point ToUnscaledAbsolutePoint()
        {
            // Uses the stored factor, whereas ToAbsolutePoint called with no argument divides by
            // 1.
            return this.ToAbsolutePoint(this.ScaleFactor);
        }

        public override string ToString()
        {
            return string.Format("({0}, {1}, {2}%)", this.X, this.Y, this.ScaleFactor);
        }
    }
}
