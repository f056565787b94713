/*
 * Resizes every selected item on a designer canvas together while this thumb is dragged.
 * DragStarted takes the item from the DataContext and keeps its parent DesignerCanvas only when
 * that canvas is editable. DragDelta does nothing while no canvas is stored. The thumb's own
 * VerticalAlignment and HorizontalAlignment choose which edges move, so one class serves every
 * handle. Each change is clamped so that no selected item shrinks below its minimum size, and
 * growth towards the top or left is limited by the smallest Top and Left in the selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl
{
    public class ResizeThumb : Thumb
    {
        private DesignerCanvas _designerCanvas;
        private IDesignerItem _designerItem;

        public ResizeThumb()
        {
            DragStarted += ResizeThumb_DragStarted;
            DragDelta += ResizeThumb_DragDelta;
        }

        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _designerItem = DataContext as IDesignerItem;

            if (_designerItem != null)
            {
                var selectedDesignerItem = _designerItem.Element;

                // inhibit sizing of item when the canvas is read only
                var designerCanvas = VisualTreeHelper.GetParent(selectedDesignerItem) as DesignerCanvas;
                // The parent must be a DesignerCanvas. Clearing the stored canvas makes every
                // DragDelta of this drag return early.
                if (designerCanvas.IsReadOnly)
                {
                    _designerCanvas = null;
                    return;
                }

                _designerCanvas = designerCanvas;
            }
        }

        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // bail if the designer canvas is null or read only
            if (_designerCanvas?.IsReadOnly ?? true)
            {
                return;
            }


            // The drag must start on a selected item, and it then resizes all of SelectedItems,
            // not only this one.
            if (_designerItem != null && _designerItem.IsSelected)
            {
                // The first pass finds the smallest Top and Left and the least room any item has
                // above MinHeight and MinWidth, so that the second pass can apply one shared,
                // clamped change.
                var minLeft = double.MaxValue;
                var minTop = double.MaxValue;
                var minDeltaVertical = double.MaxValue;
                var minDeltaHorizontal = double.MaxValue;

                foreach (var designerItem in _designerCanvas.SelectedItems)
                {
                    minLeft = Math.Min(designerItem.Left, minLeft);
                    minTop = Math.Min(designerItem.Top, minTop);

                    minDeltaVertical = Math.Min(minDeltaVertical, designerItem.Element.ActualHeight - designerItem.Element.MinHeight);
                    minDeltaHorizontal = Math.Min(minDeltaHorizontal, designerItem.Element.ActualWidth - designerItem.Element.MinWidth);
                }

                foreach (var designerItem in _designerCanvas.SelectedItems)
                {
                    var element = designerItem.Element;

                    switch (VerticalAlignment)
                    {
                        case VerticalAlignment.Bottom:
                            {
                                // Dragging down by 10 gives a delta of -10, so the height grows by
                                // 10. Dragging up by 30 when the tightest item has 20 to spare
                                // gives min(30, 20) = 20, so every item shrinks by 20.
                                var deltaVertical = Math.Min(-e.VerticalChange, minDeltaVertical);
                                _designerCanvas.ResizeItem(designerItem, null, element.ActualHeight - deltaVertical);
                                break;
                            }
                        case VerticalAlignment.Top:
                            {
                                // With minTop 5 and VerticalChange -12, Max gives -5, so the items
                                // grow by only 5. The Min caps shrinking as on the bottom edge.
                                var deltaVertical = Math.Min(Math.Max(-minTop, e.VerticalChange), minDeltaVertical);
                                _designerCanvas.ResizeItemFromTop(designerItem, element.ActualHeight - deltaVertical);
                                break;
                            }
                    }

                    switch (HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:
                            {
                                // Uses the same clamp as the top edge, based on the leftmost Left.
                                var deltaHorizontal = Math.Min(Math.Max(-minLeft, e.HorizontalChange), minDeltaHorizontal);
                                _designerCanvas.ResizeItemFromLeft(designerItem, element.ActualWidth - deltaHorizontal);
                                break;
                            }
                        case HorizontalAlignment.Right:
                            {
                                var deltaHorizontal = Math.Min(-e.HorizontalChange, minDeltaHorizontal);
                                _designerCanvas.ResizeItem(designerItem, element.ActualWidth - deltaHorizontal, null);
                                break;
                            }
                    }
                }

                e.Handled = true;
            }
        }
    }
}
