namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events
{
    /// <summary>
    /// Handler for the <see cref="DragPointCompletedRoutedEventArgs" />.
    /// </summary>
    /// <param name="sender">The object where the associated routed event handler is attached.</param>
    /// <param name="args">The event data of type <see cref="DragPointCompletedRoutedEventArgs" />.</param>
    public delegate void DragPointCompletedRoutedEventHandler(object sender, DragPointCompletedRoutedEventArgs args);
}
