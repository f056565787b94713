/*
 * Holds a single point for a spot overlay together with a caps object; SpotOverlayCaps has no
 * members, so it carries no settings. The one-point constructor chains to the parameterless one,
 * so Capabilities is set before Spot.
 */
using System.Windows;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Overlays.Types
{
  // -------------------------------------------------- //
  internal class SpotOverlay : ISpotOverlay
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public SpotOverlay()
    {
      Capabilities = new SpotOverlayCaps();
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public SpotOverlay (Point spot) : this()
    {
      // Point is a value type, so Spot stores a copy of the caller's point; with the parameterless
      // constructor it stays at (0, 0).
      Spot = spot;
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Get/Set Caps
    /// </summary>
    public SpotOverlayCaps Capabilities
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public Point Spot
    {
      get;
      set;
    }
  }

  // -------------------------------------------------- //
  internal class SpotOverlayCaps
  {
    // ---------------------------------------------- //
    public SpotOverlayCaps()
    {

    }
  }
}
