using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces
{
    /// <summary>
    /// Interface for controlling a counterflow overlay item.
    /// </summary>
    internal interface ICounterflowOverlay
    {
        /// <summary>
        /// Overlay capabilities.
        /// </summary>
        CounterflowOverlayCaps Capabilities { get; }

        /// <summary>
        /// The counterflow region coordinates list.
        /// </summary>
        IReadOnlyList<Point> Region { get; }

        /// <summary>
        /// The counterflow region angle.
        /// </summary>
        double Angle { get; }

        /// <summary>
        /// The aggregated class type.
        /// </summary>
        ClassTypes ClassType { get; }
    }
}
