/*
 * Rotates an element by dragging this thumb around the element's centre and writes the result to
 * Angle in whole degrees, wrapped into 0 to 360. DragStarted records the centre of RelativeTo, the
 * pointer's start vector in DesignerCanvas coordinates and the starting Angle. Each DragDelta
 * measures the signed angle from that start vector to the pointer's current vector and adds it to
 * the starting Angle. When no DesignerCanvas ancestor is found, drag deltas change nothing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl.Rotate
{
    public class RotateThumb : Thumb
    {
        private Canvas _canvas;
        private Point _centerPoint;
        private double _initialAngle;
        private Vector _startVector;

        public static readonly DependencyProperty AngleProperty =
            DependencyProperty.Register("Angle",
                typeof(double),
                typeof(RotateThumb),
                new FrameworkPropertyMetadata(0.0));

        public static readonly DependencyProperty RelativeToProperty =
            DependencyProperty.Register("RelativeTo",
                typeof(FrameworkElement),
                typeof(RotateThumb),
                new FrameworkPropertyMetadata(null));
        

        public RotateThumb()
        {
            DragDelta += RotateThumb_DragDelta;
            DragStarted += RotateThumb_DragStarted;
        }

        private void RotateThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (RelativeTo != null)
            {
                _canvas = this.FindVisualParent<DesignerCanvas>();
                if (_canvas != null)
                {
                    _centerPoint = RelativeTo.TranslatePoint(
                        new Point(RelativeTo.ActualWidth * 0.5, RelativeTo.ActualHeight * 0.5), _canvas);

                    var startPoint = Mouse.GetPosition(_canvas);
                    _startVector = Point.Subtract(startPoint, _centerPoint);

                    _initialAngle = Angle;
                }
            }
        }

        private void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_canvas != null)
            {
                var dragPoint = Mouse.GetPosition(_canvas);
                var deltaVector = Point.Subtract(dragPoint, _centerPoint);

                // AngleBetween returns signed degrees from -180 to 180, so one wrap is enough when
                // Angle starts inside 0 to 360. For example, 350 + 20 = 370 becomes 10, and 5 - 20
                // = -15 becomes 345.
                var angle = Vector.AngleBetween(_startVector, deltaVector);

                var newAngle = _initialAngle + Math.Round(angle, 0);

                if (newAngle < 0)
                {
                    newAngle += 360;
                }
                else if (newAngle >= 360)
                {
                    newAngle -= 360;
                }

                Angle = newAngle;
            }
        }

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public FrameworkElement RelativeTo
        {
            get { return (FrameworkElement)GetValue(RelativeToProperty); }
            set { SetValue(RelativeToProperty, value); }
        }
    }
}
