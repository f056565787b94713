/*
 * Lists detection shapes and wraps each one in an ObjectDetectionItem container. It also records
 * where the cursor was each time a context menu opens, so menu commands can act at that spot.
 */
using System.Windows;
using System.Windows.Controls;
using Dranetia.Phoenix.Common.Components.DesignerControl;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
	/// <summary>
	/// A similar control to the <see cref="DesignerControl.DesignerItemsControl"/> except where it creates containers as
	/// <see cref="ObjectDetectionItem"/>s.
	/// </summary>
	public class ObjectDetectionDesigner : DesignerItemsControl
	{
		#region Members
		public static readonly DependencyProperty ContextMenuOpenPointProperty =
		DependencyProperty.Register("ContextMenuOpenPoint", typeof(Point), typeof(ObjectDetectionDesigner),
			new FrameworkPropertyMetadata(new Point()));
		#endregion
		#region Properties
		public Point ContextMenuOpenPoint
		{
			get { return (Point)GetValue(ContextMenuOpenPointProperty); }
			set { SetValue(ContextMenuOpenPointProperty, value); }
		}
		#endregion
		#region Construction
		static ObjectDetectionDesigner()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ObjectDetectionDesigner), new FrameworkPropertyMetadata(typeof(ObjectDetectionDesigner)));
		}
		#endregion
		#region Overrides
		protected override DependencyObject GetContainerForItemOverride()
		{
			return new ObjectDetectionItem();
		}
		/// <summary>
		/// An item that is already an ObjectDetectionItem is used as it is; anything else gets a
		/// new container from GetContainerForItemOverride.
		/// </summary>
		protected override bool IsItemItsOwnContainerOverride(object item)
		{
			// We must always use an ObjectDetectionItem as the item container.  If we don't, the binding between the canvas
			// and the designer will break.
			return item is ObjectDetectionItem;
		}
		protected override void OnContextMenuOpening(ContextMenuEventArgs e)
		{
			// Stored before the base call, so anything bound to ContextMenuOpenPoint sees this
			// opening's cursor position rather than the previous one.
			ContextMenuOpenPoint = new Point(e.CursorLeft, e.CursorTop);
			base.OnContextMenuOpening(e);
		}
		#endregion
    }
}
