/*
 * Zone shape on the object-detection canvas whose editing permissions come from a
 * RegionOverlayCaps given at construction. The overridden checks turn those caps into the
 * CanInsertPoint, CanDeletePoint and CanDeleteOverlay flags, and each flag is false whenever the
 * points or the caps fail IsValid. The point transform forces a rectangle when the caps require
 * one.
 */
using System.Collections.Generic;
using System.Windows;

using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.Ui.Controls.Ixsario.Overlays.Items
{
  // -------------------------------------------------- //
  internal class ZoneItem : ObjectDetectionItemModel
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public ZoneItem (RegionOverlayCaps         capabilities,
                     IList<Point>                   absolutePoints,
                     ObjectDetectionType objectDetectionType)
      : base (absolutePoints,
              ObjectShapeType.Zone,
              objectDetectionType,
              1.0)
    {
      //
      // Update Caps
      //
      Capabilities = capabilities;
    }

    // ---------------------------------------------- //
    public RegionOverlayCaps Capabilities
    {
      // Set only in the constructor, so every permission check reads the caps the zone was created
      // with.
      get;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanInsertPoint ()
    {
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      // Insertion stops once the vertex count reaches the cap: with MaxVertices 6, five points
      // allow an insert and six do not.
      val      = val && AbsolutePoints.Count < Capabilities.MaxVertices;

      CanInsertPoint = val;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeletePoint ()
    {
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      // Deleting a point depends only on the caps flag and the validity checks; the current vertex
      // count plays no part here.
      val      = val && Capabilities.CanDeletePoints;

      CanDeletePoint = val;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeleteOverlay ()
    {
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      val      = val && Capabilities.CanDeleteOverlay;

      CanDeleteOverlay = val;
    }

    // ---------------------------------------------- //
    protected override IList<Point> UpdatePointTransform (IList<Point> points, int updateIdx)
    {
      if (Capabilities.RectangleRequired)
      {
        // When a rectangle is required, the edited list and the index of the moved point go to
        // ScaleToRectangle, and its result replaces the edit; otherwise the points pass through
        // unchanged.
        return points.ScaleToRectangle (updateIdx);
      }

      return points;
    }
  }
}
