/*
 * Hosts the detection shapes as an items control whose item containers are always
 * ObjectDetectionItem. It records where the cursor was each time a context menu opens, so bindings
 * can read that point. The static constructor gives it its own default style key instead of the
 * base control's.
 */
using System.Windows;
using System.Windows.Controls;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl
{
    public class ObjectDetectionDesigner : DesignerControl.DesignerItemsControl
    {
        #region Public Properties

        /// <summary>
        /// Holds (0,0) until a context menu first opens on the designer; it keeps the last opening
        /// point after that.
        /// </summary>
        public static readonly DependencyProperty ContextMenuOpenPointProperty = DependencyProperty.Register("ContextMenuOpenPoint", typeof(Point), typeof(ObjectDetectionDesigner), new FrameworkPropertyMetadata(new Point()));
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

        #endregion

        #region Private Constructor
        /// <summary>
        /// Initializes static members of the <see cref="ObjectDetectionDesigner"/> class.
        /// </summary>
        static ObjectDetectionDesigner()
        {
            //This OverrideMetadata call tells the system that this element wants to provide a style that is different than its base class. 
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectDetectionDesigner), new FrameworkPropertyMetadata(typeof(ObjectDetectionDesigner)));
        }
        #endregion

        protected override DependencyObject GetContainerForItemOverride()
        {
            // Any data item that is not already an ObjectDetectionItem gets a new
            // ObjectDetectionItem as its container.
            return new ObjectDetectionItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is ObjectDetectionItem;
        }

        protected override void OnContextMenuOpening(ContextMenuEventArgs e)
        {
            // Set before the base call, so the point is already current when the menu opens and
            // its bindings read it.
            ContextMenuOpenPoint = new Point(e.CursorLeft, e.CursorTop);

            base.OnContextMenuOpening(e);
        }
    }
}
