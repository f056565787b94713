/*
 * Hosts designer items as canvas children and owns their selection, z-order, keyboard and mouse
 * movement, and grid snapping. Items call back into the canvas: an IsSelected change records the
 * last selected item and triggers OnSelectionChanged, and a loaded item is snapped through
 * OnItemLoaded. Every move runs MoveSelectedItems, then MoveSelectedItemsInternal to clamp the
 * group to the canvas bounds, then MoveItem, then PositionItem to snap and write Canvas.Left/Top.
 * Resizes pass through RoundToNearestPixel and the overridable SetWidth/SetHeight. These calls
 * share the last selected item, the front-most item and the send-to-back counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Broker.Ui.Types;
using Dranetia.Phoenix.Common.Events;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    /// <summary>
    /// The main designer UI canvas
    /// </summary>
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// This grid step is used by every rounding call. Floored at 1, it is also the arrow-key
        /// step. The default is 10.
        /// </summary>
        public static readonly DependencyProperty SnapToNearestPixelProperty = DependencyProperty.Register(nameof(SnapToNearestPixel),
            typeof(int), typeof(DesignerCanvas), new FrameworkPropertyMetadata(SNAP_TO_NEAREST_PIXEL_DEFAULT));

        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(nameof(IsReadOnly),
            typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsSelectionOnlyModeProperty = DependencyProperty.Register(nameof(IsSelectionOnlyMode),
            typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(false));

        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(nameof(SelectionChanged),
            RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        public static readonly RoutedEvent ItemsMovedEvent = EventManager.RegisterRoutedEvent(nameof(ItemsMoved),
           RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        public static readonly DependencyProperty RubberbandRectangleStyleProperty = DependencyProperty.Register(nameof(RubberbandRectangleStyle), typeof(Style), typeof(DesignerCanvas), new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Changing this delay rebuilds only the selection delayer through
        /// OnSelectionChangedDelayChanged. The items-moved delayer keeps the default delay.
        /// </summary>
        public static readonly DependencyProperty SelectionChangedDelayProperty = DependencyProperty.Register(nameof(SelectionChangedDelay), typeof(int), typeof(DesignerCanvas), new FrameworkPropertyMetadata(SELECTION_CHANGED_DELAY_DEFAULT, SelectionChangedDelayPropertyChanged));

        /// <summary>
        /// These three are registered as inheritable attached properties, so a value set on the
        /// canvas or an ancestor flows down to the items. The canvas reads its own value through
        /// the static getters.
        /// </summary>
        public static readonly DependencyProperty IsMultiMoveAllowedProperty = DependencyProperty.RegisterAttached("IsMultiMoveAllowed", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IsRubberbandEnabledProperty = DependencyProperty.RegisterAttached("IsRubberbandEnabled", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty AllowFocusProperty = DependencyProperty.RegisterAttached("AllowFocus", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        private const int SNAP_TO_NEAREST_PIXEL_DEFAULT = 10;
        public const int SELECTION_CHANGED_DELAY_DEFAULT = 200;

        /// <summary>
        /// This is the z-index for the next item sent to back. It starts at -1 and drops by one on
        /// each SendToBack, so every item sent back lands behind earlier ones and behind the 0 and
        /// 1 values used by BringToFront.
        /// </summary>
        int _sendToBackZIndex = -1;
        /// <summary>
        /// A press on empty canvas space sets this, and it is cleared once the left button is up.
        /// While it is non-null, the next mouse move starts a rubberband.
        /// </summary>
        private Point? _dragStartPoint;
        /// <summary>
        /// This is the single item raised to z-index 1. BringToFront lowers it to 0 before raising
        /// another item.
        /// </summary>
        private IDesignerItem _lastBringToFrontItem;
        /// <summary>
        /// Items set this as they become selected. It anchors Tab navigation, keyboard moves when
        /// multi-move is off, and the bring-to-front that follows a selection change.
        /// </summary>
        private IDesignerItem _lastSelectedItem;

        /// <summary>
        /// The field is not readonly because OnSelectionChangedDelayChanged swaps it for a delayer
        /// built with the new delay.
        /// </summary>
        private ActionDelayer _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SELECTION_CHANGED_DELAY_DEFAULT));
        private readonly ActionDelayer _itemsMovedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SELECTION_CHANGED_DELAY_DEFAULT));

        /// <summary>
        /// The number of pixels to move an item when snapping to the nearest pixel.  Use a value <= 0 to disable.
        /// </summary>
        public int SnapToNearestPixel
        {
            get => (int)GetValue(SnapToNearestPixelProperty);
            set => SetValue(SnapToNearestPixelProperty, value);
        }

        /// <summary>
        /// Returns the already selected items
        /// </summary>
        public IEnumerable<IDesignerItem> SelectedItems => Children.OfType<IDesignerItem>().Where(i => i.IsSelected);

        public bool IsReadOnly
        {
            get => (bool)GetValue(IsReadOnlyProperty);
            set => SetValue(IsReadOnlyProperty, value);
        }

        public bool IsSelectionOnlyMode
        {
            get => (bool)GetValue(IsSelectionOnlyModeProperty);
            set => SetValue(IsSelectionOnlyModeProperty, value);
        }

        public event ItemsListRoutedEventHandler SelectionChanged
        {
            add => AddHandler(SelectionChangedEvent, value);
            remove => RemoveHandler(SelectionChangedEvent, value);
        }

        public event ItemsListRoutedEventHandler ItemsMoved
        {
            add => AddHandler(ItemsMovedEvent, value);
            remove => RemoveHandler(ItemsMovedEvent, value);
        }

        public Style RubberbandRectangleStyle
        {
            get => (Style)GetValue(RubberbandRectangleStyleProperty);
            set => SetValue(RubberbandRectangleStyleProperty, value);
        }

        public int SelectionChangedDelay
        {
            get => (int)GetValue(SelectionChangedDelayProperty);
            set => SetValue(SelectionChangedDelayProperty, value);
        }

        private static void SelectionChangedDelayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DesignerCanvas)?.OnSelectionChangedDelayChanged();
        }

        public static bool GetIsMultiMoveAllowed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMultiMoveAllowedProperty);
        }

        public static void SetIsMultiMoveAllowed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMultiMoveAllowedProperty, value);
        }

        public static bool GetIsRubberbandEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsRubberbandEnabledProperty);
        }

        public static void SetIsRubberbandEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsRubberbandEnabledProperty, value);
        }

        public static bool GetAllowFocus(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowFocusProperty);
        }

        public static void SetAllowFocus(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowFocusProperty, value);
        }

        /// <summary>
        /// The old delayer is disposed before its replacement is built, using the new delay in
        /// milliseconds.
        /// </summary>
        private void OnSelectionChangedDelayChanged()
        {
            _selectionChangedEventDelayer?.Dispose();
            _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SelectionChangedDelay));
        }

        public void DeselectAll()
        {
            foreach (var selectedItem in SelectedItems.Where(di => di.IsSelected))
            {
                selectedItem.SetIsSelected(false);
            }
        }

        #region Event Handlers

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            if (IsReadOnly)
            {
                return;
            }

            // Source equals the canvas only when the press hit empty space rather than an item.
            // Clicking the background therefore clears the selection and takes keyboard focus.
            if (e.Source == this)
            {
                DeselectAll();
                Focus();

                // in case that this click is the start of a 
                // drag operation we cache the start point
                if (GetIsRubberbandEnabled(this))
                {
                    _dragStartPoint = e.GetPosition(this);
                    e.Handled = true;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (IsReadOnly)
            {
                return;
            }

            // Once the left button is up, any cached start point is stale. A later move without a
            // new press therefore cannot begin a rubberband.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _dragStartPoint = null;
            }

            if (_dragStartPoint != null && GetIsRubberbandEnabled(this))
            {
                // if this is a drag operation, start a rubberband adorner
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);

                // GetAdornerLayer returns null when no adorner layer exists above the canvas. In
                // that case no rubberband is added, but the move is still marked handled.
                if (layer != null)
                {
                    var adorner = new RubberbandAdorner(this, _dragStartPoint, RubberbandRectangleStyle);
                    if (adorner != null)
                    {
                        layer.Add(adorner);
                    }
                }

                e.Handled = true;
            }
        }

        internal void SetLastSelectedItem(IDesignerItem designerItem)
        {
            _lastSelectedItem = designerItem;
        }
        
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Arrow keys move by one grid step, and the floor of 1 keeps them working when
            // snapping is disabled. For example, a SnapToNearestPixel of 10 moves 10 pixels, while
            // 0 or -5 moves 1 pixel.
            var snapValue = Math.Max(SnapToNearestPixel, 1);
            // Tab is checked before the selection-only test, so cycling the selection works in
            // that mode too. Shift+Tab goes backwards.
            if (e.Key == Key.Tab)
            {
                if (e.IsShiftKeyDown())
                {
                    SelectNextItem(FocusNavigationDirection.Previous);
                }
                else
                {
                    SelectNextItem(FocusNavigationDirection.Next);
                }
                e.Handled = true;
                return;
            }

            if (IsSelectionOnlyMode || IsReadOnly)
                return;

            double deltaX = 0;
            double deltaY = 0;
            // Only the four arrow keys keep isHandled true. Any other key leaves both deltas at 0
            // and the event unhandled.
            bool isHandled = true;
            switch (e.Key)
            {
                case Key.Up:
                    deltaY = -snapValue;
                    break;
                case Key.Down:
                    deltaY = snapValue;
                    break;
                case Key.Left:
                    deltaX = -snapValue;
                    break;
                case Key.Right:
                    deltaX = snapValue;
                    break;
                default:
                    isHandled = false;
                    break;
            }

            if (isHandled)
            {
                // A null item makes MoveSelectedItems use the whole selection, or the last
                // selected item when multi-move is off. The item is not scrolled into view.
                MoveSelectedItems(null, deltaX, deltaY, false);
                e.Handled = true;
            }
        }

        #endregion

        /// <summary>
        /// Items call this whenever their IsSelected changes. The event and the bring-to-front run
        /// inside the delayer's action, so they use the selection as it stands when that action
        /// runs. The event args carry each selected item's DataContext, not the item itself.
        /// </summary>
        internal virtual void OnSelectionChanged()
        {
            _selectionChangedEventDelayer.Execute(() =>
            {
                RaiseEvent(new ItemsListRoutedEventArgs(SelectionChangedEvent, this, SelectedItems.Select(di => di.DataContext).ToList()));
                if (_lastSelectedItem?.IsSelected == true)
                {
                    BringToFront(_lastSelectedItem);
                }
            });
        }

        /// <summary>
        /// Steps from the last selected item to its neighbour in reading order, wrapping at both
        /// ends. It selects that neighbour and raises it, clearing the other selections unless
        /// clearSelection is false.
        /// </summary>
        private void SelectNextItem(FocusNavigationDirection direction, bool clearSelection = true)
        {
            var selectedItem = _lastSelectedItem;
            // With children present but no loaded anchor, there is nothing to step from. With no
            // children, the list is empty and IndexOf returns -1, so nothing changes either.
            if (Children.Count > 0 && (selectedItem == null || !selectedItem.IsLoaded))
            {
                return;
            }

            int direactionMultiplier;
            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    direactionMultiplier = 1;
                    break;
                case FocusNavigationDirection.Previous:
                    direactionMultiplier = -1;
                    break;
                default:
                    return;
            }

            // The children are sorted on every call, so the order follows their current positions
            // rather than insertion order.
            var list = Children.OfType<IDesignerItem>().ToList();
            list.Sort(DesignerItemPlacementDelegate);

            int index = list.IndexOf(selectedItem);

            // The index is -1 when the anchor is not among the canvas's designer items, and then
            // nothing is selected.
            if (index >= 0)
            {
                int nextIndex = index + direactionMultiplier;
                // The step wraps around. With 3 items, Next from index 2 gives 3, which becomes 0;
                // Previous from index 0 gives -1, which becomes 2.
                if (nextIndex > list.Count - 1)
                {
                    nextIndex = 0;
                }
                else if (nextIndex < 0)
                {
                    nextIndex = list.Count - 1;
                }

                // With a single item the step wraps back onto that item, so the selection is left
                // as it is.
                if (nextIndex != index)
                {
                    IDesignerItem change = list[nextIndex];
                    if (change != null)
                    {
                        if (clearSelection)
                        {
                            DeselectAll();
                        }

                        // The chosen item is selected and raised. Its IsSelected callback then
                        // makes it the anchor for the next Tab press.
                        change.SetIsSelected(true, true);
                    }
                }
            }
        }

        /// <summary>
        /// A delegate to determine how to sort DesignerItems
        /// </summary>
        private int DesignerItemPlacementDelegate(IDesignerItem x, IDesignerItem y)
        {
            if (x.Left == y.Left && x.Top == y.Top)
            {
                // Same spots - not likely
                return 0;
            }

            // Together these branches order by Top first and Left second: any x with a smaller Top
            // comes first whatever its Left, and with equal Tops the smaller Left comes first. For
            // example, (Left 50, Top 10) sorts before (Left 0, Top 20), and (Left 0, Top 10) sorts
            // before (Left 50, Top 10).
            if ((x.Left < y.Left && x.Top < y.Top)
                || (x.Left <= y.Left && x.Top < y.Top)
                || (x.Top < y.Top && x.Left > y.Left)
                || (x.Top <= y.Top && x.Left < y.Left))
            {
                // less than
                return -1;
            }

            // This point is reached when x.Top is greater, or when the Tops are equal and x.Left
            // is greater. Every such pair returns 1.
            if ((x.Top <= y.Top && x.Left > y.Left)
                || (x.Top > y.Top && x.Left < y.Left)
                || (x.Left <= y.Left && x.Top > y.Top)
                || (x.Left > y.Left && x.Top > y.Top))
            {
                // greater than
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// When multi-move is allowed, the whole selection moves and the designerItem argument is
        /// ignored. Otherwise designerItem moves, or the last selected item when designerItem is
        /// null. The result lists only the items whose position actually changed, and is empty when
        /// nothing was chosen.
        /// </summary>
        public IList MoveSelectedItems(IDesignerItem designerItem, double horizontalChange, double verticalChange, bool scrollItemIntoView = false)
        {
            var dragItems = new List<IDesignerItem>();

            if (IsSelectionOnlyMode)
                return dragItems;

            if (GetIsMultiMoveAllowed(this))
            {
                if (SelectedItems.Any())
                {
                    dragItems.AddRange(SelectedItems);
                }
            }
            else if (designerItem != null)
            {
                dragItems.Add(designerItem);
            }
            else
            {
                if (_lastSelectedItem != null && _lastSelectedItem.IsSelected)
                {
                    dragItems.Add(_lastSelectedItem);
                }
            }

            if (!dragItems.Any())
            {
                return dragItems;
            }

            var movedItems = MoveSelectedItemsInternal(dragItems, horizontalChange, verticalChange);

            // Nothing is re-laid out or reported when every item was already at its clamped,
            // snapped position. The ItemsMoved args carry the moved item objects themselves,
            // unlike SelectionChanged, which sends DataContexts.
            if (movedItems.Count > 0)
            {
                if (scrollItemIntoView)
                {
                    // Only the first chosen item is scrolled into view. For a multi-selection,
                    // that is the first selected item in Children order.
                    dragItems.FirstOrDefault()?.BringIntoView();
                }

                InvalidateMeasure();

                // Raise move event
                _itemsMovedEventDelayer.Execute(() => RaiseEvent(new ItemsListRoutedEventArgs(ItemsMovedEvent, this, movedItems)));
            }

            return movedItems;
        }

        /// <summary>
        /// Clamps one shared delta so the whole group stays inside the canvas and keeps its
        /// relative layout. The delta may go no further left or up than the leftmost or topmost
        /// item allows, and no further right or down than the item with the least room before the
        /// far edge. For example, with a canvas width of 500 and items at Left 20 width 100 and
        /// Left 300 width 150, the limits are -20 and min(380, 50) = 50. A change of -40 then
        /// becomes -20, and a change of 80 becomes 50.
        /// </summary>
        protected virtual IList MoveSelectedItemsInternal(IEnumerable<IDesignerItem> itemsToMove, double horizontalChange, double verticalChange)
        {
            var dragItemList = new List<IDesignerItem>();

            if (IsSelectionOnlyMode)
                return dragItemList;

            // The minimums start at MaxValue so the first item sets each one. With no items, the
            // requested change passes through the clamps unchanged, but nothing is moved.
            double minLeft = double.MaxValue;
            double minTop = double.MaxValue;
            double minDeltaHorizontal = double.MaxValue;
            double minDeltaVertical = double.MaxValue;

            double actualWidth = ActualWidth;
            double actualHeight = ActualHeight;

            foreach (var item in itemsToMove.OfType<IDesignerItem>())
            {
                minLeft = Math.Min(item.Left, minLeft);
                minTop = Math.Min(item.Top, minTop);

                minDeltaHorizontal = Math.Min(actualWidth - item.Left - GetWidth(item), minDeltaHorizontal);
                minDeltaVertical = Math.Min(actualHeight - item.Top - GetHeight(item), minDeltaVertical);
            }

            var deltaHorizontal = Math.Max(-minLeft, horizontalChange);
            var deltaVertical = Math.Max(-minTop, verticalChange);

            // The upper bound is applied last, so it wins if the two bounds conflict, as when an
            // item already extends past the far edge.
            deltaHorizontal = Math.Min(deltaHorizontal, minDeltaHorizontal);
            deltaVertical = Math.Min(deltaVertical, minDeltaVertical);

            // Every item gets the same delta, but MoveItem snaps each result, so only items whose
            // snapped position differs are returned.
            foreach (var item in itemsToMove.OfType<IDesignerItem>())
            {
                if (MoveItem(item, deltaHorizontal, deltaVertical))
                {
                    dragItemList.Add(item);
                }
            }

            return dragItemList;

        }

        /// <summary>
        /// Moves a designer item by the specified amount 
        /// </summary>
        /// <param name="item">The designer item to move by</param>
        /// <param name="deltaHorizontal">Amount to move the designer item</param>
        /// <param name="deltaVertical">Amount to move the designer item</param>
        /// <returns>True if the item was physically moved</returns>
        protected virtual bool MoveItem(IDesignerItem item, double deltaHorizontal, double deltaVertical)
        {
            if (IsSelectionOnlyMode)
                return false;

            // When snapping brings the target back to the original point, this returns false and
            // the item is not reported as moved.
            var originalPosition = new Point(item.Left, item.Top);

            Point newPosition = PositionItem(item, originalPosition.X + deltaHorizontal, originalPosition.Y + deltaVertical);

            return !originalPosition.Equals(newPosition);
        }

        /// <summary>
        /// Resizes the specified item
        /// </summary>
        /// <param name="item">The item to resize.</param>
        /// <param name="width">The new width</param> 
        /// <param name="height">The new height</param>
        public virtual void ResizeItem(IDesignerItem item, double? width, double? height)
        {
            // When both arguments are null, nothing happens. Each dimension that is supplied is
            // snapped and written through SetWidth or SetHeight.
            if (IsReadOnly || IsSelectionOnlyMode)
            {
                return;
            }

            if (width.HasValue)
            {
                var roundedWidth = RoundToNearestPixel(width.Value);
                SetWidth(item, roundedWidth);
            }

            if (height.HasValue)
            {
                var roundedHeight = RoundToNearestPixel(height.Value);
                SetHeight(item, roundedHeight);
            }
        }

        // this function exists because item.left does not get updated correctly when item size is changed 
        // hence this function 
        public virtual void ResizeItemFromLeft(IDesignerItem item, double width)
        {
            var newWidth = RoundToNearestPixel(width);
            var originalWidth = GetWidth(item);
            var diff = originalWidth - newWidth;
            if (diff != 0)
            {
                // SetWidth returns the width the item actually took, which an override may change.
                // Left is shifted by that real difference, so the right edge stays put. For
                // example, Left 100 with width 200 resized to 150 gives a diff of 50, so Left
                // becomes 150 and the right edge stays at 300.
                var actualWidth = SetWidth(item, newWidth);
                diff = originalWidth - actualWidth;
                if (diff != 0)
                {
                    Canvas.SetLeft(item.Element, item.Left + diff);
                }
            }
        }

        public virtual void ResizeItemFromTop(IDesignerItem item, double height)
        {
            var newHeight = RoundToNearestPixel(height);
            var originalHeight = GetHeight(item);
            var diff = originalHeight - newHeight;
            if (diff != 0)
            {
                // As in ResizeItemFromLeft, Top shifts by the height actually lost or gained,
                // which keeps the bottom edge fixed.
                var actualHeight = SetHeight(item, newHeight);
                diff = originalHeight - actualHeight;
                if (diff != 0)
                {
                    Canvas.SetTop(item.Element, item.Top + diff);
                }
            }
        }

        /// <summary>
        /// Sets the height of a designer item 
        /// </summary>
        /// <param name="item">The designer item to set the height for</param> 
        /// <param name="height">The height to set</param>
        /// <returns></returns>
        protected virtual double SetHeight(IDesignerItem item, double height)
        {
            // Returns the height read back from the item rather than the requested value, so
            // callers see any adjustment made by the item's setter.
            item.ItemHeight = height;

            return item.ItemHeight;
        }

        /// <summary>
        /// Sets the width of a designer item 
        /// </summary>
        /// <param name="item">The designer item to set the width for</param> 
        /// <param name="width">The width to set</param>
        /// <returns></returns>
        protected virtual double SetWidth(IDesignerItem item, double width)
        {
            // Returns the width read back from the item, for the same reason as SetHeight.
            item.ItemWidth = width;

            return item.ItemWidth;
        }

        /// <summary>
        /// Keeps at most one item raised: the previous front item drops to 0 and the new one goes
        /// to 1, so items sent back with negative indexes stay behind both. Passing the current
        /// front item does nothing, and passing null only lowers the previous one.
        /// </summary>
        internal void BringToFront(IDesignerItem item)
        {
            if (_lastBringToFrontItem == item)
            {
                return;
            }

            if (_lastBringToFrontItem != null)
            {
                Panel.SetZIndex(_lastBringToFrontItem.Element, 0);
            }

            if (item != null)
            {
                Panel.SetZIndex(item.Element, 1);
            }

            _lastBringToFrontItem = item;
        }

        /// <summary>
        /// Each item's Loaded handler calls this to snap the item's position and size onto the grid
        /// once, as it enters the tree. Only values that differ from the snapped result are
        /// written.
        /// </summary>
        public virtual void OnItemLoaded(IDesignerItem item)
        {
            if (SnapToNearestPixel <= 0)
            {
                return;
            }

            var posX = Canvas.GetLeft(item.Element);
            var posY = Canvas.GetTop(item.Element);
            var width = GetWidth(item);
            var height = GetHeight(item);

            var newPosX = RoundToNearestPixel(posX);
            var newPosY = RoundToNearestPixel(posY);
            var newWidth = RoundToNearestPixel(width);
            var newHeight = RoundToNearestPixel(height);

            if (posX != newPosX)
            {
                Canvas.SetLeft(item.Element, newPosX);
            }

            if (posY != newPosY)
            {
                Canvas.SetTop(item.Element, newPosY);
            }

            if (width != newWidth)
            {
                SetWidth(item, newWidth);
            }

            if (height != newHeight)
            {
                SetHeight(item, newHeight);
            }
        }

        /// <summary>
        /// These are overridable so subclasses can report a different size. Move clamping, resizing
        /// from an edge and load snapping all read sizes through them.
        /// </summary>
        protected virtual double GetHeight(IDesignerItem item)
        {
            return item.ItemHeight;
        }

        protected virtual double GetWidth(IDesignerItem item)
        {
            return item.ItemWidth;
        }

        /// <summary>
        /// Snaps each given coordinate and writes it to Canvas.Left/Top. A null coordinate leaves
        /// the element untouched and comes back as 0 in the returned point.
        /// </summary>
        public Point PositionItem(IDesignerItem item, double? left, double? top)
        {
            var newPos = new Point();
            if (left != null)
            {
                newPos.X = RoundToNearestPixel(left.Value);
                Canvas.SetLeft(item.Element, newPos.X);
            }
            if (top != null)
            {
                newPos.Y = RoundToNearestPixel(top.Value);
                Canvas.SetTop(item.Element, newPos.Y);
            }

            return newPos;
        }

        /// <summary>
        /// All positions and sizes are snapped here, using the current SnapToNearestPixel step.
        /// </summary>
        public double RoundToNearestPixel(double value)
        {
            var roundedValue = value.RoundToNearestPixel(SnapToNearestPixel);

            return roundedValue;
        }

        /// <summary>
        /// The front-item record is cleared if it holds this item, so a later BringToFront of
        /// another item does not reset this one to 0 and lift it back above the rest. The first
        /// call sets -1 and the second -2, so the newest item sent back is lowest.
        /// </summary>
        public void SendToBack(IDesignerItem item)
        {
            if (_lastBringToFrontItem == item)
            {
                _lastBringToFrontItem = null;
            }
            Panel.SetZIndex(item.Element, _sendToBackZIndex);
            _sendToBackZIndex--;
        }
    }
}
