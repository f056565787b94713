/*
 * Holds a region overlay, a polygon plus the object class it targets, with capabilities set by
 * every constructor. A static Empty instance gives a tiny square far from the drawing area.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class RegionOverlay : IRegionOverlay
    {
        public RegionOverlay() => Capabilities = new RegionOverlayCaps();
        public RegionOverlay(
            IEnumerable<Point> region, 
            Primitives.ClassTypes classType) : this()
        {
            Region = region.ToList();
            ClassType = classType;
        }
        /// <summary>
        /// A 1-by-1 square with corners from (1e6, 1e6) to (1e6+1, 1e6+1) for the Person class,
        /// well beyond the 10000-by-10000 IxsarioModel.MaxBounds. The same instance comes back on
        /// every access, so a change to its settable properties is seen by all callers.
        /// </summary>
        public static RegionOverlay Empty { get; } =
            new RegionOverlay(new Point[] {
                    new Point(1e6, 1e6),
                    new Point(1e6 + 1, 1e6),
                    new Point(1e6 + 1, 1e6 + 1),
                    new Point(1e6, 1e6 + 1) },
                Primitives.ClassTypes.Person);
        public RegionOverlayCaps Capabilities { get; set; }
        public IReadOnlyList<Point> Region { get; set; }
        public Primitives.ClassTypes ClassType { get; set; }
    }
}
