/*
 * Gathers overlays into five lists, one per overlay kind, each typed by its interface so any
 * implementation can be stored. The constructor creates all five lists, and they are exposed
 * get-only, so callers can add and remove items but cannot replace a list or set it to null.
 * MaxBounds is a single static rectangle shared by all models.
 */
using System.Collections.Generic;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Types
{
  // -------------------------------------------------- //
  internal class IxsarioModel
  {
    // ---------------------------------------------- //
    static IxsarioModel ()
    {
      // The Rect starts at (0, 0) and is 10000 wide and 10000 high, so it covers x and y from 0 to
      // 10000.
      MaxBounds = new Rect (new Size (10000, 10000));
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public IxsarioModel ()
    {
      Beams        = new List<IBeamOverlay> ();
      Counterflows = new List<ICounterflowOverlay> ();
      ExRegions    = new List<IExRegionOverlay> ();
      Regions      = new List<IRegionOverlay> ();
      Spots        = new List<ISpotOverlay> ();
    }

    // ---------------------------------------------- //
    public static Rect MaxBounds
    {
      get;
    }

    // ---------------------------------------------- //
    public List<IBeamOverlay> Beams
    {
      get;
    }

    // ---------------------------------------------- //
    public List<ICounterflowOverlay> Counterflows
    {
      get;
    }

    // ---------------------------------------------- //
    public List<IExRegionOverlay> ExRegions
    {
      get;
    }

    // ---------------------------------------------- //
    public List<IRegionOverlay> Regions
    {
      get;
    }

    // ---------------------------------------------- //
    public List<ISpotOverlay> Spots
    {
      get;
    }
  }
}
