/*
 * Read-only view of a counterflow overlay: a polygon region and an Angle, with its target class
 * and allowed capabilities.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;

namespace Broker.Ui.Controls.Ixsario.Overlays.Interfaces
{
  internal interface ICounterflowOverlay
  {
    CounterflowOverlayCaps Capabilities { get; }

    IReadOnlyList<Point> Region { get; }

    double Angle { get; }

    ClassTypes ClassType { get; }
  }
}
