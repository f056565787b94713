/*
 * Counterflow polygon item with an angle. Its capabilities limit the vertex count, whether concave
 * shapes are allowed and whether points may be deleted. The base class calls the overridden
 * Validate methods to set IsValidShape, CanInsertPoint and CanDeletePoint, and the overlay itself
 * is never deletable.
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
  internal class WrongWayItem : ObjectDetectionItemModel
  {
    /// <summary>
    /// Exported as the counterflow overlay's Angle by IxsarioControlModel.
    /// </summary>
    private double _wrongWayAngle;
    /// <summary>
    /// A bindable value that nothing in this class sets.
    /// </summary>
    private double _wrongWayArrowOpacity;

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public WrongWayItem ( CounterflowOverlayCaps capabilities,
                    IList<Point>             absolutePoints,
                    ObjectDetectionType       objectDetectionType)
      : base (absolutePoints, 
              ObjectShapeType.WrongWay, 
              objectDetectionType, 
              1.0)
    {
      //
      // Update Caps
      //
      Capabilities = capabilities;
    }

    // ---------------------------------------------- //
    public CounterflowOverlayCaps Capabilities
    {
      get;
    }

    // ---------------------------------------------- //
    public double WrongWayAngle
    {
      get => _wrongWayAngle;
      set => SetProperty (ref _wrongWayAngle, value);
    }

    // ---------------------------------------------- //
    public double WrongWayArrowOpacity
    {
      get => _wrongWayArrowOpacity;
      set => SetProperty (ref _wrongWayArrowOpacity, value);
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Is Valid Shape
    /// </summary>
    protected override void ValidateIsValidShape()
    {
      // Each check below runs only if the earlier ones passed, so the validity test comes before
      // any polygon geometry is examined.
      bool val = AbsolutePoints.IsValid() && Capabilities.IsValid ();
      val      = val && AbsolutePoints.IsValidPolygon();
      // Reaching MaxVertices is still valid, while insertion below stops one short. With
      // MaxVertices 6, a hexagon is valid but no seventh point can be added.
      val      = val && AbsolutePoints.Count <= Capabilities.MaxVertices;

      //
      // Is Polygon Convex
      //
      if (val && Capabilities.IsConcaveSupported == false)
      {
        val = val && AbsolutePoints.IsPolygonConvex();
      }

      IsValidShape = val;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanInsertPoint ()
    {
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      // Strictly less than, so inserting stops once the count reaches MaxVertices.
      val      = val && AbsolutePoints.Count < Capabilities.MaxVertices;

      CanInsertPoint = val;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeletePoint ()
    {
      bool val = AbsolutePoints.IsValid () && Capabilities.IsValid ();
      // Depends only on validity and the capability flag.
      val      = val && Capabilities.CanDeletePoints;

      CanDeletePoint = val;
    }

    // ---------------------------------------------- //
    protected override void ValidateCanDeleteOverlay ()
    {
      // Fixed false regardless of points or capabilities.
      CanDeleteOverlay = false;
    }
  }
}
