/*
 * Lists a zone's drag points, wrapping each item in a DragPointThumb, and serves a context menu
 * for deleting one. When the menu opens, the data context of the element that was right-clicked is
 * stored. A click on the menu item named PART_DeletePointMenuItem then runs the inherited
 * DeletePointCommand with that data, and closing the menu clears it. The click handler is attached
 * to the ContextMenu on Loaded and detached on Unloaded.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Broker.Common.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint
{
    public class DragPointsChrome : ItemsControl
    {
        /*====================================================================*/

        #region Dependency Properties
        /*--------------------------------------------------------------------*/

        public static readonly DependencyProperty DeletePointCommandProperty;

        /*--------------------------------------------------------------------*/

        static DragPointsChrome()
        {
            // Registered as attached and inherited, so a command set on an ancestor reaches this
            // control and its thumbs without a binding on each.
            DeletePointCommandProperty =
                DependencyProperty.RegisterAttached("DeletePointCommand", typeof(ICommand), typeof(DragPointsChrome),
                    new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

            // Points the default style lookup at this type so its theme style applies.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragPointsChrome), new FrameworkPropertyMetadata(typeof(DragPointsChrome)));
        }

        #endregion
        /*====================================================================*/

        #region Private Member Variables

        private RoutedEventHandler _menuItemClickedHandler;
        /// <summary>
        /// Non-null only from the menu opening until just after it closes; the click handler does nothing while
        /// it is null.
        /// </summary>
        private object _contextMenuData;

        #endregion
        /*====================================================================*/

        #region Constructor

        public DragPointsChrome()
        {
            this.Loaded += DragPointsChrome_Loaded;
            this.Unloaded += DragPointsChrome_Unloaded;
        }

        #endregion
        /*====================================================================*/

        #region Overrides

        protected override DependencyObject GetContainerForItemOverride()
        {
            // A generated thumb gets the item as its data context, which DragPointThumb later
            // reads as a point model or an insert line model.
            return new DragPointThumb();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DragPointThumb;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // The original source is the element under the mouse, so for a thumb this is the point
            // model behind it.
            _contextMenuData = (e.OriginalSource as FrameworkElement)?.DataContext;
            ObjectDetectionItemModel owner = (_contextMenuData as ObjectDetectionRelativePoint)?.Owner;
            // Setting Handled keeps the menu from showing. This happens when the data does not
            // pass IsValid, or when it is a point whose owner passes IsValid but reports
            // CanDeletePoint as false.
            if (!_contextMenuData.IsValid() ||
                (owner.IsValid() && !owner.CanDeletePoint))
            {
                e.Handled = true;
            }
            base.OnContextMenuOpening(e);
        }

        protected override void OnContextMenuClosing(ContextMenuEventArgs e)
        {
            base.OnContextMenuClosing(e);
            // Clearing the data keeps a later click from acting on the point of an earlier menu.
            // It is deferred so that a menu item click dispatched after closing still sees the data.
            Dispatcher.BeginInvoke(new Action(() => _contextMenuData = null), DispatcherPriority.Background);
        }
        #endregion
        /*====================================================================*/

        #region Private Member Functions

        private void DragPointsChrome_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing first keeps a repeated Loaded from attaching the handler twice.
            ClearMenuItemClickedEventHandler();
            _menuItemClickedHandler = OnMenuItemClicked;
            // The handler sits on the ContextMenu, where Click from its menu items bubbles.
            this.ContextMenu?.AddHandler(MenuItem.ClickEvent, _menuItemClickedHandler);
        }

        /*--------------------------------------------------------------------*/

        private void DragPointsChrome_Unloaded(object sender, RoutedEventArgs e)
        {
            ClearMenuItemClickedEventHandler();
        }

        /*--------------------------------------------------------------------*/

        private void ClearMenuItemClickedEventHandler()
        {
            if (_menuItemClickedHandler != null)
            {
                this.ContextMenu?.RemoveHandler(MenuItem.ClickEvent, _menuItemClickedHandler);
                _menuItemClickedHandler = null;
            }
        }

        /*--------------------------------------------------------------------*/

        private void OnMenuItemClicked(object sender, RoutedEventArgs e)
        {
            if (_contextMenuData != null)
            {
                // Only the named delete item acts; other menu items pass through unhandled.
                if (string.Equals((e.OriginalSource as MenuItem)?.Name, "PART_DeletePointMenuItem"))
                {
                    ICommand command = GetDeletePointCommand(this);
                    // The captured data is passed as the command parameter, and the click is
                    // marked handled even when no command is set.
                    if (command.IsValid())
                    {
                        command.ExecuteIfCan(_contextMenuData);
                    }
                    e.Handled = true;
                }
            }
        }

        #endregion
        /*====================================================================*/

        #region Public Member Functions
        /*--------------------------------------------------------------------*/

        public static ICommand GetDeletePointCommand(DependencyObject obj)
        {
            // Reads the inherited value, so calling it on this control finds a command set on an
            // ancestor.
            return (ICommand)obj.GetValue(DeletePointCommandProperty);
        }

        /*--------------------------------------------------------------------*/

        public static void SetDeletePointCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(DeletePointCommandProperty, value);
        }

        #endregion
        /*====================================================================*/
    }
}
