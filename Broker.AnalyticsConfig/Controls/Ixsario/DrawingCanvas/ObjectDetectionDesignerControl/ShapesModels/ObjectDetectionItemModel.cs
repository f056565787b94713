/*
 * Holds one drawn detection shape as a list of unscaled absolute points, and keeps a derived view
 * in step with it: relative points offset from the shape's top-left corner, plus Left and Top, all
 * in scaled canvas units. Setting absolute points runs UpdateRelativePoints, which scales them,
 * finds the bounding-box corner and rebuilds RelativePoints; this happens from the constructor,
 * CopyTo and the point edit methods. Setting Left or Top runs the reverse and rebuilds
 * AbsolutePoints from the relative points. The _updateRelativePointsInProgress flag stops these
 * two directions from triggering each other. Each rebuild reruns the virtual validation hooks that
 * set IsValidShape and the CanInsert/CanDelete flags.
 */
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Util;
using Prism.Mvvm;
using Broker.Common.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
    public class ObjectDetectionItemModel : BindableBase
    {
        private bool _canDeleteOverlay = true;
        private bool _canDeletePoint = true;
        private bool _canInsertPoint = true;
        private bool _hide;
        private bool _isEnabled = true;
        private bool _isSelected;
        private bool _isValidShape = true;
        private double _left;
        private ObjectDetectionType _objectDetectionType;
        private ObjectShapeType _objectShapeType;
        private IList<ObjectDetectionRelativePoint> _relativePoints;
        private double _scaleFactor = 1.0;
        private double _top;
        /// <summary>
        /// Set only while UpdateRelativePoints runs. Its own writes to Left and Top then do not
        /// turn around and rebuild AbsolutePoints from relative points that are still being
        /// replaced.
        /// </summary>
        private bool _updateRelativePointsInProgress;

        /// <summary>
        /// The scale goes straight into the field, not through ScaleFactor, so no relative-point
        /// update runs before any points exist. SetAbsolutePoints then derives RelativePoints, Left
        /// and Top once, at that scale.
        /// </summary>
        public ObjectDetectionItemModel(IList<Point> absolutePoints, ObjectShapeType objectShapeType, ObjectDetectionType objectDetectionType, double scaleFactor)
        {
            _scaleFactor = scaleFactor;
            ObjectShapeType = objectShapeType;
            ObjectDetectionType = objectDetectionType;
            SetAbsolutePoints(absolutePoints);
        }

        /// <summary>
        /// Unscaled points in the order they form the shape. The list is replaced as a whole, never
        /// edited in place, and it is frozen when it is a Freezable.
        /// </summary>
        public IList<Point> AbsolutePoints { get; private set; }

        public bool Hide
        {
            get { return _hide; }
            set { SetProperty(ref _hide, value); }
        }

        public IList<ObjectDetectionRelativePoint> RelativePoints
        {
            get { return _relativePoints; }
            private set { SetProperty(ref _relativePoints, value); }
        }

        public double Left
        {
            get { return _left; }
            set
            {
                // A changed Left outside a relative-point update means the shape was moved.
                // AbsolutePoints are rebuilt from the relative points, and false is passed so the
                // relative points are not derived again from that result.
                if (SetProperty(ref _left, value) && !_updateRelativePointsInProgress)
                {
                    UpdateAbsolutePoints(false);
                }
            }
        }

        public double Top
        {
            get { return _top; }
            set
            {
                if (SetProperty(ref _top, value) && !_updateRelativePointsInProgress)
                {
                    UpdateAbsolutePoints(false);
                }
            }
        }

        public ObjectShapeType ObjectShapeType
        {
            get { return _objectShapeType; }
            set
            {
                // Validation runs before the hook, so derived types see updated IsValidShape and
                // Can flags. A shape type that ValidateIsValidShape does not list throws here.
                if (SetProperty(ref _objectShapeType, value))
                {
                    ValidateObject();
                    OnObjectShapeTypeChanged();
                }
            }
        }

        public ObjectDetectionType ObjectDetectionType
        {
            get { return _objectDetectionType; }
            set
            {
                if (SetProperty(ref _objectDetectionType, value))
                {
                    OnObjectDetectionTypeChanged();
                }
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public bool IsValidShape
        {
            get { return _isValidShape; }
            set { SetProperty(ref _isValidShape, value); }
        }

        public bool CanInsertPoint
        {
            get { return _canInsertPoint; }
            set { SetProperty(ref _canInsertPoint, value); }
        }

        public bool CanDeletePoint
        {
            get { return _canDeletePoint; }
            set { SetProperty(ref _canDeletePoint, value); }
        }

        public bool CanDeleteOverlay
        {
            get { return _canDeleteOverlay; }
            set { SetProperty(ref _canDeleteOverlay, value); }
        }

        public double ScaleFactor
        {
            get { return _scaleFactor; }
            set
            {
                // Absolute points stay unscaled; only the scaled relative points, Left and Top are
                // derived again. For example, a one-point shape at (10,20) with scale 2 gets Left
                // 20 and Top 40.
                if (SetProperty(ref _scaleFactor, value))
                {
                    UpdateRelativePoints();
                }
            }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { SetProperty(ref _isEnabled, value); }
        }

        private void ValidateObject()
        {
            ValidateIsValidShape();
            ValidateCanInsertPoint();
            ValidateCanDeletePoint();
            ValidateCanDeleteOverlay();
        }

        private void SetAbsolutePoints(IList<Point> absolutePoints, bool updateRelativePoints = true)
        {
            // Compared by reference, so passing the same list instance again does nothing; callers
            // build a new list to force a recompute.
            if (AbsolutePoints != absolutePoints)
            {
                AbsolutePoints = absolutePoints;
                // List<Point> is not a Freezable, so only collection types such as PointCollection
                // are frozen here.
                if (AbsolutePoints is Freezable freezable && freezable.CanFreeze)
                {
                    freezable.Freeze();
                }
                // False only from UpdateAbsolutePoints, whose input was itself derived from the
                // current relative points.
                if (updateRelativePoints)
                {
                    UpdateRelativePoints();
                }

                // Raised after the relative points are rebuilt, so handlers that read
                // RelativePoints, Left or Top see values that match the new absolute points.
                RaisePropertyChanged(nameof(AbsolutePoints));
            }
        }

        /// <summary>
        /// Returns the neighbours of a point around the closed ring. With three or more points it
        /// returns the previous point and then the next, wrapping at both ends, so index 0 of 4
        /// gives points 3 and 1. With exactly two points only the other point is returned, and an
        /// unknown point or fewer than two points gives an empty list.
        /// </summary>
        internal IList<ObjectDetectionRelativePoint> GetSiblings(ObjectDetectionRelativePoint point)
        {
            var result = new List<ObjectDetectionRelativePoint>();
            var idx = RelativePoints.IndexOf(point);
            if (idx >= 0 && RelativePoints.Count >= 2)
            {
                // Add first sibling if the shape has atleast 3 points
                if (RelativePoints.Count >= 3)
                {
                    var prevIdx = idx - 1;
                    if (prevIdx < 0)
                    {
                        prevIdx = RelativePoints.Count - 1;
                    }

                    result.Add(RelativePoints[prevIdx]);
                }

                // Add the following sibling.
                var nextIdx = idx + 1;
                if (nextIdx > RelativePoints.Count - 1)
                {
                    nextIdx = 0;
                }

                result.Add(RelativePoints[nextIdx]);
            }

            return result;
        }

        private void UpdateAbsolutePoints(bool updateRelativePoints)
        {
            // Passes null when RelativePoints is null, and SetAbsolutePoints stores that as it is.
            SetAbsolutePoints(RelativeToUnscaledAbsolutePoints(), updateRelativePoints);
        }

        public virtual void CopyTo(ObjectDetectionItemModel copyTo)
        {
            // NOTE! When adding new properties to this class also add it in the copy code
            copyTo.IsSelected = IsSelected;
            // Written to the field to skip the ScaleFactor setter. The copy's relative points are
            // then derived once, by SetAbsolutePoints below, at this scale.
            copyTo._scaleFactor = ScaleFactor;
            copyTo.ObjectShapeType = ObjectShapeType;
            copyTo.ObjectDetectionType = ObjectDetectionType;

            // A new list, so the two models never share one and the reference check in
            // SetAbsolutePoints always sees a change.
            var copyPoints = new List<Point>(AbsolutePoints.Count);
            copyPoints.AddRange(AbsolutePoints);
            copyTo.SetAbsolutePoints(copyPoints);
        }

        private void UpdateRelativePoints()
        {
            _updateRelativePointsInProgress = true;
            try
            {
                var absolutePoints = AbsolutePoints;
                if (absolutePoints != null)
                {
                    IList<Point> points;
                    // Points are scaled before the bounding-box search, e.g. (10,20) and (30,5) at
                    // scale 2 become (20,40) and (60,10).
                    if (!ScaleFactor.AlmostEqual(1.0))
                    {
                        var scaledPoints = new List<Point>();
                        scaledPoints.AddRange(absolutePoints.Select(ScalePoint));
                        points = scaledPoints;
                    }
                    else
                    {
                        points = absolutePoints;
                    }

                    // Continuing the example, the minimum corner is (20,10), so the relative
                    // points become (0,30) and (40,0), Left becomes 20 and Top becomes 10. An
                    // empty list leaves both minimums at double.MaxValue, and those then become
                    // Left and Top.
                    var minX = double.MaxValue;
                    var minY = double.MaxValue;
                    foreach (var point in points)
                    {
                        if (point.X < minX)
                        {
                            minX = point.X;
                        }
                        if (point.Y < minY)
                        {
                            minY = point.Y;
                        }
                    }

                    var leftDelta = -minX;
                    var topDelta = -minY;

                    var relativePoints = new List<ObjectDetectionRelativePoint>();
                    foreach (var point in points)
                    {
                        relativePoints.Add(new ObjectDetectionRelativePoint(this, point.X + leftDelta, point.Y + topDelta, ScaleFactor));
                    }

                    // Set while the in-progress flag is up, so these writes only raise
                    // notifications and do not rebuild AbsolutePoints.
                    Left = minX;
                    Top = minY;

                    var copyRelativePoints = new List<ObjectDetectionRelativePoint>(relativePoints.Count);
                    copyRelativePoints.AddRange(relativePoints);
                    RelativePoints = copyRelativePoints;

                    ValidateObject();
                }
                else
                {
                    // With no points the shape gets position zero and no relative points, and
                    // validation is not run.
                    Left = 0;
                    Top = 0;
                    RelativePoints = null;
                }
            }
            finally
            {
                // Cleared in finally, so an exception from validation cannot leave later Left and
                // Top changes ignored.
                _updateRelativePointsInProgress = false;
            }
        }

        protected virtual void ValidateIsValidShape()
        {
            // Zone and WrongWay need a valid polygon, Counter needs exactly two points and Spot
            // exactly one; any other shape type throws. This checks AbsolutePoints, not
            // RelativePoints.
            IsValidShape = ObjectShapeType switch
            {
                ObjectShapeType.Zone => AbsolutePoints.IsValidPolygon(),
                ObjectShapeType.Counter => (AbsolutePoints?.Count ?? 0) == 2,
                ObjectShapeType.WrongWay => AbsolutePoints.IsValidPolygon(),
                ObjectShapeType.Spot => (AbsolutePoints?.Count ?? 0) == 1,
                _ => throw new NotImplementedException()
            };
        }

        /// <summary>
        /// Hooks for derived shapes. The base always allows inserting points, deleting points and
        /// deleting the overlay.
        /// </summary>
        protected virtual void ValidateCanInsertPoint()
        {
            CanInsertPoint = true;
        }

        protected virtual void ValidateCanDeletePoint()
        {
            CanDeletePoint = true;
        }

        protected virtual void ValidateCanDeleteOverlay()
        {
            CanDeleteOverlay = true;
        }

        /// <summary>
        /// Inserts after the edge's first point, wrapping to index 0 when that point is the last
        /// one. On a four-point ring the closing edge from point 3 therefore inserts at index 0,
        /// between points 3 and 0. Only the absolute position is used, and nothing happens if the
        /// edge's first point is not in this shape.
        /// </summary>
        public void InsertPoint(InsertPointLineModel insertPointLine, Point newAbsolutePosition, Point newRelativePosition)
        {
            if (!CanInsertPoint)
            {
                return;
            }

            var relativePoints = RelativePoints;
            var relativePointBeforeIndex = relativePoints.IndexOf(insertPointLine.RelativePoint1);
            if (relativePointBeforeIndex >= 0)
            {
                var relativePointAfterIndex = relativePointBeforeIndex + 1;
                if (relativePointAfterIndex > relativePoints.Count - 1)
                {
                    relativePointAfterIndex = 0;
                }

                InsertPoint(relativePointAfterIndex, newAbsolutePosition);
            }
        }

        public void InsertPoint(int insertIndex, Point absolutePosition)
        {
            if (!CanInsertPoint)
            {
                return;
            }

            // Absolute points are rebuilt from the current relative points, and the canvas
            // position is divided by ScaleFactor so every entry stays unscaled. An index outside
            // 0..Count throws from List.Insert.
            IList<Point> newAbsolutePoints = new List<Point>();
            foreach (var relativePoint in RelativePoints)
            {
                newAbsolutePoints.Add(relativePoint.ToUnscaledAbsolutePoint());
            }
            newAbsolutePoints.Insert(insertIndex, UnscalePoint(absolutePosition));
            SetAbsolutePoints(newAbsolutePoints);
            ValidateObject();
        }

        /// <summary>
        /// Replaces the matched point with the unscaled drop position and keeps the others; unlike
        /// insert and delete, it checks no Can flag. The transform hook then gets the edited index,
        /// or -1 when the point was not found, in which case the points are rebuilt unchanged.
        /// </summary>
        public void UpdatePoint(ObjectDetectionRelativePoint relativePointToUpdate, Point newAbsolutePosition, Point newRelativePosition)
        {
            IList<Point> newAbsolutePoints = new List<Point>();
            foreach (var relativePoint in RelativePoints)
            {
                if (relativePoint == relativePointToUpdate)
                {
                    newAbsolutePoints.Add(UnscalePoint(newAbsolutePosition));
                }
                else
                {
                    newAbsolutePoints.Add(relativePoint.ToUnscaledAbsolutePoint());
                }
            }

            var updateIdx = RelativePoints.IndexOf(relativePointToUpdate);
            newAbsolutePoints = UpdatePointTransform(newAbsolutePoints, updateIdx);

            SetAbsolutePoints(newAbsolutePoints);
        }

        /// <summary>
        /// Hook for derived shapes to adjust the other points after one has moved; the base returns
        /// the list unchanged.
        /// </summary>
        protected virtual IList<Point> UpdatePointTransform(IList<Point> points, int updateIdx)
        {
            return points;
        }

        public void DeletePoint(ObjectDetectionRelativePoint relativePointToDelete)
        {
            if (!CanDeletePoint)
            {
                return;
            }

            // Keeps every point except the one to delete, and a point not in the shape still
            // causes a rebuild. No minimum count is enforced here; IsValidShape reports a shape
            // that is left too small.
            IList<Point> newAbsolutePoints = new List<Point>();
            foreach (var relativePoint in RelativePoints)
            {
                if (relativePoint != relativePointToDelete)
                {
                    newAbsolutePoints.Add(relativePoint.ToUnscaledAbsolutePoint());
                }
            }

            SetAbsolutePoints(newAbsolutePoints);
        }

        /// <summary>
        /// Returns the point unchanged when ScaleFactor is within AlmostEqual of 1.0, so unscaled
        /// points pass through without rounding. UnscalePoint below is the inverse, e.g. (20,40) at
        /// scale 2 gives (10,20).
        /// </summary>
        private Point ScalePoint(Point point)
        {
            if (!ScaleFactor.AlmostEqual(1.0))
            {
                return new Point(point.X * ScaleFactor, point.Y * ScaleFactor);
            }

            return point;
        }

        private Point UnscalePoint(Point point)
        {
            if (!ScaleFactor.AlmostEqual(1.0))
            {
                return new Point(point.X / ScaleFactor, point.Y / ScaleFactor);
            }

            return point;
        }

        /// <summary>
        /// Null when there are no relative points; otherwise a new list on each call.
        /// </summary>
        public IList<Point> RelativeToUnscaledAbsolutePoints()
        {
            var relativePoints = RelativePoints;
            return relativePoints?.Select(rp => rp.ToUnscaledAbsolutePoint()).ToList();
        }

        /// <summary>
        /// Two models are equal when shape type, detection type and point count match and the
        /// absolute points are equal in order. Selection, scale, visibility and enabled state are
        /// ignored. A null point list compares unequal unless both references are the same model.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var other = obj as ObjectDetectionItemModel;
            if (other == null)
            {
                return false;
            }

            // A quick check on the two types and the point count before walking the points.
            if (!HashHelper.IsEqualityHashEqual(GetEqualityHash(), other.GetEqualityHash()))
            {
                return false;
            }

            if (AbsolutePoints == null || other.AbsolutePoints == null)
            {
                return false;
            }

            if (ReferenceEquals(AbsolutePoints, other.AbsolutePoints))
            {
                return true;
            }

            var polygonsEqual = AbsolutePoints.SequenceEqual(other.AbsolutePoints);
            return polygonsEqual;
        }

        /// <summary>
        /// Uses the same three values as the equality hash in Equals; the points themselves are
        /// left out, only their count.
        /// </summary>
        public override int GetHashCode()
        {
            return HashHelper.GetHashCode(ObjectShapeType, ObjectDetectionType, AbsolutePoints?.Count);
        }

        private byte[] GetEqualityHash()
        {
            return HashHelper.GetEqualityHash(ObjectShapeType, ObjectDetectionType, AbsolutePoints?.Count);
        }

        /// <summary>
        /// Called only after the type has actually changed; for shape type, validation has already
        /// run by then.
        /// </summary>
        protected virtual void OnObjectShapeTypeChanged()
        {
        }

        protected virtual void OnObjectDetectionTypeChanged()
        {
        }
    }
}
