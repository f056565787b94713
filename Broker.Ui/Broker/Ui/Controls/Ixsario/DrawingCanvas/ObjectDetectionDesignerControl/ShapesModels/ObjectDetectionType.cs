/*
 * Object classes a detection shape can target, with None meaning no specific class.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
  public enum ObjectDetectionType
  {
    Object,
    Person,
    Vehicle,
    Temperature,
    Package,
    None
  }
}
