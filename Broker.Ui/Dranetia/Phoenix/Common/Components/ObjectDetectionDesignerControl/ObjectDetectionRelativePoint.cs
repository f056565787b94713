/*
 * Stores one corner of a shape as an offset from its owner's left and top, together with a scale
 * factor. Points are immutable, so moving a corner means creating a new point. ToAbsolutePoint
 * adds the owner's position back and divides by a scale factor.
 */
using System.Windows;
using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;
using Prism.Mvvm;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
	public class ObjectDetectionRelativePoint : BindableBase
	{
		public double ScaleFactor { get; } = 1; // We need the default scale to be 1 for the calculations in the controls to be correct.
		#region Construction
		public ObjectDetectionRelativePoint(ObjectDetectionItemModel owner, double x, double y, double scaleFactor)
		{
			Owner = owner;
			X = x;
			Y = y;
			ScaleFactor = scaleFactor;
		}
		#endregion
		#region Properties
		/// <summary>
		/// Gets the owner of this point.
		/// </summary>
		public ObjectDetectionItemModel Owner { get; }
		/// <summary>
		/// Gets the X position relative to the owner's left position. The difference between this position
		/// in the absolute position on the canvas.
		/// </summary>
		public double X { get; }
		/// <summary>
		/// Gets the Y position relative to the owner's top position. The difference between this position
		/// in the absolute position on the canvas.
		/// </summary>
		public double Y { get; }
		#endregion
		#region Public Helpers
		public Point ToPoint()
		{
			return new Point(X, Y);
		}
		/// <summary>
		/// Returns a <see cref="Point"/> where the X and Y values are the absolute values of the canvas, divided by the scale factor.
		/// If no scale factor is specified, a scale factor of 1 is used.
		/// </summary>
		public Point ToAbsolutePoint(double scaleFactor = 1)
		{
			// Example: an owner at Left 100, Top 50 and a point at (20, 10) give (120, 60) with
			// the default factor and (60, 30) with factor 2; a factor of 0 gives non-finite
			// values.
			return new Point(Owner.Left/scaleFactor + (X / scaleFactor), Owner.Top/scaleFactor + (Y / scaleFactor));
		}
		internal Point ToUnscaledAbsolutePoint()
		{
			return ToAbsolutePoint(ScaleFactor);
		}
		public override string ToString()
		{
			// Prints the scale factor with a % sign, e.g. (20, 10, 2%) for a factor of 2.
			return $"({X}, {Y}, {ScaleFactor}%)";
		}
		#endregion
	}
}
