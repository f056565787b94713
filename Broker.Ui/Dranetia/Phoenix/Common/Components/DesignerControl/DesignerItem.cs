/*
 * Base control for an item on the designer canvas; the canvas must be its direct visual parent for
 * selection and snapping to work. A preview mouse press decides the selection, IsSelected changes
 * are reported to the canvas, and the Loaded event asks the canvas to snap the item to its grid.
 * Position comes from the Canvas attached properties and size from Width/Height. Both are exposed
 * through IDesignerItem, so the canvas can move and resize items without knowing their concrete
 * type.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Dranetia.Phoenix.Common.Components.DesignerControl
{
    /// <summary>
    /// The base DesignerItem class that can move/resize
    /// </summary>
    public abstract class DesignerItem : ContentControl, IDesignerItem
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register(nameof(IsSelected),
                typeof(bool),
                typeof(DesignerItem),
                new FrameworkPropertyMetadata(false, IsSelectedPropertyChanged));

        public static readonly DependencyProperty MoveThumbnailStyleProperty =
            DependencyProperty.Register(nameof(MoveThumbnailStyle),
                typeof(Style),
                typeof(DesignerItem),
                new FrameworkPropertyMetadata(null));

        static DesignerItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DesignerItem), new FrameworkPropertyMetadata(typeof(DesignerItem)));
        }

        public DesignerItem()
        {
            Loaded += DesignerItem_Loaded;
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
        /// The press is handled in the preview phase, so the selection is settled before any child
        /// of the item sees it. Handled is reset to false so the press still reaches those
        /// children. Ctrl or Shift with a left press toggles this item, while with the right button
        /// it only adds and raises the item, so a right-click never drops it from the selection.
        /// </summary>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);

            var designerCanvas = DesignerCanvas;

            if (designerCanvas != null)
            {
                var isCtrlShiftDown = Keyboard.Modifiers.HasFlag(ModifierKeys.Control) || Keyboard.Modifiers.HasFlag(ModifierKeys.Shift);
                var isRightMouse = e.RightButton == MouseButtonState.Pressed;

                if (isCtrlShiftDown)
                {
                    if (isRightMouse)
                    {
                        SetIsSelected(true, true);
                    }
                    else
                    {
                        // Toggle selection
                        SetIsSelected(!IsSelected);
                    }
                }
                else if (!IsSelected)
                {
                    // Wasn't already selected so clear other selections before selecting this item
                    designerCanvas.DeselectAll();
                    SetIsSelected(true, true);
                }
                else
                {
                    // Was already selected so simply bring it to front
                    designerCanvas.BringToFront(this);
                }
            }

            // Focusing the item lets its key presses bubble up to the parent canvas's OnKeyDown
            // for Tab and arrow handling.
            Focus();
            e.Handled = false;
        }

        private void DesignerItem_Loaded(object sender, RoutedEventArgs e)
        {
            DesignerCanvas?.OnItemLoaded(this);
        }

        /// <summary>
        /// Only a direct visual parent counts. Any element between the item and the canvas makes
        /// this null, and every canvas interaction here is then skipped.
        /// </summary>
        protected DesignerCanvas DesignerCanvas => VisualTreeHelper.GetParent(this) as DesignerCanvas;
        public virtual double Left => Canvas.GetLeft(this);
        public virtual double Top => Canvas.GetTop(this);
        public FrameworkElement Element => this;
        public bool IsReadOnly => DesignerCanvas?.IsReadOnly == true;

        public virtual double ItemWidth
        {
            get => Width;
            set => Width = value;
        }

        public virtual double ItemHeight
        {
            get => Height;
            set => Height = value;
        }

        /// <summary>
        /// Setting IsSelected runs OnIsSelectedChanged before the optional bring-to-front, so the
        /// canvas already knows the new last selected item.
        /// </summary>
        public void SetIsSelected(bool value, bool bringToFront = false)
        {
            IsSelected = value;

            if (bringToFront)
            {
                DesignerCanvas?.BringToFront(this);
            }
        }

        /// <summary>
        /// The item is recorded as last selected only when it becomes selected, but the canvas is
        /// notified on both selection and deselection.
        /// </summary>
        private void OnIsSelectedChanged()
        {
            var designerCanvas = DesignerCanvas;

            if (designerCanvas != null)
            {
                if (IsSelected)
                {
                    designerCanvas.SetLastSelectedItem(this);
                }
                designerCanvas.OnSelectionChanged();
            }
        }

        /// <summary>
        /// These explicit implementations forward to the FrameworkElement members of the same
        /// names.
        /// </summary>
        bool IDesignerItem.IsLoaded => IsLoaded;
        object IDesignerItem.DataContext => DataContext;
        void IDesignerItem.BringIntoView() => BringIntoView();
    }
}
