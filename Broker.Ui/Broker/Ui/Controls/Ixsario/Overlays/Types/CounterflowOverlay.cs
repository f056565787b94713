/*
 * Describes a counterflow overlay as a polygon region, an angle and a class type, together with a
 * caps object of editing limits. Both constructors create the caps through the parameterless one,
 * and the three-argument one then copies the region into a list. By default CounterflowOverlayCaps
 * allows up to 65535 vertices, concave shapes and point deletion.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Types;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;

namespace Broker.Ui.Controls.Ixsario.Overlays.Types
{
  // -------------------------------------------------- //
  internal class CounterflowOverlay : ICounterflowOverlay
  {
    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public CounterflowOverlay ()
    {
      Capabilities = new CounterflowOverlayCaps ();
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Constructor
    /// </summary>
    public CounterflowOverlay (IEnumerable<Point> region, double angle, Primitives.ClassTypes classType)
      : this()
    {
      // ToList takes a snapshot, so later changes to the caller's collection do not reach Region,
      // and a null region throws ArgumentNullException here; with the parameterless constructor
      // Region stays null until it is set.
      Region    = region.ToList ();
      Angle     = angle;
      ClassType = classType;
    }

    // ---------------------------------------------- //
    /// <summary>
    /// Get/Set Caps
    /// </summary>
    public CounterflowOverlayCaps Capabilities
    {
      get;
      set;
    }

    // ---------------------------------------------- //
    public IReadOnlyList<Point> Region
    {
      get;
      set;
    }

    // ------------------------------------------------ //
    public double Angle 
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
  internal class CounterflowOverlayCaps
  {
    // ---------------------------------------------- //
    public CounterflowOverlayCaps()
    {
      // ushort.MaxValue is 65535, the largest count the type can hold, so this is the loosest
      // vertex limit the property allows.
      MaxVertices        = ushort.MaxValue;
      IsConcaveSupported = true;
      CanDeletePoints    = true;
    }

    // ------------------------------------------------ //
    public ushort MaxVertices
    {
      get; 
      set;
    }

    // ------------------------------------------------ //
    public bool IsConcaveSupported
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
  }
}
