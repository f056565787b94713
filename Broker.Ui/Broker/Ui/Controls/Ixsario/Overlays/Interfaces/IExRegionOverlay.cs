/*
 * Read-only view of an exclusion-region overlay: its polygon points and the capabilities it
 * permits.
 */
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using System.Collections.Generic;
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
  internal interface IExRegionOverlay
  {
    ExRegionOverlayCaps Capabilities { get; }

    IReadOnlyList<Point> ExRegion { get; }
  }
}
