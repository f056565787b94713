/*
 * Model for a spot overlay item. It passes the given absolute points to the base item model as a
 * Spot shape with Temperature detection and 1 as the last argument, and keeps the spot
 * capabilities for later lookup.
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
    internal class SpotItem : ObjectDetectionItemModel
    {
        public SpotItem(SpotOverlayCaps capabilities, IList<Point> absolutePoints) : 
            base(
                absolutePoints,
                ObjectShapeType.Spot,
                ObjectDetectionType.Temperature, 1) =>
            Capabilities = capabilities;

        #region Properties

        public SpotOverlayCaps Capabilities { get; }

        #endregion

        #region Methods

        /// <summary>
        /// The flag is set to false unconditionally, so nothing in the capabilities can make a spot
        /// overlay deletable.
        /// </summary>
        protected override void ValidateCanDeleteOverlay() => CanDeleteOverlay = false;

        #endregion
    }
}
