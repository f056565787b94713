using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces
{
    /// <summary>
    /// Interface for controlling spot temperature measurement overlay item.
    /// </summary>
    internal interface ISpotOverlay
    {
        /// <summary>
        /// Overlay capabilities.
        /// </summary>
        SpotOverlayCaps Capabilities { get; }

        /// <summary>
        /// The spot coordinate.
        /// </summary>
        Point Spot { get; }
    }
}
