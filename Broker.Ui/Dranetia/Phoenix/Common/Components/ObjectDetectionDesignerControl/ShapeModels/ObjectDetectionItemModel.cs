/*
 * Keeps one detection shape's points in two forms: unscaled absolute points, which are the stored
 * data, and relative points offset from a Left/Top origin in scaled space, which the designer
 * edits. Every edit (insert, move or delete a vertex, or a new scale) builds a fresh absolute list
 * and hands it to SetAbsolutePoints, which rebuilds the relative points, Left and Top, and
 * revalidates. Moving the whole shape goes the other way: setting Left or Top rebuilds absolute
 * points from the existing relative points. A flag set during the rebuild stops these two paths
 * from triggering each other.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Dranetia.Phoenix.Common.Extensions;
using Dranetia.Phoenix.Common.Util;
using Prism.Mvvm;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.ShapeModels
{
    public class ObjectDetectionItemModel : BindableBase
    {
        private IList<Point> _absolutePoints;
        private IList<ObjectDetectionRelativePoint> _relativePoints;
        private double _left;
        private double _top;
        private bool _isSelected;
        private bool _isValidShape = true;
        private bool _canInsertPoint = true;
        private bool _canDeletePoint = true;
        /// <summary>
        /// True only while UpdateRelativePoints runs, so that its own Left and Top assignments do
        /// not rebuild absolute points from the old relative points.
        /// </summary>
        private bool _updateRelativePointsInProgress;
        private double _scaleFactor = 1;
        private ObjectShapeType _objectShapeType;
        private ObjectDetectionType _objectDetectionType;
        private bool _isEnabled = true;

        public ObjectDetectionItemModel(IList<Point> absolutePoints, ObjectShapeType objectShapeType, ObjectDetectionType objectDetectionType, double scaleFactor)
        {
            // Assigned to the field so the ScaleFactor setter does not rebuild relative points
            // before any points exist.
            _scaleFactor = scaleFactor;

            ObjectShapeType = objectShapeType;
            ObjectDetectionType = objectDetectionType;

            SetAbsolutePoints(absolutePoints);
        }

        public IList<Point> AbsolutePoints => _absolutePoints;

        public IList<ObjectDetectionRelativePoint> RelativePoints
        {
            get => _relativePoints;
            private set => SetProperty(ref _relativePoints, value); 
        }

        public double Left
        {
            get => _left;
            // An outside change, such as dragging the shape, keeps the relative points and
            // rebuilds only the absolute points from them, so the shape's outline is not
            // recomputed.
            set
            {
                if (SetProperty(ref _left, value))
                {
                    if (!_updateRelativePointsInProgress)
                    {
                        UpdateAbsolutePoints(false);
                    }
                }
            }
        }

        public double Top
        {
            get => _top;
            set
            {
                if (SetProperty(ref _top, value))
                {
                    if (!_updateRelativePointsInProgress)
                    {
                        UpdateAbsolutePoints(false);
                    }
                }
            }
        }

        public ObjectShapeType ObjectShapeType
        {
            get => _objectShapeType;
            set
            {
                // Validation runs here because shape rules depend on the type, for example Counter
                // needs exactly two points.
                if (SetProperty(ref _objectShapeType, value))
                {
                    ValidateObject();
                    OnObjectShapeTypeChanged();
                }
            }
        }

        public ObjectDetectionType ObjectDetectionType
        {
            get => _objectDetectionType;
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
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsValidShape
        {
            get => _isValidShape;
            set => SetProperty(ref _isValidShape, value);
        }

        public bool CanInsertPoint
        {
            get => _canInsertPoint;
            set => SetProperty(ref _canInsertPoint, value);
        }

        public bool CanDeletePoint
        {
            get => _canDeletePoint;
            set => SetProperty(ref _canDeletePoint, value);
        }

        public double ScaleFactor
        {
            get => _scaleFactor;
            set
            {
                // Absolute points are unchanged by a new scale; only the relative points and
                // Left/Top, which live in scaled space, are recomputed.
                if (SetProperty(ref _scaleFactor, value))
                {
                    UpdateRelativePoints();
                }
            }
        }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        private void ValidateObject()
        {
            ValidateIsValidShape();
            ValidateCanInsertPoint();
            ValidateCanDeletePoint();
        }

        /// <summary>
        /// Nothing happens when the same list instance is passed again, so callers must supply a
        /// new list for a change to take effect.
        /// </summary>
        private void SetAbsolutePoints(IList<Point> absolutePoints, bool updateRelativePoints = true)
        {
            if (!ReferenceEquals(_absolutePoints, absolutePoints))
            {
                _absolutePoints = absolutePoints;

                // A PointCollection is frozen and becomes read-only, so a caller must not modify a
                // collection after passing it in; a List<Point> is not Freezable and stays as it
                // is.
                if (_absolutePoints is Freezable freezable && freezable.CanFreeze) //Performance improvement
                {
                    freezable.Freeze();
                }

                if (updateRelativePoints)
                {
                    UpdateRelativePoints();
                }

                RaisePropertyChanged("AbsolutePoints");
            }
        }

        /// <summary>
        /// Returns the neighbours of a vertex in a closed ring: with 3 or more points both previous
        /// and next, with exactly 2 only the other point, otherwise an empty list. For 4 points,
        /// index 0 gives [3, 1] and index 3 gives [2, 0].
        /// </summary>
        internal IList<ObjectDetectionRelativePoint> GetSiblings(ObjectDetectionRelativePoint point)
        {
            var siblingsList = new List<ObjectDetectionRelativePoint>();
            var index = RelativePoints.IndexOf(point);

            if (index >= 0 && RelativePoints.Count >= 2)
            {
                if (RelativePoints.Count >= 3)
                {
                    var previousRelativePointIndex = index - 1;
                    if (previousRelativePointIndex < 0)
                    {
                        previousRelativePointIndex = RelativePoints.Count - 1;
                    }

                    siblingsList.Add(RelativePoints[previousRelativePointIndex]);
                }

                var nextRelativePointIndex = index + 1;
                if (nextRelativePointIndex > RelativePoints.Count - 1)
                {
                    nextRelativePointIndex = 0;
                }

                siblingsList.Add(RelativePoints[nextRelativePointIndex]);
            }

            return siblingsList;
        }

        private void UpdateAbsolutePoints(bool updateRelativePoints)
        {
            SetAbsolutePoints(RelativeToUnscaledAbsolutePoints(), updateRelativePoints);
        }

        /// <summary>
        /// The scale goes into the field directly so copyTo does not rebuild its relative points
        /// from its old absolute points; the new List then differs by reference, which makes
        /// SetAbsolutePoints rebuild them at the copied scale.
        /// </summary>
        public virtual void CopyTo(ObjectDetectionItemModel copyTo)
        {
            copyTo.IsSelected = IsSelected;
            copyTo._scaleFactor = ScaleFactor;

            copyTo.ObjectShapeType = ObjectShapeType;
            copyTo.ObjectDetectionType = ObjectDetectionType;

            copyTo.SetAbsolutePoints(new List<Point>(AbsolutePoints));
        }

        /// <summary>
        /// Scales the absolute points, takes the smallest X and Y as the origin, and stores each
        /// point as an offset from it. With scale 2 and points (10,5),(30,15): scaled
        /// (20,10),(60,30), origin (20,10), relative (0,0),(40,20), Left 20, Top 10.
        /// </summary>
        private void UpdateRelativePoints()
        {
            _updateRelativePointsInProgress = true;

            try
            {
                var absolutePoints = AbsolutePoints;
                if (absolutePoints != null)
                {
                    // With scale 1 the absolute list is used directly and no scaled copy is made.
                    IList<Point> points = ScaleFactor == 1 ? absolutePoints : (IList<Point>) new PointCollection(absolutePoints.Select(absPoint =>
                    {
                        return ScalePoint(absPoint);
                    }));

                    // With an empty point list nothing lowers these minima, so Left and Top take
                    // double.MaxValue and RelativePoints is empty.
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

                    var xOffset = -minX;
                    var yOffset = -minY;
                    
                    var updatedRelativePoints = new List<ObjectDetectionRelativePoint>();
                    foreach (var point in points)
                    {
                        updatedRelativePoints.Add(new ObjectDetectionRelativePoint(this, point.X + xOffset, point.Y + yOffset, ScaleFactor));
                    }

                    // The flag is set, so these assignments only store and notify and do not call
                    // UpdateAbsolutePoints.
                    Left = minX;
                    Top = minY;

                    // A new list instance makes SetProperty raise a change for RelativePoints.
                    RelativePoints = new List<ObjectDetectionRelativePoint>(updatedRelativePoints);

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
                // Cleared in finally so a throw during the rebuild does not leave Left and Top
                // ignoring later moves.
                _updateRelativePointsInProgress = false;
            }
        }

        protected virtual void ValidateIsValidShape()
        {
            // Any shape type other than Zone, WrongWay or Counter is reported as invalid.
            var isValidShape = false;

            switch (ObjectShapeType)
            {
                case ObjectShapeType.Zone:
                case ObjectShapeType.WrongWay:
                    isValidShape = AbsolutePoints.IsValidPolygon();
                    break;

                case ObjectShapeType.Counter: //By default, must have 2 points to be valid
                    // A null point list counts as zero points, so it is invalid here.
                    isValidShape = IsValidShape = (AbsolutePoints?.Count ?? 0) == 2;
                    break;
            }

            IsValidShape = isValidShape;
        }

        /// <summary>
        /// The base class always allows insertion; derived shapes override this to restrict it.
        /// </summary>
        protected virtual void ValidateCanInsertPoint()
        {
            CanInsertPoint = true;
        }
        protected virtual void ValidateCanDeletePoint()
        {
            CanDeletePoint = true;
        }

        /// <summary>
        /// The new vertex goes after RelativePoint1 on the clicked edge; when that point is the
        /// last one the index wraps to 0, so with 4 points and RelativePoint1 at index 3 the point
        /// is inserted at index 0.
        /// </summary>
        public void InsertPoint(InsertPointLineModel insertPointLine, Point newAbsolutePosition, Point newRelativePosition)
        {
            if (!CanInsertPoint)
            {
                return;
            }

            var index = RelativePoints.IndexOf(insertPointLine.RelativePoint1);
            if (index >= 0)
            {
                index++;

                if (index > RelativePoints.Count - 1)
                {
                    index = 0;
                }

                InsertPoint(index, newAbsolutePosition);
            }
        }

        /// <summary>
        /// Rebuilds the absolute list from the current relative points, then inserts the position
        /// after removing the scale so stored points stay unscaled. RelativePoints must not be
        /// null.
        /// </summary>
        public void InsertPoint(int insertIndex, Point absolutePosition)
        {
            if (!CanInsertPoint)
            {
                return;
            }

            IList<Point> updatedPoints = new PointCollection();
            foreach (var relativePoint in RelativePoints)
            {
                updatedPoints.Add(relativePoint.ToAbsolutePoint(ScaleFactor));
            }
            
            updatedPoints.Insert(insertIndex, UnscalePoint(absolutePosition));
            SetAbsolutePoints(updatedPoints);

            ValidateObject();
        }

        /// <summary>
        /// The vertex is matched by reference, not by coordinates, so it must be an instance from
        /// the current RelativePoints; its new position is stored after removing the scale.
        /// </summary>
        public void UpdatePoint(ObjectDetectionRelativePoint relativePointToUpdate, Point newAbsolutePosition, Point newRelativePosition)
        {
            IList<Point> updatedPoints = new PointCollection();
            foreach (var point in RelativePoints)
            {
                if (ReferenceEquals(point, relativePointToUpdate))
                {
                    updatedPoints.Add(UnscalePoint(newAbsolutePosition));
                }
                else
                {
                    updatedPoints.Add(point.ToUnscaledAbsolutePoint());
                }
            }

            SetAbsolutePoints(updatedPoints);
        }

        /// <summary>
        /// Removes the vertex matched by reference. Revalidation happens inside SetAbsolutePoints
        /// through UpdateRelativePoints.
        /// </summary>
        public void DeletePoint(ObjectDetectionRelativePoint relativePointToDelete)
        {
            if (!CanDeletePoint)
            {
                return;
            }

            IList<Point> updatedPoints = new PointCollection();
            foreach (var point in RelativePoints)
            {
                if (!ReferenceEquals(point, relativePointToDelete))
                {
                    updatedPoints.Add(point.ToUnscaledAbsolutePoint());
                }
            }

            SetAbsolutePoints(updatedPoints);
        }

        /// <summary>
        /// Multiplies both coordinates by ScaleFactor, so with factor 2 the point (10,5) becomes
        /// (20,10); UnscalePoint below divides and undoes it.
        /// </summary>
        private Point ScalePoint(Point point)
        {
            if (ScaleFactor == 1)
            {
                return point;
            }

            return new Point(point.X * ScaleFactor, point.Y * ScaleFactor);
        }

        private Point UnscalePoint(Point point)
        {
            if (ScaleFactor == 1)
            {
                return point;
            }

            return new Point(point.X / ScaleFactor, point.Y / ScaleFactor);
        }

        /// <summary>
        /// Returns null when RelativePoints is null, which SetAbsolutePoints then stores as null
        /// points.
        /// </summary>
        public IList<Point> RelativeToUnscaledAbsolutePoints()
        {
            return RelativePoints?.Select(rp => rp.ToUnscaledAbsolutePoint()).ToList();
        }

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

            if (!(obj is ObjectDetectionItemModel objectDetectionItemModel))
            {
                return false;
            }

            // The cheap comparison of shape type, detection type and point count runs first; only
            // if it matches are the points compared one by one.
            if (!HashHelper.IsEqualityHashEqual(GetEqualityHash(), objectDetectionItemModel.GetEqualityHash()))
            {
                return false;
            }

            // Two distinct models without points are never equal, even when their other values
            // match.
            if (AbsolutePoints == null || objectDetectionItemModel.AbsolutePoints == null)
            {
                return false;
            }

            return ReferenceEquals(AbsolutePoints, objectDetectionItemModel.AbsolutePoints) ? 
                true : 
                AbsolutePoints.SequenceEqual(objectDetectionItemModel.AbsolutePoints);
        }

        /// <summary>
        /// Built from the same three values as the equality hash, so models that Equals treats as
        /// equal also share a hash code.
        /// </summary>
        public override int GetHashCode()
        {
            return HashHelper.GetHashCode(ObjectShapeType, ObjectDetectionType, AbsolutePoints?.Count);
        }

        private byte[] GetEqualityHash()
        {
            return HashHelper.GetEqualityHash(ObjectShapeType,
                                              ObjectDetectionType,
                                              AbsolutePoints?.Count);
        }

        /// <summary>
        /// Empty hook for derived classes, called after ObjectShapeType changes and after
        /// revalidation.
        /// </summary>
        protected virtual void OnObjectShapeTypeChanged()
        {
        }

        protected virtual void OnObjectDetectionTypeChanged()
        {
        }
    }
}
