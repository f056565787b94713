/*
 * Holds a counterflow overlay: a polygon region, an angle and the object class it targets, with a
 * capabilities object that both constructors create.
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
    internal class CounterflowOverlay : ICounterflowOverlay
    {
        public CounterflowOverlay() => Capabilities = new CounterflowOverlayCaps();
        public CounterflowOverlay(
            IEnumerable<Point> region,
            double angle,
            Primitives.ClassTypes classType) : this()
        {
            // ToList copies the sequence once, so later changes to the caller's collection don't
            // reach Region, and a null region throws here.
            Region = region.ToList();
            Angle = angle;
            ClassType = classType;
        }
        public CounterflowOverlayCaps Capabilities { get; set; }
        public IReadOnlyList<Point> Region { get; set; }
        public double Angle { get; set; }
        public ClassTypes ClassType { get; set; }
    }
}
