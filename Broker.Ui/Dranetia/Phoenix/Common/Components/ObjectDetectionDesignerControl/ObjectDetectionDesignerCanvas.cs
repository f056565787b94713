/*
 * Turns off the base canvas's sizing for detection shapes, whose size comes only from their
 * points.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Dranetia.Phoenix.Common.Components.DesignerControl;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
	/// <summary>
	/// A <see cref="DesignerCanvas"/> for <see cref="ObjectDetectionItem"/>s.  The size of its items follows their
	/// points, so setting a width or height and resizing are not supported.
	/// </summary>
	public class ObjectDetectionDesignerCanvas : DesignerCanvas
	{
		#region Construction
		#endregion
		#region Overrides
		public override void OnItemLoaded(IDesignerItem item)
		{
		}
		/// <summary>
		/// Returns NaN, WPF's automatic size, for any requested width; SetHeight does the same for
		/// height.
		/// </summary>
		protected override double SetWidth(IDesignerItem item, double width)
		{
			return Double.NaN;
		}
		protected override double SetHeight(IDesignerItem item, double height)
		{
			return Double.NaN;
		}
		/// <summary>
		/// Resize requests of every kind are ignored, because the three resize overrides are empty;
		/// an item changes size only when its points change.
		/// </summary>
		public override void ResizeItem(IDesignerItem item, double? width, double? height)
		{
		}
		public override void ResizeItemFromLeft(IDesignerItem item, double width)
		{
		}
		public override void ResizeItemFromTop(IDesignerItem item, double height)
		{
		}
		#endregion
		#region Items Manipulation
		#endregion
	}
}
