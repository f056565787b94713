/*
 * Holds a spot overlay, a single point, with a capabilities object. The point constructor chains
 * to the default one, so Capabilities is set in both cases.
 */
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class SpotOverlay : ISpotOverlay
    {
        public SpotOverlay() => Capabilities = new SpotOverlayCaps();
        public SpotOverlay(Point spot) : this() => Spot = spot;

        public SpotOverlayCaps Capabilities { get; set; }
        public Point Spot { get; set; }
    }
}
