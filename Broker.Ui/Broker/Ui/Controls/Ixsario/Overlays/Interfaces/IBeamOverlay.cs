/*
 * Read-only view of a beam overlay: a line from Start to End, with its direction setting, target
 * class and allowed capabilities.
 */
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
  internal interface IBeamOverlay
  {
    BeamOverlayCaps Capabilities { get; }

    Point Start { get; }

    Point End { get; }

    BeamDirectionTypes BeamDirection { get; }

    ClassTypes ClassType { get; }
  }
}
