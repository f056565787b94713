/*
 * Holds one beam overlay as plain data: a start point, an end point, a direction and a class type,
 * plus a caps object. The four-argument constructor chains to the parameterless one, so
 * Capabilities exists before the other values are set. BeamOverlayCaps has no members, so it
 * carries no settings.
 */
using System.Windows;

using Broker.Ui.Controls.Ixsario.Types;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Overlays.Types
{
  // -------------------------------------------------- //
  internal class BeamOverlay : IBeamOverlay
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public BeamOverlay ()
    {
      // Each instance gets its own caps object, so Capabilities is not null unless a caller later
      // assigns null.
      Capabilities = new BeamOverlayCaps ();
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public BeamOverlay (Point start,
                        Point end,
                        Primitives.BeamDirectionTypes beamDirection,
                        Primitives.ClassTypes classType)
      : this()
    {
      // Point is a value type, so Start and End hold copies, and later changes to the caller's
      // variables do not move the beam.
      Start         = start;
      End           = end;
      BeamDirection = beamDirection;
      ClassType     = classType;
    }

    // ---------------------------------------------- //
    public BeamOverlayCaps Capabilities
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public Point Start
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public Point End
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public Primitives.BeamDirectionTypes BeamDirection
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public Primitives.ClassTypes ClassType
    {
      get;
      set;
    }
  }

  // -------------------------------------------------- //
  internal class BeamOverlayCaps
  {
    // ---------------------------------------------- //
    public BeamOverlayCaps()
    {

    }
  }
}
