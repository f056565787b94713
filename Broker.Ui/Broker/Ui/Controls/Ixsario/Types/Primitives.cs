using System;

namespace Broker.Ui.Controls.Ixsario.Types
{
  // -------------------------------------------------- //
  internal class Primitives
  {
    // ------------------------------------------------ //
    /// <summary>
    /// Generig set of Overlay Item enums.
    /// </summary>
    [Flags]
    public enum OverlayItems
    {
      Unknown       = 0,

      Beam          = 1 << 0,
      Counterflow   = 1 << 1,
      ExRegion      = 1 << 2,
      Region        = 1 << 3,
      Spot          = 1 << 4,

      All           = Beam | Counterflow | ExRegion | Region | Spot,

      // What an object-area rule hides in each measurement mode: the spot beside a box, the box beside a spot.
      ObjectAreaBoxesRules = Spot,
      ObjectAreaSpotsRules = Region
    }

    // ------------------------------------------------ //
    /// <summary>
    /// Generic set of class types detection.
    /// </summary>
    [Flags]
    public enum ClassTypes
    {
      Unknown       = 0,

      Person        = 1 << 0,
      Vehicle       = 1 << 1,
      Temperature   = 1 << 2,
      Package       = 1 << 3,
    }

    // ------------------------------------------------ //
    public enum BeamDirectionTypes
    {
      UniDirectional,
      BiDirectional,
      OmniDirectional
    }
  }

}
