/*
 * A Canvas that hosts IDesignerItem children and lets the user select, move, resize and layer
 * them. A press on empty canvas clears the selection and starts a rubberband adorner. Tab walks
 * the items in reading order, and arrow keys move the selection by the snap step. A move goes
 * through MoveSelectedItems, which picks the items, then MoveSelectedItemsInternal, which clamps
 * one shared delta to the canvas bounds, then MoveItem and PositionItem, which round each
 * coordinate with SnapToNearestPixel. Items report selection through SetLastSelectedItem and
 * OnSelectionChanged, and the SelectionChanged and ItemsMoved routed events are raised through
 * ActionDelayer instances instead of inline.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl.Adorners;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Events;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Types;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl
{
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// Default snap step of 10 for SnapToNearestPixel. The arrow keys move by this step too.
        /// </summary>
        private static int SNAP_TO_NEAREST_PIXEL_DEFAULT { get; } = 10;

        /// <summary>
        /// Default SelectionChangedDelay in milliseconds. It also builds the first selection
        /// delayer, before any property change occurs.
        /// </summary>
        public static int SELECTION_CHANGED_DELAY_DEFAULT { get; } = 200;

        public static readonly DependencyProperty SnapToNearestPixelProperty =
            DependencyProperty.Register("SnapToNearestPixel", typeof(int), typeof(DesignerCanvas), new FrameworkPropertyMetadata(SNAP_TO_NEAREST_PIXEL_DEFAULT));


        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty IsSelectionOnlyModeProperty =
            DependencyProperty.Register("IsSelectionOnlyMode", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(false));

        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        public static readonly RoutedEvent ItemsMovedEvent =
            EventManager.RegisterRoutedEvent("ItemsMoved", RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        public static readonly DependencyProperty RubberbandRectangleStyleProperty =
            DependencyProperty.Register("RubberbandRectangleStyle", typeof(Style), typeof(DesignerCanvas), new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty SelectionChangedDelayProperty =
            DependencyProperty.Register("SelectionChangedDelay", typeof(int), typeof(DesignerCanvas),
               new FrameworkPropertyMetadata(SELECTION_CHANGED_DELAY_DEFAULT, SelectionChangedDelayPropertyChanged));

        /// <summary>
        /// Registered as attached and inheriting, so a value set on an ancestor reaches the canvas
        /// and its descendants. The canvas reads it through GetIsMultiMoveAllowed(this).
        /// </summary>
        public static readonly DependencyProperty IsMultiMoveAllowedProperty =
            DependencyProperty.RegisterAttached("IsMultiMoveAllowed", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IsRubberbandEnabledProperty =
            DependencyProperty.RegisterAttached("IsRubberbandEnabled", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty AllowFocusProperty =
            DependencyProperty.RegisterAttached("AllowFocus", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// ItemsMoved raises go through this delayer with a fixed 200 ms, independent of
        /// SelectionChangedDelay.
        /// </summary>
        private readonly ActionDelayer _itemsMovedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(200));
        /// <summary>
        /// Replaced rather than changed whenever SelectionChangedDelay changes.
        /// </summary>
        private ActionDelayer _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SELECTION_CHANGED_DELAY_DEFAULT));
        private Point? _dragStartPoint = null;
        /// <summary>
        /// The one item currently lifted to z-index 1 by BringToFront, or null.
        /// </summary>
        private IDesignerItem _lastBringToFrontItem = null;
        /// <summary>
        /// Set by items through SetLastSelectedItem. It anchors Tab navigation, is the fallback for
        /// single-item moves, and is the item brought to front after a selection change.
        /// </summary>
        private IDesignerItem _lastSelectedItem = null;
        /// <summary>
        /// The next z-index SendToBack assigns. It decreases by one on each call.
        /// </summary>
        private int _sendToBackZIndex = -1;

        /// <summary>
        /// Disposes the previous delayer before building one with the new delay, so later raises
        /// use only the current instance.
        /// </summary>
        private void OnSelectionChangedDelayChanged()
        {
            _selectionChangedEventDelayer?.Dispose();
            _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SelectionChangedDelay));
        }

        public void DeselectAll()
        {
            foreach (IDesignerItem di in SelectedItems.Where(di => di.IsSelected))
            {
                di.SetIsSelected(false);
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (IsReadOnly)
            {
                return;
            }

            // e.Source equals the canvas only when the press hit empty canvas, not an item, so
            // pressing an item keeps the selection.
            if (e.Source == this)
            {
                DeselectAll();
                Focus();

                if (GetIsRubberbandEnabled(this))
                {
                    // Records the rubberband anchor and handles the event so it bubbles no
                    // further.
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

            // Releasing the left button drops the anchor, so a later move starts no rubberband
            // until a new press on the canvas.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                _dragStartPoint = null;
            }

            if (_dragStartPoint.HasValue && GetIsRubberbandEnabled(this))
            {
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this);
                if (adornerLayer != null)
                {
                    // The adorner gets the anchor point and the style, and
                    // RubberbandRectangleStyle may be null.
                    var adorner = new RubberbandAdorner(this, _dragStartPoint, RubberbandRectangleStyle);
                    if (adorner != null)
                    {
                        adornerLayer.Add(adorner);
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

            // The step never drops below 1, so with SnapToNearestPixel 0 an arrow still moves one
            // unit. With 10, the Left key gives horizontalChange -10.
            double unit = Math.Max(SnapToNearestPixel, 1);

            // Tab navigation
            if (e.Key == Key.Tab)
            {
                // Shift+Tab walks backwards. Tab is checked before the read-only test, so
                // navigation also works in read-only and selection-only modes. Handling it keeps
                // Tab from moving focus out of the canvas.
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
            {
                return;
            }

            double horizontalChange = 0;
            double verticalChange = 0;
            bool moveItem = true;

            switch (e.Key)
            {
                case Key.Up:
                    verticalChange = -unit;
                    break;

                case Key.Down:
                    verticalChange = unit;
                    break;

                case Key.Left:
                    horizontalChange = -unit;
                    break;

                case Key.Right:
                    horizontalChange = unit;
                    break;

                default:
                    moveItem = false;
                    break;
            }

            if (moveItem)
            {

                // Passing null leaves the choice of items to IsMultiMoveAllowed or
                // _lastSelectedItem inside MoveSelectedItems.
                MoveSelectedItems(null, horizontalChange, verticalChange);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs through the selection delayer rather than inline. The event carries each selected
        /// item's DataContext, not the item itself. Afterwards the last selected item is lifted to
        /// the front if it is still selected.
        /// </summary>
        internal virtual void OnSelectionChanged()
        {
            _selectionChangedEventDelayer.Execute(() =>
            {
                RaiseEvent(new ItemsListRoutedEventArgs(SelectionChangedEvent,
                    this, SelectedItems.Select(di => di.DataContext).ToList()));

                if (_lastSelectedItem?.IsSelected ?? false)
                {
                    BringToFront(_lastSelectedItem);
                }
            });
        }

        private void SelectNextItem(FocusNavigationDirection direction, bool clearSelection = true)
        {
            IDesignerItem lastSelectedItem = _lastSelectedItem;

            // If we have items but no last selected item that is ready yet, skip.
            if (Children.Count > 0 && (lastSelectedItem == null || !lastSelectedItem.IsLoaded))
            {
                return;
            }

            // Get direction unit value.
            int directionIndex = 0;
            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    directionIndex = 1;
                    break;
                case FocusNavigationDirection.Previous:
                    directionIndex = -1;
                    break;
                default:
                    return;
            }

            // Order the items by their placement.
            List<IDesignerItem> items = Children.OfType<IDesignerItem>().ToList();
            items.Sort(DesignerItemPlacementDelegate);

            // IndexOf gives -1 when lastSelectedItem is null or not among the children, and then
            // nothing is selected.
            int index = items.IndexOf(lastSelectedItem);
            if (index >= 0)
            {

                // Wraps around: with five items, Next from index 4 gives 0 and Previous from 0
                // gives 4. With a single item newIndex equals index, so the selection stays.
                int newIndex = index + directionIndex;
                if (newIndex > items.Count - 1)
                {
                    newIndex = 0;
                }
                else if (newIndex < 0)
                {
                    newIndex = items.Count - 1;
                }

                if (newIndex != index)
                {
                    IDesignerItem item = items[newIndex];
                    if (item != null)
                    {
                        if (clearSelection)
                        {
                            DeselectAll();
                        }
                        item.SetIsSelected(true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Orders by Top, then Left, in reading order. Any smaller Top sorts first whatever its
        /// Left, and equal Tops compare by Left. Example: items at (Left 50, Top 0), (0, 10) and
        /// (0, 0) sort as (0, 0), (50, 0), (0, 10).
        /// </summary>
        private int DesignerItemPlacementDelegate(IDesignerItem x, IDesignerItem y)
        {
            if (x.Left == y.Left && x.Top == y.Top)
            {
                return 0;
            }

            if (x.Left < y.Left && x.Top < y.Top)
            {
                return -1;
            }

            if (x.Left <= y.Left && x.Top < y.Top)
            {
                return -1;
            }

            if (x.Top < y.Top && x.Left > y.Left)
            {
                return -1;
            }

            if (x.Top <= y.Top && x.Left < y.Left)
            {
                return -1;
            }

            if (x.Top <= y.Top && x.Left > y.Left)
            {
                return 1;
            }

            if (x.Top > y.Top && x.Left < y.Left)
            {
                return 1;
            }

            if (x.Left <= y.Left && x.Top > y.Top)
            {
                return 1;
            }

            if (x.Left > y.Left && x.Top > y.Top)
            {
                return 1;
            }

            // Reached only when no comparison above holds, as when Left or Top is NaN.
            return 0;
        }

        /// <summary>
        /// With IsMultiMoveAllowed, every selected item moves and designerItem is ignored.
        /// Otherwise only designerItem moves, or failing that _lastSelectedItem if it is still
        /// selected. The returned list holds only the items whose position actually changed, and it
        /// is empty in selection-only mode or when nothing qualifies.
        /// </summary>
        public IList MoveSelectedItems(IDesignerItem designerItem, double horizontalChange, double verticalChange, bool scrollItemIntoView = false)
        {
            var itemsToMove = new List<IDesignerItem>();
            if (IsSelectionOnlyMode)
            {
                return itemsToMove;
            }

            if (GetIsMultiMoveAllowed(this))
            {
                if (SelectedItems.Any())
                {
                    itemsToMove.AddRange(SelectedItems);
                }
            }
            else if (designerItem != null)
            {
                itemsToMove.Add(designerItem);
            }
            else if (_lastSelectedItem != null && _lastSelectedItem.IsSelected)
            {
                itemsToMove.Add(_lastSelectedItem);
            }

            if (!itemsToMove.Any())
            {
                return itemsToMove;
            }

            IList movedItems = MoveSelectedItemsInternal(itemsToMove, horizontalChange, verticalChange);

            if (movedItems.Count > 0)
            {
                if (scrollItemIntoView)
                {
                    // Scrolls to the first chosen item, even if that item did not itself move.
                    itemsToMove.FirstOrDefault()?.BringIntoView();
                }

                InvalidateMeasure();

                // ItemsMoved carries the moved items themselves, unlike SelectionChanged, which
                // carries DataContexts.
                _itemsMovedEventDelayer.Execute(() =>
                {
                    RaiseEvent(new ItemsListRoutedEventArgs(ItemsMovedEvent, this, movedItems));
                });
            }

            return movedItems;
        }

        /// <summary>
        /// One delta is applied to the whole group. It is clamped so no item crosses the left or
        /// top edge and none passes ActualWidth or ActualHeight. Example: width 500, items at Left
        /// 20 and 380, each width 100. The right gaps are 380 and 20, so a request of +50 becomes
        /// +20 and -50 becomes -20.
        /// </summary>
        protected virtual IList MoveSelectedItemsInternal(IEnumerable<IDesignerItem> itemsToMove, double horizontalChange, double verticalChange)
        {
            var movedItems = new List<IDesignerItem>();
            if (IsSelectionOnlyMode)
            {
                return movedItems;
            }

            double minLeft = double.MaxValue, minTop = double.MaxValue;
            double minDeltaHorizontal = double.MaxValue, minDeltaVertical = double.MaxValue;

            double dragCanvasWidth = ActualWidth, dragCanvasHeight = ActualHeight;

            foreach (IDesignerItem item in itemsToMove.OfType<IDesignerItem>())
            {
                minLeft = Math.Min(item.Left, minLeft);
                minTop = Math.Min(item.Top, minTop);

                minDeltaHorizontal = Math.Min(dragCanvasWidth - item.Left - GetWidth(item), minDeltaHorizontal);
                minDeltaVertical = Math.Min(dragCanvasHeight - item.Top - GetHeight(item), minDeltaVertical);
            }

            // Max with the negated smallest Left keeps the leftmost item at 0 or beyond. The Min
            // calls run after it, so when the group cannot fit both edges, the right and bottom
            // limits win.
            double deltaHorizontal = Math.Max(-minLeft, horizontalChange);
            double deltaVertical = Math.Max(-minTop, verticalChange);
            deltaHorizontal = Math.Min(deltaHorizontal, minDeltaHorizontal);
            deltaVertical = Math.Min(deltaVertical, minDeltaVertical);

            // An item whose rounded position did not change is left out of the result.
            foreach (IDesignerItem item in itemsToMove.OfType<IDesignerItem>())
            {
                if (MoveItem(item, deltaHorizontal, deltaVertical))
                {
                    movedItems.Add(item);
                }
            }

            return movedItems;
        }

        /// <summary>
        /// PositionItem rounds and writes the new position. This returns true only when that
        /// rounded position differs from the old one.
        /// </summary>
        protected virtual bool MoveItem(IDesignerItem item, double deltaHorizontal, double deltaVertical)
        {
            if (IsSelectionOnlyMode)
            {
                return false;
            }

            var oldPoint = new Point(item.Left, item.Top);
            Point newPoint = PositionItem(item, oldPoint.X + deltaHorizontal, oldPoint.Y + deltaVertical);
            return !oldPoint.Equals(newPoint);
        }

        /// <summary>
        /// A null width or height leaves that dimension as it is. Given values are rounded with the
        /// snap step before being set.
        /// </summary>
        public virtual void ResizeItem(IDesignerItem item, double? width, double? height)
        {
            if (IsReadOnly || IsSelectionOnlyMode)
            {
                return;
            }

            if (width.HasValue)
            {
                double itemWidth = RoundToNearestPixel(width.Value);
                SetWidth(item, itemWidth);
            }
            if (height.HasValue)
            {
                double itemHeight = RoundToNearestPixel(height.Value);
                SetHeight(item, itemHeight);
            }
        }

        /// <summary>
        /// Keeps the right edge fixed by shifting Left by the width actually lost. Example: Left
        /// 100, width 200, requested 150 gives delta 50, so Left becomes 150 and the right edge
        /// stays at 300. The value SetWidth returns is used, so if the item adjusts the width, Left
        /// shifts only by the real change.
        /// </summary>
        public virtual void ResizeItemFromLeft(IDesignerItem item, double width)
        {
            double itemWidth = RoundToNearestPixel(width);
            double oldWidth = GetWidth(item);
            double delta = oldWidth - itemWidth;

            if (delta != 0)
            {
                double newWidth = SetWidth(item, itemWidth);
                delta = oldWidth - newWidth;

                if (delta != 0)
                {
                    SetLeft(item.Element, item.Left + delta);
                }
            }
        }

        /// <summary>
        /// Mirrors ResizeItemFromLeft on the vertical axis, keeping the bottom edge fixed.
        /// </summary>
        public virtual void ResizeItemFromTop(IDesignerItem item, double height)
        {
            double itemHeight = RoundToNearestPixel(height);
            double oldHeight = GetHeight(item);
            double delta = oldHeight - itemHeight;

            if (delta != 0)
            {
                double newHeight = SetHeight(item, itemHeight);
                delta = oldHeight - newHeight;

                if (delta != 0)
                {
                    SetTop(item.Element, item.Top + delta);
                }
            }
        }

        /// <summary>
        /// Returns the height read back from the item, so callers see any value the item adjusted.
        /// </summary>
        protected virtual double SetHeight(IDesignerItem item, double height)
        {
            item.ItemHeight = height;
            return item.ItemHeight;
        }

        protected virtual double SetWidth(IDesignerItem item, double width)
        {
            item.ItemWidth = width;
            return item.ItemWidth;
        }

        /// <summary>
        /// Only one item holds z-index 1 at a time, and the previous one drops to 0. Asking for the
        /// same item again does nothing, and null just drops the previous one.
        /// </summary>
        internal void BringToFront(IDesignerItem item)
        {
            if (_lastBringToFrontItem == item)
            {
                return;
            }

            if (_lastBringToFrontItem != null)
            {
                SetZIndex(_lastBringToFrontItem.Element, 0);
            }
            if (item != null)
            {
                SetZIndex(item.Element, 1);
            }
            _lastBringToFrontItem = item;
        }

        /// <summary>
        /// With a positive snap step, rounds the loaded item's position and size and writes back
        /// only the values that changed. With a step of 0 or less, the item stays as loaded.
        /// </summary>
        public virtual void OnItemLoaded(IDesignerItem item)
        {
            if (SnapToNearestPixel <= 0)
            {
                return;
            }

            double oldLeft = GetLeft(item.Element);
            double oldTop = GetTop(item.Element);
            double oldWidth = GetWidth(item);
            double oldHeight = GetHeight(item);

            double newLeft = RoundToNearestPixel(oldLeft);
            double newTop = RoundToNearestPixel(oldTop);
            double newWidth = RoundToNearestPixel(oldWidth);
            double newHeight = RoundToNearestPixel(oldHeight);

            if (oldLeft != newLeft)
            {
                SetLeft(item.Element, newLeft);
            }
            if (oldTop != newTop)
            {
                SetTop(item.Element, newTop);
            }
            if (oldWidth != newWidth)
            {
                SetWidth(item, newWidth);
            }
            if (oldHeight != newHeight)
            {
                SetHeight(item, newHeight);
            }
        }

        protected virtual double GetHeight(IDesignerItem item)
        {
            return item.ItemHeight;
        }

        protected virtual double GetWidth(IDesignerItem item)
        {
            return item.ItemWidth;
        }

        /// <summary>
        /// Only the given coordinates are rounded and written. An omitted one stays unset and reads
        /// as 0 in the returned point.
        /// </summary>
        public Point PositionItem(IDesignerItem item, double? left, double? top)
        {
            var position = new Point();
            if (left.HasValue)
            {
                position.X = RoundToNearestPixel(left.Value);
                SetLeft(item.Element, position.X);
            }
            if (top.HasValue)
            {
                position.Y = RoundToNearestPixel(top.Value);
                SetTop(item.Element, position.Y);
            }
            return position;
        }

        /// <summary>
        /// Hands the value and the SnapToNearestPixel step to the RoundToNearestPixel double
        /// extension.
        /// </summary>
        public double RoundToNearestPixel(double value)
        {
            return value.RoundToNearestPixel(SnapToNearestPixel);
        }

        /// <summary>
        /// Each call uses a lower z-index than the last (-1, -2, ...), so the item sent most
        /// recently ends up furthest back. It also clears the bring-to-front record if this item
        /// held it.
        /// </summary>
        public void SendToBack(IDesignerItem item)
        {
            if (_lastBringToFrontItem == item)
            {
                _lastBringToFrontItem = null;
            }
            SetZIndex(item.Element, _sendToBackZIndex);
            _sendToBackZIndex--;
        }

        public int SnapToNearestPixel
        {
            get { return (int)GetValue(SnapToNearestPixelProperty); }
            set { SetValue(SnapToNearestPixelProperty, value); }
        }

        /// <summary>
        /// Re-queried from Children on every access, so it reflects the current IsSelected flags
        /// rather than a stored list.
        /// </summary>
        public IEnumerable<IDesignerItem> SelectedItems => this.Children.OfType<IDesignerItem>().Where(i => i.IsSelected);

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public bool IsSelectionOnlyMode
        {
            get { return (bool)GetValue(IsSelectionOnlyModeProperty); }
            set { SetValue(IsSelectionOnlyModeProperty, value); }
        }

        public event ItemsListRoutedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        public event ItemsListRoutedEventHandler ItemsMoved
        {
            add { AddHandler(ItemsMovedEvent, value); }
            remove { RemoveHandler(ItemsMovedEvent, value); }
        }

        public Style RubberbandRectangleStyle
        {
            get { return (Style)GetValue(RubberbandRectangleStyleProperty); }
            set { SetValue(RubberbandRectangleStyleProperty, value); }
        }

        public int SelectionChangedDelay
        {
            get { return (int)GetValue(SelectionChangedDelayProperty); }
            set { SetValue(SelectionChangedDelayProperty, value); }
        }

        /// <summary>
        /// Property-changed callback that rebuilds the selection delayer with the new delay.
        /// </summary>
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
    }
}
