/*
 * Read-only view of a spot overlay: a single point and the capabilities it permits.
 */
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
  internal interface ISpotOverlay
  {
    SpotOverlayCaps Capabilities { get; }

    Point Spot { get; }
  }
}
