/*
 * A shape item for an exclusion region: built as a Zone shape with no detection type, it keeps its
 * capabilities and allows overlay deletion only when the points and the capabilities both pass
 * IsValid and the capabilities permit deletion.
 */
using System.Collections.Generic;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.Common.Extensions;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Items
{
    internal class ExRegionItem : ObjectDetectionItemModel
    {
        public ExRegionItem(ExRegionOverlayCaps capabilities, IList<Point> absolutePoints) : 
            base(
                absolutePoints, 
                ObjectShapeType.Zone, 
                ObjectDetectionType.None, 1) =>
            Capabilities = capabilities;
        #region Properties

        public ExRegionOverlayCaps Capabilities { get; }
        #endregion

        #region Methods

        protected override void ValidateCanDeleteOverlay()
        {
            // All three conditions must hold together; if the points are invalid, the capability
            // flag is not consulted and the overlay stays undeletable.
            var canDeleteOverlay = AbsolutePoints.IsValid() && Capabilities.IsValid();
            canDeleteOverlay = canDeleteOverlay && Capabilities.CanDeleteOverlay;
            CanDeleteOverlay = canDeleteOverlay;
        }
        #endregion
    }
}
