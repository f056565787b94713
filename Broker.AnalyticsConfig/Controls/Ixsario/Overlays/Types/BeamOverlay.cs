/*
 * Holds one beam overlay: a line from Start to End, the direction it applies in and the object
 * class it targets, plus a capabilities object. Both constructors end up creating a fresh
 * BeamOverlayCaps, so Capabilities is never null right after construction.
 */
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types
{
    internal class BeamOverlay : IBeamOverlay
    {
        public BeamOverlay() => Capabilities = new BeamOverlayCaps();
        /// <summary>
        /// The call to this() runs first, so Capabilities is set before the four values are copied
        /// in.
        /// </summary>
        public BeamOverlay(
            Point start,
            Point end,
            Primitives.BeamDirectionTypes beamDirection,
            Primitives.ClassTypes classType) : this()
        {
            Start = start;
            End = end;
            BeamDirection = beamDirection;
            ClassType = classType;
        }
        public BeamOverlayCaps Capabilities { get; set; }
        public Point Start { get; set; }
        public Point End { get; set; }
        public BeamDirectionTypes BeamDirection { get; set; }
        public ClassTypes ClassType { get; set; }
    }
}
