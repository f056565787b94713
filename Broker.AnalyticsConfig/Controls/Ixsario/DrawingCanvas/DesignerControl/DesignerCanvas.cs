/*
 * Hosts designer items as canvas children and handles the input that edits them. A click on the
 * empty background clears the selection and starts a rubber-band drag through an adorner, Tab
 * walks the items in reading order, and arrow keys move the current selection. Every position and
 * size write goes through RoundToNearestPixel, so items land on the SnapToNearestPixel grid
 * whether they are loaded, moved, nudged or resized. Moves are clamped so a group keeps its
 * relative layout and stays inside the canvas' actual size. Selection and move notifications are
 * bubbling routed events raised through ActionDelayer instances, and _lastSelectedItem ties
 * navigation, z-order and single-item moves together.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl.Adorners;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;

#endregion

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl {
    /// <summary>
    /// Only children that implement IDesignerItem are selected, moved, navigated or reordered here;
    /// every query filters Children with OfType.
    /// </summary>
    public class DesignerCanvas : Canvas {
        #region Properties

        /// <summary>
        /// Hämta eller ställ in pixelvärde som används för att snäppa rutans kantpositioner till när rutan förankras i området.
        /// </summary>
        private static int SNAP_TO_NEAREST_PIXEL_DEFAULT { get; } = 10;

        /// <summary>
        /// Milliseconds; seeds both the SelectionChangedDelay default and the first selection
        /// delayer, so the two agree until the property is changed.
        /// </summary>
        public static int SELECTION_CHANGED_DELAY_DEFAULT { get; } = 200;

        /// <summary>
        /// Grid step used by RoundToNearestPixel; a value of zero or less makes OnItemLoaded skip
        /// snapping and makes keyboard nudges fall back to one pixel.
        /// </summary>
        public static readonly DependencyProperty SnapToNearestPixelProperty = DependencyProperty.Register(
            "SnapToNearestPixel",
            typeof(int),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata(SNAP_TO_NEAREST_PIXEL_DEFAULT));

        /// <summary>
        /// Read by the mouse handlers, arrow keys and ResizeItem; when true, background clicks,
        /// rubber-band drags and arrow-key moves do nothing and ResizeItem returns early.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// When true, selection and Tab navigation still work, but every move path and ResizeItem
        /// return without changing anything.
        /// </summary>
        public static readonly DependencyProperty IsSelectionOnlyModeProperty = DependencyProperty.Register(
            "IsSelectionOnlyMode",
            typeof(bool),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// The payload lists the DataContext of each selected item, not the items themselves.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        /// <summary>
        /// The payload lists only the items whose position actually changed.
        /// </summary>
        public static readonly RoutedEvent ItemsMovedEvent = EventManager.RegisterRoutedEvent("ItemsMoved", RoutingStrategy.Bubble, typeof(ItemsListRoutedEventHandler), typeof(DesignerCanvas));

        #endregion

        public event ItemsListRoutedEventHandler SelectionChanged {
            add {
                AddHandler(SelectionChangedEvent, value);
            }
            remove {
                RemoveHandler(SelectionChangedEvent, value);
            }
        }

        public event ItemsListRoutedEventHandler ItemsMoved {
            add {
                AddHandler(ItemsMovedEvent, value);
            }
            remove {
                RemoveHandler(ItemsMovedEvent, value);
            }
        }

        public static readonly DependencyProperty RubberbandRectangleStyleProperty = DependencyProperty.Register(
            "RubberbandRectangleStyle",
            typeof(Style),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata((Style) null));

        public Style RubberbandRectangleStyle {
            get {
                return (Style) GetValue(RubberbandRectangleStyleProperty);
            }
            set {
                SetValue(RubberbandRectangleStyleProperty, value);
            }
        }

        public static readonly DependencyProperty SelectionChangedDelayProperty = DependencyProperty.Register(
            "SelectionChangedDelay",
            typeof(int),
            typeof(DesignerCanvas),
            new FrameworkPropertyMetadata(SELECTION_CHANGED_DELAY_DEFAULT, SelectionChangedDelayPropertyChanged));

        public int SelectionChangedDelay {
            get {
                return (int) GetValue(SelectionChangedDelayProperty);
            }
            set {
                SetValue(SelectionChangedDelayProperty, value);
            }
        }

        /// <summary>
        /// Fixed 200 ms delay; unlike the selection delayer it is not tied to a property.
        /// </summary>
        private readonly ActionDelayer _itemsMovedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(200));

        /// <summary>
        /// Not readonly because OnSelectionChangedDelayChanged replaces it whenever
        /// SelectionChangedDelay changes.
        /// </summary>
        private ActionDelayer _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SELECTION_CHANGED_DELAY_DEFAULT));

        private static void SelectionChangedDelayPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            (d as DesignerCanvas)?.OnSelectionChangedDelayChanged();
        }

        private void OnSelectionChangedDelayChanged() {
            // The old delayer is disposed before its replacement is built, so each canvas holds
            // one selection delayer at a time.
            _selectionChangedEventDelayer?.Dispose();
            _selectionChangedEventDelayer = new ActionDelayer(TimeSpan.FromMilliseconds(SelectionChangedDelay));
        }

        #region attached properties

        #region IsMultiMoveAllowed

        /// <summary>
        /// Inherited attached flag, so a value set on an ancestor reaches the canvas and is read
        /// through GetIsMultiMoveAllowed(this); when true a move acts on every selected item, when
        /// false on a single item.
        /// </summary>
        public static readonly DependencyProperty IsMultiMoveAllowedProperty =
            DependencyProperty.RegisterAttached("IsMultiMoveAllowed", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static bool GetIsMultiMoveAllowed(DependencyObject obj) {
            return (bool) obj.GetValue(IsMultiMoveAllowedProperty);
        }

        public static void SetIsMultiMoveAllowed(DependencyObject obj, bool value) {
            obj.SetValue(IsMultiMoveAllowedProperty, value);
        }

        #endregion

        #region IsRubberbandEnabled

        /// <summary>
        /// Inherited like the other flags; when false, a background click still clears the
        /// selection and focuses the canvas, but no drag start point is recorded, so no rubber band
        /// appears.
        /// </summary>
        public static readonly DependencyProperty IsRubberbandEnabledProperty =
            DependencyProperty.RegisterAttached("IsRubberbandEnabled", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static bool GetIsRubberbandEnabled(DependencyObject obj) {
            return (bool) obj.GetValue(IsRubberbandEnabledProperty);
        }

        public static void SetIsRubberbandEnabled(DependencyObject obj, bool value) {
            obj.SetValue(IsRubberbandEnabledProperty, value);
        }

        #endregion

        #region AllowFocus

        /// <summary>
        /// Inherited flag with a default of true, registered the same way as the two above.
        /// </summary>
        public static readonly DependencyProperty AllowFocusProperty =
            DependencyProperty.RegisterAttached("AllowFocus", typeof(bool), typeof(DesignerCanvas), new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        public static bool GetAllowFocus(DependencyObject obj) {
            return (bool) obj.GetValue(AllowFocusProperty);
        }

        public static void SetAllowFocus(DependencyObject obj, bool value) {
            obj.SetValue(AllowFocusProperty, value);
        }

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the value that is used to snap a designeritem rectangle to its nearest pixel, when dragged into the canvas.
        /// </summary>
        public int SnapToNearestPixel {
            get {
                return (int) GetValue(SnapToNearestPixelProperty);
            }
            set {
                SetValue(SnapToNearestPixelProperty, value);
            }
        }

        /// <summary>
        /// Computed from Children on every enumeration, so each use reflects the current IsSelected
        /// values; no separate selection list is stored.
        /// </summary>
        public IEnumerable<IDesignerItem> SelectedItems {
            get {
                return Children.OfType<IDesignerItem>().Where(i => i.IsSelected);
            }
        }

        public bool IsReadOnly {
            get {
                return (bool) GetValue(IsReadOnlyProperty);
            }
            set {
                SetValue(IsReadOnlyProperty, value);
            }
        }

        public bool IsSelectionOnlyMode {
            get {
                return (bool) GetValue(IsSelectionOnlyModeProperty);
            }
            set {
                SetValue(IsSelectionOnlyModeProperty, value);
            }
        }

        #endregion

        /// <summary>
        /// Canvas-relative point of a background mouse down; null means no rubber-band drag is
        /// pending.
        /// </summary>
        private Point? _dragStartPoint;

        /// <summary>
        /// Walks the current selection and clears each item's flag through SetIsSelected.
        /// </summary>
        public void DeselectAll() {
            foreach (IDesignerItem di in SelectedItems.Where(di => di.IsSelected)) {
                di.SetIsSelected(false, false);
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e) {
            base.OnMouseDown(e);

            if (IsReadOnly)
                return;

            // Source is the canvas only when the press lands on the empty background rather than
            // on a child, so clicks on items leave selection to the items.
            if (e.Source == this) {
                DeselectAll();

                Focus();

                if (GetIsRubberbandEnabled(this)) {
                    _dragStartPoint = e.GetPosition(this);

                    // Marked handled only when a rubber-band start point is recorded.
                    e.Handled = true;
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);

            if (IsReadOnly)
                return;

            // Releasing the left button cancels the pending drag, so a later move with no button
            // pressed never opens a rubber band.
            if (e.LeftButton != MouseButtonState.Pressed)
                _dragStartPoint = null;

            if (_dragStartPoint is not null && GetIsRubberbandEnabled(this)) {
                // The adorner gets the start point and RubberbandRectangleStyle; without an
                // adorner layer above the canvas nothing is drawn, but the move is still marked
                // handled.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this);
                if (layer is not null) {
                    RubberbandAdorner adorner = new RubberbandAdorner(this, _dragStartPoint, RubberbandRectangleStyle);
                    if (adorner is not null)
                        layer.Add(adorner);
                }

                e.Handled = true;
            }
        }

        /// <summary>
        /// Records the item Tab navigation starts from, the fallback for single-item moves, and the
        /// item brought to front after a selection change.
        /// </summary>
        internal void SetLastSelectedItem(IDesignerItem designerItem) {
            _lastSelectedItem = designerItem;
        }

        protected override void OnKeyDown(KeyEventArgs e) {
            base.OnKeyDown(e);

            // At least one pixel, so a grid step of zero or less still lets arrow keys move; with
            // the default step of 10, Right shifts the selection 10 pixels before snapping.
            double nudge = Math.Max(SnapToNearestPixel, 1);

            switch (e.Key) {
                // Tab is handled before the IsSelectionOnlyMode check, so navigation still works
                // when moves are disabled; Shift+Tab walks backwards.
                case Key.Tab: {
                    if (e.IsShiftKeyDown()) {
                        SelectNextItem(FocusNavigationDirection.Previous);
                    }
                    else {
                        SelectNextItem(FocusNavigationDirection.Next);
                    }

                    e.Handled = true;
                    return;
                }
            }

            if (IsSelectionOnlyMode || IsReadOnly)
                return;

            double left = 0;
            double top = 0;
            // Assumed true and cleared by the default case, so only the four arrow keys reach
            // MoveSelectedItems.
            bool moved = true;

            switch (e.Key) {
                case Key.Up: {
                    top = -nudge;
                    break;
                }
                case Key.Down: {
                    top = nudge;
                    break;
                }
                case Key.Left: {
                    left = -nudge;
                    break;
                }
                case Key.Right: {
                    left = nudge;
                    break;
                }
                default: {
                    moved = false;
                    break;
                }
            }

            if (moved) {
                // Null item: with multi-move on the whole selection moves, otherwise the last
                // selected item is used.
                MoveSelectedItems(null, left, top);
                e.Handled = true;
            }
        }

        #region Events

        internal virtual void OnSelectionChanged() {
            // The event args are built inside the delayed action, so they list the selection as it
            // stands when the action runs, not when OnSelectionChanged was called.
            _selectionChangedEventDelayer.Execute(() => {
                RaiseEvent(new ItemsListRoutedEventArgs(SelectionChangedEvent, this, SelectedItems.Select(di => di.DataContext).ToList()));

                // The last selected item is raised above its siblings only if it is still selected
                // at that moment.
                if (_lastSelectedItem?.IsSelected ?? false) {
                    BringToFront(_lastSelectedItem);
                }
            });
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Selects the item after or before _lastSelectedItem in reading order, wrapping at either
        /// end; passing clearSelection as false adds it to the selection instead of replacing it.
        /// </summary>
        private void SelectNextItem(FocusNavigationDirection direction, bool clearSelection = true) {
            IDesignerItem selectedDesignerItem = _lastSelectedItem;

            // With children present but no loaded last-selected item there is nothing to start
            // from; with no children the method continues, but IndexOf returns -1 and nothing is
            // selected.
            if (Children.Count > 0 && (selectedDesignerItem is null || !selectedDesignerItem.IsLoaded))
                return;

            int inc;
            switch (direction) {
                case FocusNavigationDirection.Next: {
                    inc = 1;
                    break;
                }
                case FocusNavigationDirection.Previous: {
                    inc = -1;
                    break;
                }
                default: {
                    return;
                }
            }

            List<IDesignerItem> orderedDesignerItems = Children.OfType<IDesignerItem>().ToList();
            // Sorted by DesignerItemPlacementDelegate, so Tab order follows position on the canvas
            // rather than child order.
            orderedDesignerItems.Sort(DesignerItemPlacementDelegate);

            int currentSelectedIndex = orderedDesignerItems.IndexOf(selectedDesignerItem);
            if (currentSelectedIndex >= 0) {
                int newSelectedIndex = currentSelectedIndex + inc;
                // Wrap-around: with 4 items, Next from index 3 gives 4, which becomes 0; Previous
                // from 0 gives -1, which becomes 3.
                if (newSelectedIndex > orderedDesignerItems.Count - 1) {
                    newSelectedIndex = 0;
                }
                else if (newSelectedIndex < 0) {
                    newSelectedIndex = orderedDesignerItems.Count - 1;
                }

                // With a single item the index wraps back onto itself and the selection is left
                // alone.
                if (newSelectedIndex != currentSelectedIndex) {
                    IDesignerItem newSelectedItem = orderedDesignerItems[newSelectedIndex];
                    if (newSelectedItem is not null) {
                        if (clearSelection)
                            DeselectAll();

                        newSelectedItem.SetIsSelected(true, true);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Orders items by Top, then by Left, like lines of text; items whose Left and Top are both
        /// AlmostEqual compare equal. Example: (Left 50, Top 0) sorts before (Left 0, Top 10)
        /// because its Top is smaller, and (Left 0, Top 10) before (Left 20, Top 10) because the
        /// Tops match and its Left is smaller.
        /// </summary>
        private int DesignerItemPlacementDelegate(IDesignerItem x, IDesignerItem y) {
            //Two value types are equal if they contain the same value.
            if (x.Left.AlmostEqual(y.Left) && x.Top.AlmostEqual(y.Top)) {
                return 0;
            }

            //1 – X belongs after Y in the result of a sort
            //0 – the order of X and Y should not be changed as the result of a sort.
            //-1 – X belongs before Y in the result of a sort

            //Top left
            if (x.Left < y.Left && x.Top < y.Top) return -1;
            // Any x with a strictly smaller Top goes first here, whatever its Left.
            if (x.Left <= y.Left && x.Top < y.Top) return -1;
            if (x.Top < y.Top && x.Left > y.Left) return -1;

            //Bottom left
            if (x.Top <= y.Top && x.Left < y.Left) return -1;
            // From here x's Top is not smaller than y's; when the Tops are equal, the greater Left
            // goes after.
            if (x.Top <= y.Top && x.Left > y.Left) return 1;

            //Bottom right
            if (x.Top > y.Top && x.Left < y.Left) return 1;
            // Any x with a strictly greater Top goes after y, whatever its Left.
            if (x.Left <= y.Left && x.Top > y.Top) return 1;
            if (x.Left > y.Left && x.Top > y.Top) return 1;

            return 0;
        }

        /// <summary>
        /// Move the selected designeritems.
        /// </summary>
        /// <param name="horizontalChange">Number of pixels items should move horizontally (left).</param>
        /// <param name="verticalChange">Number of pixels items should move vertically (top).</param>
        /// <param name="scrollItemIntoView">If value is set to true the DesignerCanvas will scroll first designeritem in collection into view.</param>
        public IList MoveSelectedItems(IDesignerItem designerItem, double horizontalChange, double verticalChange, bool scrollItemIntoView = false) {
            // Returns the list from MoveSelectedItemsInternal, or an empty list when nothing
            // qualifies to move.
            List<IDesignerItem> itemsToMove = new List<IDesignerItem>();

            if (IsSelectionOnlyMode)
                return itemsToMove;

            // With multi-move on, designerItem is ignored and the whole selection moves; with
            // nothing selected the method returns an empty list.
            if (GetIsMultiMoveAllowed(this)) {
                if (SelectedItems.Any()) {
                    itemsToMove.AddRange(SelectedItems);
                }
            }
            else if (designerItem is not null) {
                itemsToMove.Add(designerItem);
            }
            else if (_lastSelectedItem is not null && _lastSelectedItem.IsSelected) {
                itemsToMove.Add(_lastSelectedItem);
            }

            if (!itemsToMove.Any())
                return itemsToMove;

            // Only items whose snapped position differs afterwards count as moved; if none did, no
            // layout pass or event follows.
            IList movedItems = MoveSelectedItemsInternal(itemsToMove, horizontalChange, verticalChange);
            if (movedItems.Count > 0) {
                if (scrollItemIntoView)
                    itemsToMove.FirstOrDefault()?.BringIntoView();

                // Child positions changed, so the canvas is asked to measure again.
                InvalidateMeasure();

                // Handed to the fixed 200 ms delayer together with the list of items that moved.
                _itemsMovedEventDelayer.Execute(() => RaiseEvent(new ItemsListRoutedEventArgs(ItemsMovedEvent, this, movedItems)));
            }

            return movedItems;
        }

        /// <summary>
        /// Computes one shared delta for the whole group so relative spacing is kept, clamped so
        /// the group's extreme items stop at the canvas edges.
        /// </summary>
        protected virtual IList MoveSelectedItemsInternal(IEnumerable<IDesignerItem> itemsToMove, double horizontalChange, double verticalChange) {
            List<IDesignerItem> movedItems = new List<IDesignerItem>();

            if (IsSelectionOnlyMode)
                return movedItems;

            // Start at MaxValue so the first item sets each minimum.
            double minLeft = double.MaxValue;
            double minTop = double.MaxValue;
            double minDeltaHorizontal = double.MaxValue;
            double minDeltaVertical = double.MaxValue;

            double actualWidth = ActualWidth;
            double actualHeight = ActualHeight;

            //Calculate delta horizontal;
            foreach (IDesignerItem di in itemsToMove.OfType<IDesignerItem>()) {
                minLeft = Math.Min(di.Left, minLeft);
                minTop = Math.Min(di.Top, minTop);
                // Room between this item's right side and the canvas edge; the smallest room in
                // the group limits a rightward move.
                minDeltaHorizontal = Math.Min(actualWidth - di.Left - GetWidth(di), minDeltaHorizontal);
                minDeltaVertical = Math.Min(actualHeight - di.Top - GetHeight(di), minDeltaVertical);
            }

            // Example: canvas 500 wide, items at Left 30 width 100 and Left 200 width 150: minLeft
            // is 30 and the room to the right is min(370, 150) = 150, so a change of -50 becomes
            // -30 and a change of 200 becomes 150, leaving the group flush against an edge.
            double deltaHorizontal = Math.Max(-minLeft, horizontalChange);
            double deltaVertical = Math.Max(-minTop, verticalChange);

            deltaHorizontal = Math.Min(deltaHorizontal, minDeltaHorizontal);
            deltaVertical = Math.Min(deltaVertical, minDeltaVertical);

            foreach (IDesignerItem item in itemsToMove.OfType<IDesignerItem>()) {
                if (MoveItem(item, deltaHorizontal, deltaVertical))
                    movedItems.Add(item);
            }

            return movedItems;
        }

        protected virtual bool MoveItem(IDesignerItem item, double deltaHorizontal, double deltaVertical) {
            if (IsSelectionOnlyMode)
                return false;

            // Captured before PositionItem rewrites Canvas.Left and Canvas.Top.
            Point originalPosition = new Point(item.Left, item.Top);

            // Set the Canvas.Left and Canvas.Top attributes.
            Point position = PositionItem(item, originalPosition.X + deltaHorizontal, originalPosition.Y + deltaVertical);

            // Both coordinates pass through rounding, so a delta smaller than the grid step can
            // round back to the start and report no move.
            return !originalPosition.Equals(position);
        }

        /// <summary>
        /// Width and height are optional; each supplied value is snapped before it is written
        /// through SetWidth or SetHeight.
        /// </summary>
        public virtual void ResizeItem(IDesignerItem item, double? width, double? height) {
            if (IsReadOnly || IsSelectionOnlyMode)
                return;

            if (width.HasValue) {
                double newWidth = RoundToNearestPixel(width.Value);
                SetWidth(item, newWidth);
            }
            if (height.HasValue) {
                double newHeight = RoundToNearestPixel(height.Value);
                SetHeight(item, newHeight);
            }
        }

        /// <summary>
        /// Keeps the right edge in place by moving Left by the width change. Example: Left 50,
        /// width 100, new width 80 gives a delta of 20, so Left becomes 70 and the right edge stays
        /// at 150.
        /// </summary>
        public virtual void ResizeItemFromLeft(IDesignerItem item, double width) {
            double newWidth = RoundToNearestPixel(width);

            double widthDelta = GetWidth(item);
            double currentWidth = widthDelta;

            widthDelta -= newWidth;

            if (widthDelta.AlmostEqual(0))
                return;

            // SetWidth returns the width the item kept, and the shift is recomputed from it so
            // Left matches what was applied.
            newWidth = SetWidth(item, newWidth);
            widthDelta = currentWidth - newWidth;
            if (widthDelta.AlmostEqual(0))
                return;

            Canvas.SetLeft(item.Element, item.Left + widthDelta);
        }

        /// <summary>
        /// Same as ResizeItemFromLeft for the vertical axis: the height change moves Top so the
        /// bottom edge stays put.
        /// </summary>
        public virtual void ResizeItemFromTop(IDesignerItem item, double height) {
            double newHeight = RoundToNearestPixel(height);

            double heightDelta = GetHeight(item);
            double currentHeight = heightDelta;

            heightDelta -= newHeight;

            if (heightDelta.AlmostEqual(0))
                return;

            newHeight = SetHeight(item, newHeight);
            heightDelta = currentHeight - newHeight;
            if (heightDelta.AlmostEqual(0))
                return;

            Canvas.SetTop(item.Element, item.Top + heightDelta);
        }

        /// <summary>
        /// Reads ItemHeight back after writing, so callers get the stored value even if the item's
        /// setter keeps something else.
        /// </summary>
        protected virtual double SetHeight(IDesignerItem item, double height) {
            item.ItemHeight = height;
            return item.ItemHeight;
        }

        protected virtual double SetWidth(IDesignerItem item, double width) {
            item.ItemWidth = width;
            return item.ItemWidth;
        }

        /// <summary>
        /// The only item currently at ZIndex 1, or null when there is none.
        /// </summary>
        private IDesignerItem _lastBringToFrontItem;

        /// <summary>
        /// Lifts one item at a time to ZIndex 1 and drops the previous one to 0; a repeat call for
        /// the same item returns early.
        /// </summary>
        internal void BringToFront(IDesignerItem item) {
            if (ReferenceEquals(_lastBringToFrontItem, item)) {
                return;
            }

            if (_lastBringToFrontItem is not null) {
                SetZIndex(_lastBringToFrontItem.Element, 0);
            }

            if (item is not null) {
                SetZIndex(item.Element, 1);
            }

            _lastBringToFrontItem = item;
        }

        /// <summary>
        /// Set through SetLastSelectedItem and read by Tab navigation, single-item moves and the
        /// delayed selection handler.
        /// </summary>
        private IDesignerItem _lastSelectedItem;

        /// <summary>
        /// Snaps a freshly loaded item's position and size to the grid; with a step of zero or less
        /// the item keeps what it has.
        /// </summary>
        public virtual void OnItemLoaded(IDesignerItem item) {
            if (SnapToNearestPixel <= 0)
                return;

            double itemLeft = Canvas.GetLeft(item.Element);
            double itemTop = Canvas.GetTop(item.Element);
            double itemWidth = GetWidth(item);
            double itemHeight = GetHeight(item);

            // Snap designeritem x/y position to nearest value defined by SnapToNearestPixel
            double newLeft = RoundToNearestPixel(itemLeft);
            double newTop = RoundToNearestPixel(itemTop);
            double newWidth = RoundToNearestPixel(itemWidth);
            double newHeight = RoundToNearestPixel(itemHeight);

            // Each value is written only when rounding changed it beyond AlmostEqual, which avoids
            // needless property sets and layout passes.
            if (!itemLeft.AlmostEqual(newLeft)) {
                Canvas.SetLeft(item.Element, newLeft);
            }

            if (!itemTop.AlmostEqual(newTop)) {
                Canvas.SetTop(item.Element, newTop);
            }

            if (!itemWidth.AlmostEqual(newWidth)) {
                SetWidth(item, newWidth);
            }

            if (!itemHeight.AlmostEqual(newHeight)) {
                SetHeight(item, newHeight);
            }
        }

        protected virtual double GetHeight(IDesignerItem item) {
            return item.ItemHeight;
        }

        protected virtual double GetWidth(IDesignerItem item) {
            return item.ItemWidth;
        }

        /// <summary>
        /// Either coordinate may be null to leave it untouched; the returned Point then holds 0 for
        /// that coordinate, not the item's current value.
        /// </summary>
        public Point PositionItem(IDesignerItem item, double? left, double? top) {
            Point position = new Point();

            if (left.HasValue) {
                position.X = RoundToNearestPixel(left.Value);
                Canvas.SetLeft(item.Element, position.X);
            }

            if (top.HasValue) {
                position.Y = RoundToNearestPixel(top.Value);
                Canvas.SetTop(item.Element, position.Y);
            }

            return position;
        }

        /// <summary>
        /// Delegates to MonitorWallExtensions.RoundToNearestPixel with the current
        /// SnapToNearestPixel as the step.
        /// </summary>
        public double RoundToNearestPixel(double value) {
            return MonitorWallExtensions.RoundToNearestPixel(value, SnapToNearestPixel);
        }

        /// <summary>
        /// Next ZIndex for SendToBack; it starts at -1 and only decreases, so each item sent back
        /// goes behind those sent before it.
        /// </summary>
        private int _sendToBackZIndex = -1;

        public void SendToBack(IDesignerItem item) {
            // Forgetting this item stops a later BringToFront of another item from resetting it to
            // 0 and undoing the send-to-back.
            if (ReferenceEquals(_lastBringToFrontItem, item)) {
                _lastBringToFrontItem = null;
            }

            SetZIndex(item.Element, _sendToBackZIndex);
            // Example: three calls give ZIndex -1, -2 and -3.
            _sendToBackZIndex--;
        }
    }
}
