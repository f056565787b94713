/*
 * Draws the live outline preview while a zone point is dragged: a transparent canvas laid over the
 * adorned element holds a one-pixel polyline in the given stroke. The adorner is built either for
 * an existing point, using the points beside it, or for an insert line, using its two ends. Each
 * UpdatePolyline call redraws the line with the mouse position placed among those fixed
 * neighbours.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Broker.Common.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint
{
    public class DragPointAdorner : Adorner
    {
        /*====================================================================*/

        #region Private Member Variables

        private readonly ObjectDetectionRelativePoint _relPoint;
        /// <summary>
        /// Neighbour positions are converted once at construction with ToAbsolutePoint(1.0) and
        /// copied into this list, so the preview keeps them for the whole drag.
        /// </summary>
        private readonly IList<Point> _siblingAbsPoints;
        /// <summary>
        /// Holds the only visual child; VisualChildrenCount and GetVisualChild expose it so WPF
        /// lays it out and renders it.
        /// </summary>
        private readonly VisualCollection _visuals;
        private readonly Canvas _adornerCanvas;
        private readonly Polyline _polyline;
        private readonly InsertPointLineModel _insertPoint;

        #endregion
        /*====================================================================*/

        #region Protected Properties

        protected override int VisualChildrenCount { get { return _visuals.Count; } }

        #endregion
        /*====================================================================*/

        #region Constructor

        private DragPointAdorner(UIElement adornedElement, Brush stroke)
           : base(adornedElement)
        {
            // A Transparent background, unlike a null one, makes the canvas hit-testable across
            // its whole area.
            _adornerCanvas = new Canvas
            {
                Background = Brushes.Transparent
            };
            _visuals = new VisualCollection(this);
            _visuals.Add(_adornerCanvas);

            _polyline = new Polyline
            {
                Stroke = stroke,
                StrokeThickness = 1
            };
            _adornerCanvas.Children.Add(_polyline);
        }

        public DragPointAdorner(UIElement adornedElement, ObjectDetectionRelativePoint relPoint, Brush stroke)
           : this(adornedElement, stroke)
        {
            _relPoint = relPoint;
            // GetSiblings on the owning item supplies the neighbours of the dragged point.
            _siblingAbsPoints = _relPoint.Owner.GetSiblings(_relPoint).Select(rp => rp.ToAbsolutePoint(1.0)).ToList();
        }
        public DragPointAdorner(UIElement adornedElement, InsertPointLineModel insertPoint, Brush stroke)
           : this(adornedElement, stroke)
        {
            _insertPoint = insertPoint;
            _siblingAbsPoints = new List<Point>();
            _siblingAbsPoints.Add(_insertPoint.RelativePoint1.ToAbsolutePoint(1.0));
            _siblingAbsPoints.Add(_insertPoint.RelativePoint2.ToAbsolutePoint(1.0));
        }

        #endregion
        /*====================================================================*/

        #region Protected Member Functions

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // The canvas fills the full arranged bounds, matching the adorned element.
            _adornerCanvas.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visuals[index];
        }
        #endregion
        /*====================================================================*/

        #region Internal Member Functions

        internal void UpdatePolyline(Point midPoint)
        {
            // A new collection is built on each call and assigned whole to Points, which makes the
            // polyline redraw.
            PointCollection points = new PointCollection();
            _siblingAbsPoints.ForEach(absPoint => { points.Add(absPoint); });
            // Example: neighbours A and B give A, mouse, B, showing the two edges that meet at the
            // point; a single neighbour A gives mouse, A; no neighbours gives only the mouse
            // point.
            if (points.Count >= 2)
            {
                // Assume we're dealing with a point between two existing points
                points.Insert(1, midPoint);
            }
            else
            {
                // Assume we're dealing with a point before an existing one
                points.Insert(0, midPoint);
            }
            _polyline.Points = points;
        }

        #endregion
        /*====================================================================*/
    }
}
