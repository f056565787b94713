/*
 * An empty capability set for spot overlays, carrying no settings.
 */
namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class SpotOverlayCaps
    {
        public SpotOverlayCaps()
        { }
    }
}
