/*
 * Models a wrong-way detection shape whose points are judged against a CounterflowOverlayCaps. Its
 * three Validate overrides set IsValidShape, CanInsertPoint and CanDeletePoint from the point list
 * together with the capability limits. Each override starts from the same IsValid checks on both
 * the points and the capabilities. WrongWayAngle and WrongWayArrowOpacity are notifying properties
 * set through SetProperty.
 */
namespace Broker.Ui.Controls.Ixsario
{
    using System.Collections.Generic;
    using System.Windows;
    using Overlays.Interfaces;
    using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels;
    using Dranetia.Phoenix.Common.Extensions;
    using Extensions;

    internal class WrongWayItem : ObjectDetectionItemModel
    {
        #region Member Variables

        private double _wrongWayAngle;
        private double _wrongWayArrowOpacity;

        #endregion

        #region Constructors

        public WrongWayItem(CounterflowOverlayCaps capabilities, IList<Point> absolutePoints, ObjectDetectionType objectDetectionType) : base(absolutePoints, ObjectShapeType.WrongWay, objectDetectionType)
        {
            this.Capabilities = capabilities;
        }

        #endregion

        #region Property

        public CounterflowOverlayCaps Capabilities { get; }

        public double WrongWayAngle
        {
            get => _wrongWayAngle;
            set => this.SetProperty(ref _wrongWayAngle, value);
        }

        public double WrongWayArrowOpacity
        {
            get => _wrongWayArrowOpacity;
            set => this.SetProperty(ref _wrongWayArrowOpacity, value);
        }

        #endregion

        #region Methods

        protected override void ValidateIsValidShape()
        {
            // Every later check is chained with &&, so once the points or the capabilities fail
            // IsValid, the polygon, vertex-count and convexity tests are not evaluated.
            bool isValidShape = AbsolutePoints.IsValid() && Capabilities.IsValid();

            // Additional shape validation specific to this type!  Shape must be a polygon.
            isValidShape = isValidShape && AbsolutePoints.IsValidPolygon();

            // Additional shape validation specific to this type!  Check the number of vertices.
            isValidShape = isValidShape && AbsolutePoints.Count <= Capabilities.MaxVertices;

            // Additional shape validation specific to this type!  Make sure it's not concave if we don't support it.
            if (isValidShape && !Capabilities.IsConcaveSupported)
            {
                // The convexity test runs only when the capabilities forbid concave shapes; with
                // the default caps IsConcaveSupported is true, so a concave polygon still passes.
                isValidShape = isValidShape && AbsolutePoints.IsPolygonConvex();
            }

            this.IsValidShape = isValidShape;
        }

        protected override void ValidateCanInsertPoint()
        {
            bool canInsertPoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Strict less-than leaves room for exactly one more vertex: with MaxVertices 4, a
            // 3-point shape may take an insert but a 4-point shape may not, which keeps inserts
            // within the <= limit used by the shape check.
            canInsertPoint = canInsertPoint && AbsolutePoints.Count < Capabilities.MaxVertices;

            this.CanInsertPoint = canInsertPoint;
        }

        protected override void ValidateCanDeletePoint()
        {
            bool canDeletePoint = AbsolutePoints.IsValid() && Capabilities.IsValid();
            // Deletion is decided by the capability flag alone; the current point count is not
            // considered here.
            canDeletePoint = canDeletePoint && Capabilities.CanDeletePoints;

            this.CanDeletePoint = canDeletePoint;
        }

        #endregion
    }
}
