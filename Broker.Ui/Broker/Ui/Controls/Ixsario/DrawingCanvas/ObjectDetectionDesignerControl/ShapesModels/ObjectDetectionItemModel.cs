/*
 * Holds one detection overlay shape as a list of unscaled absolute points and a matching list of
 * relative points placed around a Left/Top origin, raising change notifications for the canvas to
 * bind to. Inserting, moving or deleting a point and copying the model each build a new point list
 * and pass it to SetAbsolutePoints, which freezes it when it can and rebuilds the relative points,
 * Left and Top through UpdateRelativePoints, which also revalidates the shape. Moving the whole
 * shape goes the other way: a new Left or Top rebuilds AbsolutePoints from the relative points
 * without rebuilding those. A guard flag keeps the two directions from triggering each other, and
 * derived classes plug in through the virtual validation and change hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Util;
using Prism.Mvvm;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.ShapesModels
{
    public class ObjectDetectionItemModel : BindableBase
    {
        private bool _hide;
        private bool _isSelected;
        private double _left;
        private ObjectDetectionType _objectDetectionType;
        private ObjectShapeType _objectShapeType;
        private IList<ObjectDetectionRelativePoint> _relativePoints;
        private double _top;
        /// <summary>
        /// Set while UpdateRelativePoints writes Left and Top, so those setters do not rebuild
        /// AbsolutePoints from relative points that are being replaced.
        /// </summary>
        private bool _updateRelativePointsInProgress;
        private bool _canDeleteOverlay = true;
        private bool _canDeletePoint = true;
        private bool _canInsertPoint = true;
        private bool _isEnabled = true;
        private bool _isValidShape = true;
        /// <summary>
        /// Stored points are unscaled: ScaleFactor is applied when relative points are built and
        /// divided out of positions that come from the canvas.
        /// </summary>
        private double _scaleFactor = 1;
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
                // Moving the shape keeps the relative points and recomputes AbsolutePoints from
                // them; false stops that from rebuilding the relative points, Left and Top again.
                if (SetProperty(ref _left, value) && !_updateRelativePointsInProgress)
                    UpdateAbsolutePoints(false);
            }
        }

        public double Top
        {
            get { return _top; }
            set
            {
                if (SetProperty(ref _top, value) && !_updateRelativePointsInProgress)
                    UpdateAbsolutePoints(false);
            }
        }

        public ObjectShapeType ObjectShapeType
        {
            get { return _objectShapeType; }
            set
            {
                // Validation runs before the hook, so an override of OnObjectShapeTypeChanged sees
                // IsValidShape and the CanInsertPoint, CanDeletePoint and CanDeleteOverlay flags
                // already updated.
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
                    OnObjectDetectionTypeChanged();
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
            get
            {
                return _scaleFactor;
            }
            set
            {
                // The new factor is applied to the unchanged absolute points, so the relative
                // points, Left and Top are rebuilt at the new scale.
                if (SetProperty(ref _scaleFactor, value))
                    UpdateRelativePoints();
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                SetProperty(ref _isEnabled, value);
            }
        }

        public ObjectDetectionItemModel(IList<Point> absolutePoints, ObjectShapeType objectShapeType,
            ObjectDetectionType objectDetectionType, double scaleFactor)
        {
            // Written to the field so the ScaleFactor setter does not build relative points before
            // any points exist. The shape type setter then validates while AbsolutePoints is still
            // null, with virtual hooks running before a derived constructor body; a shape type
            // equal to the enum default triggers no validation until the points are set.
            _scaleFactor = scaleFactor;

            ObjectShapeType = objectShapeType;
            ObjectDetectionType = objectDetectionType;

            SetAbsolutePoints(absolutePoints);
        }

        private void ValidateObject()
        {
            ValidateIsValidShape();
            ValidateCanInsertPoint();
            ValidateCanDeletePoint();
            ValidateCanDeleteOverlay();
        }

        /// <summary>
        /// Compared by reference, so passing the same list instance again does nothing. A frozen
        /// PointCollection becomes read-only, so later edits must build a new list, as the edit
        /// methods here do. The notification is raised after the relative points, Left and Top are
        /// rebuilt.
        /// </summary>
        private void SetAbsolutePoints(IList<Point> absolutePoints, bool updateRelativePoints = true)
        {
            if (AbsolutePoints != absolutePoints)
            {
                AbsolutePoints = absolutePoints;

                if (AbsolutePoints is Freezable { CanFreeze: true } freezable)
                {
                    freezable.Freeze();
                }

                if (updateRelativePoints)
                    UpdateRelativePoints();

                RaisePropertyChanged(nameof(AbsolutePoints));
            }
        }

        /// <summary>
        /// Treats the points as a closed ring: with three or more points it returns the previous
        /// and the next point, wrapping at both ends, so index 0 of four gives points 3 and 1; with
        /// two points only the other one; with one point or a point not in the list, an empty list.
        /// </summary>
        internal IList<ObjectDetectionRelativePoint> GetSiblings(ObjectDetectionRelativePoint point)
        {
            var relativePoints = new List<ObjectDetectionRelativePoint>();

            var index = RelativePoints.IndexOf(point);
            if (index >= 0 && RelativePoints.Count >= 2)
            {
                if (RelativePoints.Count >= 3)
                {
                    var i = index - 1;
                    if (i < 0)
                        i = RelativePoints.Count - 1;

                    relativePoints.Add(RelativePoints[i]);
                }

                var j = index + 1;
                if (j > RelativePoints.Count - 1)
                    j = 0;

                relativePoints.Add(RelativePoints[j]);
            }

            return relativePoints;
        }

        private void UpdateAbsolutePoints(bool updateRelativePoints)
        {
            SetAbsolutePoints(RelativeToUnscaledAbsolutePoints(), updateRelativePoints);
        }

        public virtual void CopyTo(ObjectDetectionItemModel copyTo)
        {
            // The scale goes straight into the field so the copy does not rebuild its old points
            // at the new scale; the point list is copied so the two models never share it, and
            // setting it rebuilds the copy's relative points.
            copyTo.IsSelected = IsSelected;
            copyTo._scaleFactor = ScaleFactor;
            copyTo.ObjectShapeType = ObjectShapeType;
            copyTo.ObjectDetectionType = ObjectDetectionType;
            copyTo.SetAbsolutePoints(new List<Point>(AbsolutePoints));
        }

        private void UpdateRelativePoints()
        {
            _updateRelativePointsInProgress = true;
            try
            {
                var absolutePoints = AbsolutePoints;
                if (absolutePoints is not null)
                {
                    IList<Point> points;
                    // Exact comparison: any other factor builds a scaled PointCollection and
                    // leaves the stored points untouched.
                    if (ScaleFactor != 1)
                    {
                        IList<Point> scaledAbsolutePoints = new PointCollection(absolutePoints.Select(ScalePoint));
                        points = scaledAbsolutePoints;
                    }
                    else
                    {
                        points = absolutePoints;
                    }

                    // Left and Top become the smallest scaled X and Y, and each relative point is
                    // its offset from them; points (10,20) and (30,5) at scale 1 give Left 10, Top
                    // 5 and relative points (0,15) and (20,0). An empty list leaves both at
                    // double.MaxValue.
                    double left = double.MaxValue;
                    double top = double.MaxValue;

                    foreach (var point in points)
                    {
                        if (point.X < left)
                            left = point.X;
                        if (point.Y < top)
                            top = point.Y;
                    }

                    var offsetX = -left;
                    var offsetY = -top;

                    var relativePoints = new List<ObjectDetectionRelativePoint>();
                    foreach (var point in points)
                    {
                        relativePoints.Add(new ObjectDetectionRelativePoint(this, point.X + offsetX,
                            point.Y + offsetY, ScaleFactor));
                    }

                    // The guard flag is still set, so these assignments notify bindings without
                    // calling UpdateAbsolutePoints.
                    Left = left;
                    Top = top;
                    RelativePoints = new List<ObjectDetectionRelativePoint>(relativePoints);

                    ValidateObject();
                }
                else
                {
                    Left = 0;
                    Top = 0;
                    RelativePoints = null;
                }
            }
            finally
            {
                _updateRelativePointsInProgress = false;
            }
        }

        protected virtual void ValidateIsValidShape()
        {
            // A counter needs exactly two points and a spot exactly one; a shape type not listed
            // throws.
            var isValid = ObjectShapeType switch
            {
                ObjectShapeType.Zone => AbsolutePoints.IsValidPolygon(),
                ObjectShapeType.Counter => AbsolutePoints?.Count == 2,
                ObjectShapeType.WrongWay => AbsolutePoints.IsValidPolygon(),
                ObjectShapeType.Spot => AbsolutePoints?.Count == 1,
                _ => throw new NotImplementedException(),
            };

            IsValidShape = isValid;
        }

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
        /// The new point goes after RelativePoint1 in the ring; when that is the last point the
        /// index wraps to 0, the same edge of a closed ring, so with four points and RelativePoint1
        /// at index 3 it is inserted at index 0. A line whose first point is not in this shape is
        /// ignored.
        /// </summary>
        public void InsertPoint(InsertPointLineModel insertPointLine, Point newAbsolutePosition,
            Point newRelativePosition)
        {
            if (!CanInsertPoint)
                return;

            var index = RelativePoints.IndexOf(insertPointLine.RelativePoint1);
            if (index >= 0)
            {
                index++;
                if (index > RelativePoints.Count - 1)
                    index = 0;

                InsertPoint(index, newAbsolutePosition);
            }
        }

        public void InsertPoint(int insertIndex, Point absolutePosition)
        {
            if (!CanInsertPoint)
                return;

            IList<Point> absolutePoints = new PointCollection();
            foreach (var rp in RelativePoints)
            {
                absolutePoints.Add(rp.ToAbsolutePoint(ScaleFactor));
            }

            // The position comes in scaled, so it is divided by ScaleFactor before being stored;
            // at scale 2, (100,40) is stored as (50,20).
            absolutePoints.Insert(insertIndex, UnscalePoint(absolutePosition));

            SetAbsolutePoints(absolutePoints, true);
            ValidateObject();
        }

        public void UpdatePoint(ObjectDetectionRelativePoint relativePointToUpdate, Point newAbsolutePosition,
            Point newRelativePosition)
        {
            IList<Point> points = new PointCollection();
            foreach (var rp in RelativePoints)
            {
                if (rp == relativePointToUpdate)
                {
                    points.Add(UnscalePoint(newAbsolutePosition));
                }
                else
                {
                    points.Add(rp.ToUnscaledAbsolutePoint());
                }
            }

            // The hook receives the index of the moved point so a derived shape can adjust the
            // other points around it.
            var pos = RelativePoints.IndexOf(relativePointToUpdate);
            points = UpdatePointTransform(points, pos);

            SetAbsolutePoints(points, true);
        }

        /// <summary>
        /// When a point is updated based on input, a derived class can transform
        /// all the points to ensure that is stays e.g. square.
        /// </summary>
        protected virtual IList<Point> UpdatePointTransform(IList<Point> points, int updateIdx)
        {
            return points;
        }

        /// <summary>
        /// No minimum count is kept here; after deleting from a counter or a spot, the rebuild sets
        /// IsValidShape to false.
        /// </summary>
        public void DeletePoint(ObjectDetectionRelativePoint relativePointToDelete)
        {
            if (!CanDeletePoint)
                return;

            IList<Point> points = new List<Point>();
            foreach (var rp in RelativePoints)
            {
                if (rp != relativePointToDelete)
                {
                    points.Add(rp.ToUnscaledAbsolutePoint());
                }
            }

            SetAbsolutePoints(points, true);
        }

        private Point ScalePoint(Point point)
        {
            if (ScaleFactor != 1)
                return new Point(point.X * ScaleFactor, point.Y * ScaleFactor);

            return point;
        }

        private Point UnscalePoint(Point point)
        {
            if (ScaleFactor != 1)
                return new Point(point.X / ScaleFactor, point.Y / ScaleFactor);

            return point;
        }

        /// <summary>
        /// Returns null when there are no relative points, otherwise a new list, which
        /// SetAbsolutePoints always accepts as a change.
        /// </summary>
        public IList<Point> RelativeToUnscaledAbsolutePoints()
        {
            IList<ObjectDetectionRelativePoint> relativePoints = RelativePoints;
            if (relativePoints == null)
                return null;

            return relativePoints.Select(rp => rp.ToUnscaledAbsolutePoint()).ToList();
        }

        /// <summary>
        /// Checks go from cheap to costly: reference, type, a hash of shape type, detection type
        /// and point count, then the points one by one with exact Point equality. A model whose
        /// AbsolutePoints is null equals only itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            if (this == obj)
                return true;

            var model = obj as ObjectDetectionItemModel;
            if (model == null)
                return false;

            if (!HashHelper.IsEqualityHashEqual(GetEqualityHash(), model.GetEqualityHash()))
                return false;

            if (AbsolutePoints == null || model.AbsolutePoints == null)
                return false;

            if (AbsolutePoints == model.AbsolutePoints)
                return true;

            return AbsolutePoints.SequenceEqual(model.AbsolutePoints);
        }

        /// <summary>
        /// Uses the same three values that Equals compares through the equality hash.
        /// </summary>
        public override int GetHashCode() => HashHelper.GetHashCode(
            ObjectShapeType, ObjectDetectionType, AbsolutePoints?.Count);

        private byte[] GetEqualityHash() => HashHelper.GetEqualityHash(
            ObjectShapeType, ObjectDetectionType, AbsolutePoints?.Count);

        /// <summary>
        /// Called after the shape type is stored and validated; empty by default.
        /// </summary>
        protected virtual void OnObjectShapeTypeChanged()
        {
        }

        protected virtual void OnObjectDetectionTypeChanged()
        {
        }
    }
}
