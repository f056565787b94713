using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces
{
    /// <summary>
    /// Interface for controlling a region overlay item.
    /// </summary>
    internal interface IRegionOverlay
    {
        /// <summary>
        /// Overlay capabilities.
        /// </summary>
        RegionOverlayCaps Capabilities { get; }

        /// <summary>
        /// The region coordinates list.
        /// </summary>
        IReadOnlyList<Point> Region { get; }

        /// <summary>
        /// The aggregated class type.
        /// </summary>
        ClassTypes ClassType { get; }
    }
}
