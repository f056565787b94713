/*
 * Callback contract for objects told when a watched dependency-property binding changes value.
 */
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Behaviors
{
  public interface IBindingWatcherCallback
  {
    void BindingToWatchChanged(object sender, DependencyPropertyChangedEventArgs e);
  }
}
