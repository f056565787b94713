/*
 * Kinds of shape in the object detection designer: zone, counter, wrong-way and spot.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
  public enum ObjectShapeType
  {
    Zone,
    Counter,
    WrongWay,
    Spot
  }
}
