/*
 * Exclusion region item, drawn with the Zone shape and carrying no detection class. It can be
 * deleted only when its points and capabilities pass IsValid and those capabilities allow deleting
 * the overlay.
 */
using System.Collections.Generic;
using System.Windows;

using Broker.Common.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Types;

namespace Broker.Ui.Controls.Ixsario.Overlays.Items
{
  // -------------------------------------------------- //
  internal class ExRegionItem : ObjectDetectionItemModel
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public ExRegionItem( ExRegionOverlayCaps capabilities,
                               IList<Point> absolutePoints)
      : base (absolutePoints,
              ObjectShapeType.Zone,
              ObjectDetectionType.None,
              1.0)
    {
      //
      // Update Caps
      //
      Capabilities = capabilities;
    }

    // ---------------------------------------------- //
    public ExRegionOverlayCaps Capabilities
    {
      get;
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Can Delete Overlay
    /// </summary>
    protected override void ValidateCanDeleteOverlay ()
    {
      // Both IsValid checks run before the capability flag is read, so invalid capabilities never
      // allow deletion.
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      val      = val && Capabilities.CanDeleteOverlay;

      CanDeleteOverlay = val;
    }
  }
}
