/*
 * Model for a zone polygon overlay whose editing rules come from region capabilities. It hands the
 * points to the base item model as a Zone shape and overrides the base hooks for inserting points,
 * deleting points and deleting the overlay. Each hook requires valid points and capabilities plus
 * the matching limit or flag. When the capabilities require a rectangle, each point update is
 * reshaped through ScaleToRectangle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.Common.Extensions;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;

using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Items
{
    internal class ZoneItem : ObjectDetectionItemModel
    {
        public ZoneItem(RegionOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) : 
            base(
                absolutePoints, 
                ObjectShapeType.Zone, objectDetectionType, 1d) => 
            Capabilities = capabilities;

        #region Properties

        public RegionOverlayCaps Capabilities { get; }

        #endregion

        #region Methods

        protected override void ValidateCanInsertPoint()
        {
            var canInsertPoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Inserting is allowed only while the count is below MaxVertices: with MaxVertices 4,
            // three points allow an insert and four do not.
            canInsertPoint = canInsertPoint && AbsolutePoints.Count < Capabilities.MaxVertices;
            CanInsertPoint = canInsertPoint;
        }

        protected override void ValidateCanDeletePoint()
        {
            var canDeletePoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            canDeletePoint = canDeletePoint && Capabilities.CanDeletePoints;
            CanDeletePoint = canDeletePoint;
        }

        protected override void ValidateCanDeleteOverlay()
        {
            var canDeletePoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Unlike the wrong-way and spot items, whether the overlay can be deleted comes from
            // the CanDeleteOverlay capability.
            canDeletePoint = canDeletePoint && Capabilities.CanDeleteOverlay;
            CanDeleteOverlay = canDeletePoint;
        }

        /// <summary>
        /// Receives the edited points and the index of the changed point. Without RectangleRequired
        /// the list comes back as it was passed in.
        /// </summary>
        protected override IList<Point> UpdatePointTransform(
            IList<Point> points, 
            int updateIdx) => 
            Capabilities.RectangleRequired ?
                points.ScaleToRectangle(updateIdx) :
                points;
        #endregion
    }
}
