/*
 * Beam item on the canvas: a counter shape built from absolute points that carries beam
 * capabilities and a direction type. It reports that it can never be deleted as an overlay.
 */
using System.Collections.Generic;
using System.Windows;

using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Types;

namespace Broker.Ui.Controls.Ixsario.Overlays.Items
{
  // -------------------------------------------------- //
  internal class CounterItem : ObjectDetectionItemModel
  {
    /// <summary>
    /// IxsarioControlModel maps this to and from BeamDirectionTypes when building and exporting
    /// beams.
    /// </summary>
    private CounterAnalyticType _counterType;

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public CounterItem (BeamOverlayCaps capabilities,
                              IList<Point> absolutePoints,
                              ObjectDetectionType objectDetectionType)
      : base (absolutePoints,
              ObjectShapeType.Counter,
              objectDetectionType,
              1.0)
    {
      //
      // Update Caps
      //
      Capabilities = capabilities;
    }

    // ---------------------------------------------- //
    public BeamOverlayCaps Capabilities
    {
      get;
    }

    // ---------------------------------------------- //
    public CounterAnalyticType CounterType
    {
      get => _counterType;
      // SetProperty raises change notification only when the type actually differs.
      set => SetProperty (ref _counterType, value);
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeleteOverlay ()
    {
      // Fixed false regardless of points or capabilities.
      CanDeleteOverlay = false;
    }
  }
}
