/*
 * Delegate signature for routed-event handlers that receive an ItemsListRoutedEventArgs payload.
 */
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Events
{
  public delegate void ItemsListRoutedEventHandler(object sender, ItemsListRoutedEventArgs args);
}
