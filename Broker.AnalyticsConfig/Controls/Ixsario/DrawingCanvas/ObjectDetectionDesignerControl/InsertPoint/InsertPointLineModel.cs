/*
 * Holds one edge of a shape: its two end points and the shape model they belong to.
 * InsertPointLineConverter builds it and InsertPointLine reads it as its DataContext. All three
 * values are set once in the constructor and never change.
 */
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint
{
	public class InsertPointLineModel : BindableBase
	{
		#region Construction
		public InsertPointLineModel(ShapesModels.ObjectDetectionItemModel owner, ObjectDetectionRelativePoint relativePoint1, ObjectDetectionRelativePoint relativePoint2)
		{
			this.Owner = owner;
			this.RelativePoint1 = relativePoint1;
			this.RelativePoint2 = relativePoint2;
		}
		#endregion
		#region Properties
		public ObjectDetectionRelativePoint RelativePoint1 { get; }
		public ObjectDetectionRelativePoint RelativePoint2 { get; }
		public ShapesModels.ObjectDetectionItemModel Owner { get; }
		#endregion
	}
}
