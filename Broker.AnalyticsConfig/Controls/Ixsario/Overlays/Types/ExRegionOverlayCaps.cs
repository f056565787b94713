/*
 * Capabilities for ExRegion overlays, which by default allow the overlay to be deleted.
 */
namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class ExRegionOverlayCaps
    {
        public ExRegionOverlayCaps() => CanDeleteOverlay = true;

        public bool CanDeleteOverlay { get; set; }
    }
}
