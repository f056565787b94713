/*
 * Resizes every selected designer item together when one item's edge handle is dragged. The
 * thumb's own VerticalAlignment and HorizontalAlignment pick the edges it moves: Top, Bottom, Left
 * or Right, while any other value leaves that axis alone. A single delta per axis, clamped across
 * the whole selection, makes all items change by the same amount. Only IsReadOnly on the canvas
 * stops a resize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    public class ResizeThumb : Thumb
    {
        private IDesignerItem _designerItem;
        private DesignerCanvas _designerCanvas;

        public ResizeThumb()
        {
            this.DragStarted += new DragStartedEventHandler(ResizeThumb_DragStarted);
            this.DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            // The item must be this thumb's data context; no ancestor search is made.
            _designerItem = this.DataContext as IDesignerItem;

            if (_designerItem != null)
            {
                DesignerCanvas canvas = VisualTreeHelper.GetParent(_designerItem.Element) as DesignerCanvas;

                if (canvas.IsReadOnly)
                {
                    _designerCanvas = null;
                    return;
                }

                _designerCanvas = canvas;
            }
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // A null canvas, which drag start stores for read-only surfaces, also returns here
            // through the ?? true.
            if (_designerCanvas?.IsReadOnly ?? true)
            {
                return;
            }

            if (_designerItem != null && _designerItem.IsSelected)
            {
                FrameworkElement designerItemElement;
                double minLeft, minTop, minDeltaVertical, minDeltaHorizontal, dragDeltaVertical, dragDeltaHorizontal;

                // The limits are gathered over the whole selection: the smallest Left and Top, and
                // the smallest room any item has above its MinHeight and MinWidth.
                minLeft = double.MaxValue;
                minTop = double.MaxValue;
                minDeltaVertical = double.MaxValue;
                minDeltaHorizontal = double.MaxValue;

                // Get the current details
                foreach (IDesignerItem item in _designerCanvas.SelectedItems)
                {
                    minLeft = Math.Min(item.Left, minLeft);
                    minTop = Math.Min(item.Top, minTop);

                    FrameworkElement element = item.Element;
                    minDeltaVertical = Math.Min(minDeltaVertical, element.ActualHeight - element.MinHeight);
                    minDeltaHorizontal = Math.Min(minDeltaHorizontal, element.ActualWidth - element.MinWidth);
                }


                // Resize all the items
                foreach (IDesignerItem item in _designerCanvas.SelectedItems)
                {
                    designerItemElement = item.Element;

                    switch (VerticalAlignment)
                    {
                        case VerticalAlignment.Top:

                            // Example: the topmost Top is 20 and the handle moves up 30, so
                            // Max(-20, -30) gives -20 and every height grows by 20, stopping the
                            // topmost item at 0. Moving down 50 with spare heights of 60 and 40
                            // gives Min(50, 40) = 40, so no item shrinks below its MinHeight.
                            dragDeltaVertical = Math.Min(Math.Max(-minTop, e.VerticalChange), minDeltaVertical);
                            _designerCanvas.ResizeItemFromTop(item, designerItemElement.ActualHeight - dragDeltaVertical);
                            break;

                        case VerticalAlignment.Bottom:

                            // The bottom edge has no position limit: a downward change of 30
                            // becomes -30 and the height grows by 30, while shrinking is capped by
                            // minDeltaVertical.
                            dragDeltaVertical = Math.Min(-e.VerticalChange, minDeltaVertical);
                            _designerCanvas.ResizeItem(item, null, designerItemElement.ActualHeight - dragDeltaVertical);
                            break;
                    }

                    switch (HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:

                            // Uses the same clamping as the top edge, against the leftmost Left
                            // and the smallest spare width.
                            dragDeltaHorizontal = Math.Min(Math.Max(-minLeft, e.HorizontalChange), minDeltaHorizontal);
                            _designerCanvas.ResizeItemFromLeft(item, designerItemElement.ActualWidth - dragDeltaHorizontal);
                            break;

                        case HorizontalAlignment.Right:

                            dragDeltaHorizontal = Math.Min(-e.HorizontalChange, minDeltaHorizontal);
                            _designerCanvas.ResizeItem(item, designerItemElement.ActualWidth - dragDeltaHorizontal, null);
                            break;
                    }
                }

                e.Handled = true;
            }
        }
    }
}
