/*
 * A move thumb for object-detection shapes that carries the shape's relative points and its stroke
 * thickness as dependency properties. Because both are dependency properties, bindings and styles
 * can supply them. They also take part in WPF's change notification. Dragging behaviour comes from
 * MoveThumb; this class adds no drag logic of its own.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionMoveThumb : MoveThumb
    {
        /// <summary>
        /// The points are ObjectDetectionRelativePoint values, so their coordinates are offsets
        /// from the owning item, not canvas positions.
        /// </summary>
        public IList<ObjectDetectionRelativePoint> DrawPoints
        {
            get => (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty);
            set => SetValue(DrawPointsProperty, value);
        }
        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        public ObjectDetectionMoveThumb()
        {
            // Each instance gets its own empty menu, so ContextMenu is not null after
            // construction.
            ContextMenu = new ContextMenu();
        }

        /// <summary>
        /// The default is null, so DrawPoints stays null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty DrawPointsProperty = DependencyProperty.Register(nameof(DrawPoints), typeof(IList<ObjectDetectionRelativePoint>), typeof(ObjectDetectionMoveThumb),
                new FrameworkPropertyMetadata(null));
        /// <summary>
        /// The default must be a double literal (0d). Registration throws if the default value's
        /// type does not match the property type.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(nameof(StrokeThickness), typeof(double), typeof(ObjectDetectionMoveThumb),
                new FrameworkPropertyMetadata(0d));
    }
}
