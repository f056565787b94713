/*
 * Rotates an element by dragging a handle around its center. Drag start records the center of
 * RelativeTo and the vector from that center to the mouse, both in canvas coordinates. Each delta
 * then sets Angle to the starting angle plus the signed angle swept since then. Drag start needs
 * both RelativeTo and a DesignerCanvas ancestor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.DesignerControl.Rotate
{
    public class RotateThumb: Thumb
    {
        #region Dependency Properties

        /// <summary>
        /// Changes in whole-degree steps from the start angle and is wrapped once toward the 0 to
        /// 360 range by DragDelta.
        /// </summary>
        public static readonly DependencyProperty AngleProperty = 
            DependencyProperty.Register(@"Angle", typeof(double), typeof(RotateThumb),
                new FrameworkPropertyMetadata(0.0d));

        public static readonly DependencyProperty RelativeToProperty =
            DependencyProperty.Register(@"RelativeTo", typeof(FrameworkElement), typeof(RotateThumb),
                new FrameworkPropertyMetadata(null));

        #endregion
        #region Public Properties

        public double Angle
        {
            get { return (double) GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public FrameworkElement RelativeTo
        {
            get { return (FrameworkElement) GetValue(RelativeToProperty); }
            set { SetValue(RelativeToProperty, value);  }
        }

        #endregion
        #region Private Members

        private double _initialAngle;
        private Vector _startVector;
        private Point _centerPoint;
        private Canvas _canvas;

        #endregion
        #region Constructor

        public RotateThumb()
        {
            DragDelta += RotateThumb_DragDelta;
            DragStarted += RotateThumb_DragStarted;
        }

        #endregion
        #region Rotate Related Methods

        private void RotateThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (RelativeTo == null)
            {
                return;
            }

            _canvas = this.FindVisualParent<DesignerCanvas>();

            if (_canvas == null)
            {
                return;
            }

            _centerPoint = RelativeTo.TranslatePoint(new Point(RelativeTo.ActualWidth / 2, RelativeTo.ActualHeight / 2), _canvas);
            Point dragStartPoint = Mouse.GetPosition(_canvas);
            _startVector = Point.Subtract(dragStartPoint, _centerPoint);

            // The starting angle is kept so that each result depends on the total sweep rather
            // than on summed per-event changes, and rounding does not build up.
            _initialAngle = Angle;
        }

        private void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_canvas == null)
            {
                return;
            }

            Point currentPoint = Mouse.GetPosition(_canvas);
            Vector deltaVector = Point.Subtract(currentPoint, _centerPoint);
            // Vector.AngleBetween gives signed degrees from -180 to 180; the result is rounded to
            // whole degrees below.
            double angleBetween = Vector.AngleBetween(_startVector, deltaVector);

            double toBeAngle = _initialAngle + System.Math.Round(angleBetween, 0);

            // Example: a start of 350 plus 20 gives 370, which wraps to 10; a start of 10 minus 30
            // gives -20, which wraps to 340.
            if (toBeAngle < 0)
            {
                toBeAngle += 360;
            }
            else if (toBeAngle >= 360)
            {
                toBeAngle -= 360;
            }

            Angle = toBeAngle;
        }

        #endregion
    }
}
