using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces
{
    /// <summary>
    /// Interface for controlling an exclusion region overlay item.
    /// </summary>
    internal interface IExRegionOverlay
    {
        /// <summary>
        /// Overlay capabilities.
        /// </summary>
        ExRegionOverlayCaps Capabilities { get; }

        /// <summary>
        /// The exclusion region coordinates list.
        /// </summary>
        IReadOnlyList<Point> ExRegion { get; }
    }
}
