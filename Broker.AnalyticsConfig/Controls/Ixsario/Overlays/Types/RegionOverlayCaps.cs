/*
 * Default editing rules for regions: up to 0xffff vertices (the ushort maximum), points deletable,
 * the overlay itself not deletable, and no rectangular shape required.
 */
namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class RegionOverlayCaps
    {
        public RegionOverlayCaps()
        {
            MaxVertices = 0xffff;
            CanDeletePoints = true;
            CanDeleteOverlay = false;
            RectangleRequired = false;
        }

        public ushort MaxVertices { get; set; }
        public bool CanDeletePoints { get; set; }
        public bool CanDeleteOverlay { get; set; }
        public bool RectangleRequired { get; set; }
    }
}
