/*
 * Direction modes for a counter: one direction, two directions or any direction.
 */
namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
  public enum CounterAnalyticType
  {
    UniDirectional,
    BiDirectional,
    OmniDirectional
  }
}
