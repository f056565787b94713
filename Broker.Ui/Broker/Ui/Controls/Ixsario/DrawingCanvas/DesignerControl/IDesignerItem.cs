/*
 * Describes an item on the drawing canvas: its position, size, load and selection state, and the
 * WPF element and data context behind it.
 */
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl
{
  public interface IDesignerItem
  {
    bool IsSelected { get; }

    double Left { get; }

    double Top { get; }

    bool IsLoaded { get; }

    double ItemWidth { get; set; }

    double ItemHeight { get; set; }

    FrameworkElement Element { get; }

    object DataContext { get; }

    void SetIsSelected(bool value, bool bringToFront = false);

    void BringIntoView();
  }
}
