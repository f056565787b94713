/*
 * Provides an abstract base for items placed on a DesignerCanvas, and an abstract items control
 * that exposes read-only, selection-only and selection-delay settings. An item treats only its
 * direct visual parent as its canvas, so every canvas call is skipped when the item sits anywhere
 * else. Loading reports the item to the canvas, and mouse presses decide how the selection
 * changes. Any change to IsSelected runs a property callback that records the last selected item
 * and tells the canvas the selection changed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.DesignerControl
{
    public abstract class DesignerItem : ContentControl, IDesignerItem
    {
        /// <summary>
        /// Defaults to false. Every change runs IsSelectedPropertyChanged, so setting it from code
        /// or a binding notifies the canvas just as a click does.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(DesignerItem),
            new FrameworkPropertyMetadata(false, IsSelectedPropertyChanged));

        public static readonly DependencyProperty MoveThumbnailStyleProperty =
            DependencyProperty.Register("MoveThumbnailStyle", typeof(Style), typeof(DesignerItem), new FrameworkPropertyMetadata(null));

        static DesignerItem()
        {
            // Makes the theme style keyed by DesignerItem apply instead of the inherited
            // ContentControl style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DesignerItem), new FrameworkPropertyMetadata(typeof(DesignerItem)));
        }

        public DesignerItem()
        {
            // Registration waits for Loaded because the canvas parent can only be found once the
            // item is in the visual tree.
            Loaded += DesignerItem_Loaded;
        }

        /// <summary>
        /// Only a direct visual parent counts. An item wrapped in any other element gets null here,
        /// and every canvas step below is then skipped.
        /// </summary>
        protected DesignerCanvas DesignerCanvas => VisualTreeHelper.GetParent(this) as DesignerCanvas;

        public bool IsReadOnly
        {
            get
            {
                // With no canvas the result is null, which counts as not read-only.
                bool? result = DesignerCanvas?.IsReadOnly;
                return result.HasValue && result.Value;
            }
        }

        public virtual double Left
        {
            get { return Canvas.GetLeft(this); }
        }

        public virtual double Top
        {
            get { return Canvas.GetTop(this); }
        }

        public FrameworkElement Element
        {
            get { return this; }
        }

        public virtual double ItemWidth
        {
            get { return Width; }
            set { Width = value; }
        }

        public virtual double ItemHeight
        {
            get { return Height; }
            set { Height = value; }
        }

        public void SetIsSelected(bool value, bool bringToFront = false)
        {
            // Setting IsSelected already notifies the canvas through the property callback;
            // bringing the item to the front is a separate, optional step.
            IsSelected = value;
            if (bringToFront)
            {
                DesignerCanvas?.BringToFront(this);
            }
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            if (DesignerCanvas is { } dc)
            {
                // With Ctrl or Shift held, a right-button press adds the item to the selection and
                // raises it, while any other press toggles it without raising it.
                if ((Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) != 0)
                {
                    if (e.RightButton == MouseButtonState.Pressed)
                    {
                        SetIsSelected(true, true);
                    }
                    else
                    {
                        SetIsSelected(!IsSelected);
                    }
                }
                else if (!IsSelected)
                {
                    // A plain press on an unselected item clears the rest first, so it becomes the
                    // only selected item.
                    dc.DeselectAll();
                    SetIsSelected(true, true);
                }
                else
                {
                    // A plain press on an item that is already selected keeps the whole selection,
                    // so the group can be dragged together; the item is only raised.
                    dc.BringToFront(this);
                }
            }

            // Focus is taken even when there is no canvas.
            Focus();

            // Left unhandled so the press still reaches inner elements such as the move thumb.
            e.Handled = false;
        }

        private void DesignerItem_Loaded(object sender, RoutedEventArgs e)
        {
            DesignerCanvas?.OnItemLoaded(this);
        }

        private void OnIsSelectedChanged()
        {
            if (DesignerCanvas is { } dc)
            {
                if (IsSelected)
                {
                    // Only a change to true records the last selected item, but deselection still
                    // notifies the canvas.
                    dc.SetLastSelectedItem(this);
                }
                dc.OnSelectionChanged();
            }
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        private static void IsSelectedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as DesignerItem)?.OnIsSelectedChanged();
        }

        public Style MoveThumbnailStyle
        {
            get { return (Style)GetValue(MoveThumbnailStyleProperty); }
            set { SetValue(MoveThumbnailStyleProperty, value); }
        }

        /// <summary>
        /// These explicit members map the interface onto the inherited FrameworkElement members.
        /// </summary>
        bool IDesignerItem.IsLoaded => IsLoaded;

        object IDesignerItem.DataContext => DataContext;
        void IDesignerItem.BringIntoView() => BringIntoView();
    }

    public abstract class DesignerItemsControl : ItemsControl
    {
        public static readonly DependencyProperty IsReadOnlyProperty =
            DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(DesignerItemsControl), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty SelectionChangedDelayProperty =
            DependencyProperty.Register("SelectionChangedDelay", typeof(int), typeof(DesignerItemsControl),
                new FrameworkPropertyMetadata(DesignerCanvas.SELECTION_CHANGED_DELAY_DEFAULT));

        public static readonly DependencyProperty IsSelectionOnlyModeProperty =
            DependencyProperty.Register("IsSelectionOnlyMode", typeof(bool), typeof(DesignerItemsControl),
            new FrameworkPropertyMetadata(false));

        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        public int SelectionChangedDelay
        {
            get { return (int)GetValue(SelectionChangedDelayProperty); }
            set { SetValue(SelectionChangedDelayProperty, value); }
        }

        public bool IsSelectionOnlyMode
        {
            get { return (bool)GetValue(IsSelectionOnlyModeProperty); }
            set { SetValue(IsSelectionOnlyModeProperty, value); }
        }
    }
}
