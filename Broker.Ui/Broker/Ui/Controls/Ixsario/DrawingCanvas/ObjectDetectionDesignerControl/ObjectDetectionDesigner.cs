/*
 * A designer items control whose items are wrapped in ObjectDetectionItem containers. It also
 * records where the cursor was each time a context menu opens, in ContextMenuOpenPoint. Data items
 * get a new container, while an ObjectDetectionItem placed in the items directly serves as its
 * own.
 */
using System.Windows;
using System.Windows.Controls;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.DesignerControl;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionDesigner : DesignerItemsControl
    {
        static ObjectDetectionDesigner()
        {
            // Makes the control look up a default style keyed by this type rather than the one
            // keyed by DesignerItemsControl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectDetectionDesigner), new FrameworkPropertyMetadata(typeof(ObjectDetectionDesigner)));
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ObjectDetectionItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return (item is ObjectDetectionItem);
        }

        public static readonly DependencyProperty ContextMenuOpenPointProperty =
            DependencyProperty.Register("ContextMenuOpenPoint", typeof(Point), typeof(ObjectDetectionDesigner), new FrameworkPropertyMetadata(default(Point)));

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Set before calling the base so anything reading ContextMenuOpenPoint while this menu
            // opens sees the current cursor position.
            this.ContextMenuOpenPoint = new Point(e.CursorLeft, e.CursorTop);
            base.OnContextMenuOpening(e);
        }

        public Point ContextMenuOpenPoint
        {
            get
            {
                return (Point)GetValue(ContextMenuOpenPointProperty);
            }
            set
            {
                SetValue(ContextMenuOpenPointProperty, value);
            }
        }
    }
}
