/*
 * A move thumb that carries the shape's relative draw points and stroke thickness as dependency
 * properties so they can be bound. ObjectDetectionItem builds its context menu when one of these
 * thumbs is the event source, reading the item from the thumb's TemplatedParent.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionMoveThumb : MoveThumb
    {
        /// <summary>
        /// Defaults to null and, unlike the item's DrawPoints, is not registered with
        /// AffectsMeasure, so replacing the list does not re-measure the thumb.
        /// </summary>
        public static readonly DependencyProperty DrawPointsProperty =
            DependencyProperty.Register("DrawPoints", typeof(IList<ObjectDetectionRelativePoint>), typeof(ObjectDetectionMoveThumb), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Defaults to 0 until a value is set or bound.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ObjectDetectionMoveThumb), new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Gets / sets the relative points that will be used to draw the line geometry.
        /// </summary>
        public IList<ObjectDetectionRelativePoint> DrawPoints
        {
            get { return (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty); }
            set { SetValue(DrawPointsProperty, value); }
        }

        /// <summary>
        /// Gets / sets the thickness of the stroke.
        /// </summary>
        public double StrokeThickness
        {
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }
    }
}
