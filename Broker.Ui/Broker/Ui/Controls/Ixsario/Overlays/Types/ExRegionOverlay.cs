/*
 * Holds the point list of an ExRegion overlay plus a caps object whose only setting,
 * CanDeleteOverlay, defaults to true. The list constructor chains to the parameterless one, so
 * Capabilities is set before ExRegion is filled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Overlays.Types
{
  // -------------------------------------------------- //
  internal class ExRegionOverlay : IExRegionOverlay
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public ExRegionOverlay()
    {
      Capabilities = new ExRegionOverlayCaps();
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public ExRegionOverlay (IEnumerable<Point> exRegion) : this ()
    {
      // The points are copied into a new list, so the overlay keeps its own snapshot; a null
      // argument throws ArgumentNullException, and the parameterless constructor leaves ExRegion
      // null.
      ExRegion = exRegion.ToList ();
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Get/Set Caps
    /// </summary>
    public ExRegionOverlayCaps Capabilities
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public IReadOnlyList<Point> ExRegion
    {
      get;
      set;
    }
  }

  // -------------------------------------------------- //
  internal class ExRegionOverlayCaps
  {
    // ---------------------------------------------- //
    public ExRegionOverlayCaps ()
    {
      CanDeleteOverlay = true;
    }

    // ---------------------------------------------- //
    public bool CanDeleteOverlay
    {
      get;
      set;
    }
  }
}
