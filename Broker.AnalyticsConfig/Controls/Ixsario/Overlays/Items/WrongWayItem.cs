/*
 * Model for a wrong-way polygon overlay whose editing rules come from counterflow capabilities. It
 * hands the points to the base item model as a WrongWay shape and overrides the base validation
 * hooks. The shape is valid only when the points and capabilities pass their checks, form a
 * polygon within the vertex limit and, if concave shapes are not supported, are convex. Inserting
 * stops at the vertex limit, deleting points follows a capability flag, and deleting the whole
 * overlay is refused. The angle and arrow opacity are kept as properties written through
 * SetProperty.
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
    internal class WrongWayItem : ObjectDetectionItemModel
    {
        private double _wrongWayAngle, _wrongWayArrowOpacity;

        public WrongWayItem(CounterflowOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) :
            base(
                absolutePoints,
                ObjectShapeType.WrongWay, objectDetectionType, 1d) =>
            Capabilities = capabilities;

        #region Properties
        public CounterflowOverlayCaps Capabilities { get; }
        public double WrongWayAngle
        {
            get => _wrongWayAngle;
            set => SetProperty(ref _wrongWayAngle, value);
        }
        public double WrongWayArrowOpacity
        {
            get => _wrongWayArrowOpacity;
            set => SetProperty(ref _wrongWayArrowOpacity, value);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each check is ANDed onto the previous result, so the first failure decides. The
        /// convexity test runs only when every earlier check passed and concave shapes are not
        /// supported.
        /// </summary>
        protected override void ValidateIsValidShape()
        {
            var isValidShape = AbsolutePoints.IsValid() && Capabilities.IsValid();
            isValidShape = isValidShape && AbsolutePoints.IsValidPolygon();
            // A count equal to MaxVertices is still valid: with MaxVertices 8, eight points pass
            // and nine fail.
            isValidShape = isValidShape && !(AbsolutePoints.Count > Capabilities.MaxVertices);
            if(isValidShape && !Capabilities.IsConcaveSupported)
            {
                isValidShape = isValidShape && AbsolutePoints.IsPolygonConvex();
            }
            IsValidShape = isValidShape;
        }
        protected override void ValidateCanInsertPoint()
        {
            var canInsertPoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Strict less-than leaves room for the point being inserted: with MaxVertices 8, a
            // seven-point polygon may take one more and an eight-point one may not.
            canInsertPoint = canInsertPoint && AbsolutePoints.Count < Capabilities.MaxVertices;
            CanInsertPoint = canInsertPoint;

        }
        protected override void ValidateCanDeletePoint()
        {
            var canDeletePoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Deleting points depends only on the capability flag, not on how many points remain.
            canDeletePoint = canDeletePoint && Capabilities.CanDeletePoints;
            CanDeletePoint = canDeletePoint;
        }
        protected override void ValidateCanDeleteOverlay() => CanDeleteOverlay = false;

        #endregion
    }
}
