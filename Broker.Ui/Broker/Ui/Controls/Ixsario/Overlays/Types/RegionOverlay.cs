/*
 * Describes a region overlay as a polygon with a class type, plus a caps object with editing
 * limits: up to 65535 vertices and point deletion allowed, overlay deletion off, no rectangle
 * required. Both constructors chain to the parameterless one, so Capabilities is created before
 * Region is filled. Empty is one shared instance, a 1-by-1 square with corners from (1e6, 1e6) to
 * (1e6+1, 1e6+1), which lies outside IxsarioModel.MaxBounds. Its properties are settable, so
 * changing them changes it for every caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Types;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Overlays.Types
{
  // -------------------------------------------------- //
  internal class RegionOverlay : IRegionOverlay
  {
    // ---------------------------------------------  //
    public static RegionOverlay Empty { get; } = new RegionOverlay (new[]
    {
      new Point (1e6, 1e6),
      new Point (1e6 + 1, 1e6),
      new Point (1e6 + 1, 1e6 + 1),
      new Point (1e6, 1e6 + 1)
    }, Primitives.ClassTypes.Person);

    // ------------------------------------------------ //
    /// <summary>
    /// Constructor
    /// </summary>
    public RegionOverlay ()
    {
      // Capabilities is set here for both constructors, including the one used to build Empty.
      Capabilities = new RegionOverlayCaps ();
    }

    // ------------------------------------------------ //
    /// <summary>
    /// Constructor
    /// </summary>
    public RegionOverlay (IEnumerable<Point> region, Primitives.ClassTypes classType)
      : this()
    {
      // ToList copies the points, so the overlay keeps its own snapshot of the caller's sequence;
      // a null region throws ArgumentNullException.
      Region    = region.ToList ();
      ClassType = classType;
    }

    // ---------------------------------------------- //
    public RegionOverlayCaps Capabilities
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public IReadOnlyList<Point> Region
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public Primitives.ClassTypes ClassType
    {
      get;
      set;
    }
  }

  // -------------------------------------------------- //
  internal class RegionOverlayCaps
  {
    // ---------------------------------------------- //
    public RegionOverlayCaps()
    {
      MaxVertices     = ushort.MaxValue;
      CanDeletePoints = true;

      //
      // Don't allow this right now.
      //
      CanDeleteOverlay   = false;
      // RectangleRequired starts false; since the caps properties are settable, a caller can
      // change this or any other limit after construction.
      RectangleRequired  = false;
    }

    // ------------------------------------------------ //
    public ushort MaxVertices
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public bool CanDeletePoints
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public bool CanDeleteOverlay
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public bool RectangleRequired
    {
      get;
      set;
    }
  }
}
