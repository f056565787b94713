/*
 * Read-only view of a region overlay: a polygon of points, the capabilities it permits and a class
 * type.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;

namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
  internal interface IRegionOverlay
  {
    RegionOverlayCaps Capabilities { get; }

    /// <summary>
    /// The points come as an IReadOnlyList, so callers cannot add or replace points through this
    /// interface.
    /// </summary>
    IReadOnlyList<Point> Region { get; }

    /// <summary>
    /// Used by Unity, not Welneria.
    /// </summary>
    ClassTypes ClassType { get; }
  }
}
