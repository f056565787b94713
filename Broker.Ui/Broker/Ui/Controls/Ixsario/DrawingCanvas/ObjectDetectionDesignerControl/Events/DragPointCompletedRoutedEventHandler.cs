/*
 * Delegate signature for routed-event handlers that receive a DragPointCompletedRoutedEventArgs
 * payload.
 */
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events
{
  public delegate void DragPointCompletedRoutedEventHandler(object sender, DragPointCompletedRoutedEventArgs args);
}
