/*
 * Single-point spot item, drawn with the Spot shape and always tagged as a Temperature detection.
 * It carries spot capabilities and can never be deleted as an overlay.
 */
using System.Collections.Generic;
using System.Windows;

using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Types;

namespace Broker.Ui.Controls.Ixsario.Overlays.Items
{
  // -------------------------------------------------- //
  internal class SpotItem : ObjectDetectionItemModel
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public SpotItem( SpotOverlayCaps capabilities,
                         IList<Point> absolutePoints)
      : base (absolutePoints,
              ObjectShapeType.Spot,
              ObjectDetectionType.Temperature,
              1.0)
    {
      //
      // Update Caps
      //
      Capabilities = capabilities;
    }

    // ---------------------------------------------- //
    public SpotOverlayCaps Capabilities
    {
      get;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeleteOverlay ()
    {
      // Fixed false regardless of points or capabilities.
      CanDeleteOverlay = false;
    }
  }
}
