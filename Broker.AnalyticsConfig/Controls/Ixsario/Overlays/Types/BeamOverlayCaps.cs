/*
 * An empty capability set for beam overlays, carrying no settings.
 */
namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class BeamOverlayCaps
    {
        public BeamOverlayCaps()
        { }
    }
}
