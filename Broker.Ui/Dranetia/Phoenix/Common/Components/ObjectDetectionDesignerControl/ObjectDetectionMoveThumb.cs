/*
 * Extends the base MoveThumb with only two values, a point list and a stroke thickness, for its
 * template to bind to. ObjectDetectionItem builds its right-click menu when a press comes from
 * this thumb.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Dranetia.Phoenix.Common.Components.DesignerControl;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
	/// <summary>
	/// The special move thumb which uses its DrawPoints members as the control's shape.
	/// </summary>
	public class ObjectDetectionMoveThumb : MoveThumb
	{
		#region Members
		/// <summary>
		/// The metadata has no change callback, so this class itself does nothing when the list
		/// changes.
		/// </summary>
		public static readonly DependencyProperty DrawPointsProperty = DependencyProperty.Register("DrawPoints", typeof(IList<ObjectDetectionRelativePoint>), typeof(ObjectDetectionMoveThumb),
			new FrameworkPropertyMetadata((PropertyChangedCallback)null));
		public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(ObjectDetectionMoveThumb),
			new FrameworkPropertyMetadata(0.0));
		#endregion
		#region Properties
		public IList<ObjectDetectionRelativePoint> DrawPoints
		{
			get { return (IList<ObjectDetectionRelativePoint>)GetValue(DrawPointsProperty); }
			set { SetValue(DrawPointsProperty, value); }
		}
		public double StrokeThickness
		{
			get { return (double)GetValue(StrokeThicknessProperty); }
			set { SetValue(StrokeThicknessProperty, value); }
		}
		#endregion
	}
}
