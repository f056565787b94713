namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events
{
    /// <summary>
    /// Handler for the <see cref="ItemsListRoutedEventArgs" />.
    /// </summary>
    /// <param name="sender">The object where the associated routed event handler is attached.</param>
    /// <param name="args">The event data of type <see cref="ItemsListRoutedEventArgs" />.</param>
    public delegate void ItemsListRoutedEventHandler(object sender, ItemsListRoutedEventArgs args);
}
