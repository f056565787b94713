/*
 * Lets the user drag a designer item to move it. At drag start the thumb finds its item and the
 * canvas that holds it; each drag delta then moves every selected item by the mouse offset,
 * through the canvas. Nothing moves when the canvas is read-only or selection-only, or when the
 * grabbed item is not selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    public class MoveThumb : Thumb
    {
        private IDesignerItem _designerItem;
        private DesignerCanvas _designerCanvas;

        public MoveThumb()
        {
            DragStarted += new DragStartedEventHandler(MoveThumb_DragStarted);
            DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
        }

        void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The item is the thumb's data context when templated that way, otherwise the nearest
            // visual ancestor implementing IDesignerItem.
            _designerItem = DataContext as IDesignerItem;

            if (_designerItem == null)
            {
                _designerItem = this.FindVisualParent<IDesignerItem>();
            }

            if (_designerItem != null)
            {
                DesignerCanvas canvas = VisualTreeHelper.GetParent(_designerItem.Element) as DesignerCanvas;

                if (canvas.IsReadOnly || canvas.IsSelectionOnlyMode)
                {
                    // Clearing the canvas here is what makes the later DragDelta calls return
                    // early.
                    _designerCanvas = null;
                    return;
                }

                _designerCanvas = canvas;
            }
        }

        void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_designerCanvas == null || _designerCanvas.IsReadOnly || _designerCanvas.IsSelectionOnlyMode)
            {
                return;
            }

            // The grabbed item is passed to MoveSelectedItems along with the offsets, and Handled
            // is set only when a move took place.
            if (_designerItem.IsSelected)
            {
                _designerCanvas.MoveSelectedItems(_designerItem, e.HorizontalChange, e.VerticalChange);
                e.Handled = true;
            }
        }
    }
}
