/*
 * Moves items on a DesignerCanvas by dragging. At drag start it finds the owning item, from
 * DataContext or else the nearest visual ancestor, and caches it along with its canvas parent.
 * Each drag delta then asks that canvas to move the selected items by the change. The canvas is
 * cached only when it exists and is neither read-only nor in selection-only mode; otherwise the
 * drag does nothing.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl
{
    public class MoveThumb : Thumb
    {
        private DesignerCanvas _designerCanvas = null;
        private IDesignerItem _designerItem = null;

        public MoveThumb()
        {
            DragStarted += MoveThumb_DragStarted;
            DragDelta += MoveThumb_DragDelta;
        }

        private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // DataContext is tried first, and the visual-ancestor search is only the fallback.
            _designerItem = DataContext as IDesignerItem;
            if (_designerItem == null)
            {
                _designerItem = this.FindVisualParent<IDesignerItem>();
            }

            if (_designerItem is { } designerItem)
            {
                DesignerCanvas designerCanvas = VisualTreeHelper.GetParent(designerItem.Element) as DesignerCanvas;
                if (designerCanvas == null || designerCanvas.IsReadOnly || designerCanvas.IsSelectionOnlyMode)
                {
                    // Clearing the cache stops a blocked drag from reusing the canvas from an
                    // earlier drag.
                    _designerCanvas = null;
                    return;
                }
                _designerCanvas = designerCanvas;
            }
        }

        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // Both modes are checked again because they may change while the drag is in progress.
            if (_designerCanvas == null || _designerCanvas.IsReadOnly || _designerCanvas.IsSelectionOnlyMode)
            {
                return;
            }

            // An unselected item does not move. Because a plain press selects the item, this case
            // arises after Ctrl or Shift toggled it off; the event is marked handled only when a
            // move happens.
            if (_designerItem.IsSelected)
            {
                _designerCanvas.MoveSelectedItems(_designerItem, e.HorizontalChange, e.VerticalChange);
                e.Handled = true;
            }
        }
    }
}
