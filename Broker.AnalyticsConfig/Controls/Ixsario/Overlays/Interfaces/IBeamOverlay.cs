using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces
{
    /// <summary>
    /// Interface for controlling a beam overlay item.
    /// </summary>
    internal interface IBeamOverlay
    {
        /// <summary>
        /// Overlay capabilities.
        /// </summary>
        BeamOverlayCaps Capabilities { get; }

        /// <summary>
        /// The beam start coordinate.
        /// </summary>
        Point Start { get; }

        /// <summary>
        /// The beam end coordinate.
        /// </summary>
        Point End { get; }

        /// <summary>
        /// The beam direction type.
        /// </summary>
        BeamDirectionTypes BeamDirection { get; }

        /// <summary>
        /// The aggregated class type.
        /// </summary>
        ClassTypes ClassType { get; }
    }
}
