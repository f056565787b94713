/*
 * Holds an ExRegion overlay, a polygon given as a list of points, along with capabilities that
 * both constructors create.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class ExRegionOverlay : IExRegionOverlay
    {
        public ExRegionOverlay() => Capabilities = new ExRegionOverlayCaps();
        /// <summary>
        /// Chains to the default constructor for Capabilities, then copies the points into a new
        /// list, and passing null throws.
        /// </summary>
        public ExRegionOverlay(
            IEnumerable<Point> exRegion) : this() => 
                ExRegion = exRegion.ToList();
        public ExRegionOverlayCaps Capabilities { get; set; }
        public IReadOnlyList<Point> ExRegion { get; set; }
    }
}
