using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events
{
    /// <summary>
    /// Where a dragged shape point was dropped: the point that moved, or the edge a new point was
    /// inserted on, with the drop position on the canvas and relative to the shape.
    /// </summary>
    public class DragPointCompletedRoutedEventArgs : RoutedEventArgs
    {
        public DragPointCompletedRoutedEventArgs(RoutedEvent routedEvent, object source,
            ObjectDetectionRelativePoint? movePoint, InsertPointLineModel? insertPoint,
            Point newAbsolutePosition, Point newRelativePosition)
            : base(routedEvent, source)
        {
            MovePoint = movePoint;
            InsertPoint = insertPoint;
            NewAbsolutePosition = newAbsolutePosition;
            NewRelativePosition = newRelativePosition;
        }

        public ObjectDetectionRelativePoint? MovePoint { get; }

        public InsertPointLineModel? InsertPoint { get; }

        public Point NewAbsolutePosition { get; }

        public Point NewRelativePosition { get; }
    }
}
