/*
 * Lets a zone point, or a point to be inserted on an edge, be dragged without changing the model
 * during the drag. Drag start finds the ObjectDetectionItem and the Canvas above the thumb and
 * adds a DragPointAdorner to the canvas adorner layer. Each delta clamps the mouse to the canvas
 * and redraws the preview. Completion raises the bubbling DragPointCompleted event with the last
 * positions, after which ClearDrag removes the adorner and resets every field. The thumb's data
 * context decides which kind of point is dragged.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl.Events;
using Dranetia.Phoenix.Common.Extensions;

namespace Dranetia.Phoenix.Common.Components.ObjectDetectionDesignerControl
{
    public class DragPointThumb : Thumb
    {
        /*====================================================================*/

        #region Routed Events
        /*--------------------------------------------------------------------*/

        public static readonly RoutedEvent DragPointCompletedEvent =
            EventManager.RegisterRoutedEvent("DragPointCompleted", RoutingStrategy.Bubble,
                typeof(DragPointCompletedRoutedEventHandler), typeof(DragPointThumb));

        /*--------------------------------------------------------------------*/

        public event DragPointCompletedRoutedEventHandler DragPointCompleted
        {
            // Backed by the routed event, so ancestors can also subscribe with
            // AddHandler(DragPointCompletedEvent, ...) and catch it as it bubbles.
            add
            {
                AddHandler(DragPointCompletedEvent, value);
            }
            remove
            {
                RemoveHandler(DragPointCompletedEvent, value);
            }
        }

        #endregion
        /*====================================================================*/

        #region Dependency Properties

        public static readonly DependencyProperty StrokeThicknessProperty =
            DependencyProperty.Register(nameof(StrokeThickness), typeof(double), typeof(DragPointThumb),
                new FrameworkPropertyMetadata(0.0));

        /// <summary>
        /// Inherited, so a Stroke set on an ancestor gives the preview outline its colour; it is
        /// read once at drag start.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty =
            DependencyProperty.RegisterAttached(nameof(Stroke), typeof(Brush), typeof(DragPointThumb),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        #endregion
        /*====================================================================*/

        #region Private Member Variables

        private ObjectDetectionRelativePoint _relPoint;
        /// <summary>
        /// Non-null only while a drag is under way; ClearDrag resets it along with the drag fields
        /// below.
        /// </summary>
        private DragPointAdorner _adorner;
        private ObjectDetectionItem _objectDetectionItem;
        private Canvas _canvas;
        /// <summary>
        /// The last position in canvas coordinates after clamping, and the matching position
        /// relative to the item without clamping; both stay null until the first drag delta.
        /// </summary>
        private Point? _lastAbsolutePosition;
        private Point? _lastRelativePosition;
        private InsertPointLineModel _insertPoint;
        private AdornerLayer _adornerLayer;
        /// <summary>
        /// The canvas size captured at drag start, which bounds the preview for the whole drag.
        /// </summary>
        private double _maxX;
        private double _maxY;

        #endregion
        /*====================================================================*/

        #region Constructor
        /*--------------------------------------------------------------------*/

        static DragPointThumb()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DragPointThumb), new FrameworkPropertyMetadata(typeof(DragPointThumb)));
        }

        /*--------------------------------------------------------------------*/

        public DragPointThumb()
        {
            this.DragStarted += DragPointChrome_DragStarted;
            this.DragDelta += DragPointChrome_DragDelta;
            this.DragCompleted += DragPointChrome_DragCompleted;
        }

        #endregion
        /*====================================================================*/

        #region Event Handlers
        /*--------------------------------------------------------------------*/

        private void DragPointChrome_DragStarted(object sender, DragStartedEventArgs e)
        {
            if (_adorner != null)
            {
                // Apparently it's possible for 2 mouse drags to occur without the complete being fired from the first.
                // In that case, make sure to clear it before starting a new one
                ClearDrag();
            }
            if (!this.IsVisible)
            {
                // Don't let invisible thumbs be dragged
                return;
            }

            // The canvas is the nearest Canvas above the item, and the adorner goes on that
            // canvas, so the preview and the clamped position share its coordinates.
            _objectDetectionItem = this.FindVisualParent<ObjectDetectionItem>();
            _canvas = _objectDetectionItem.FindVisualParent<Canvas>();
            if (_objectDetectionItem != null && _canvas != null)
            {
                _maxX = _canvas.ActualWidth;
                _maxY = _canvas.ActualHeight;
                _adornerLayer = AdornerLayer.GetAdornerLayer(_canvas);
                if (_adornerLayer != null)
                {
                    // An existing point is tried first, and an InsertPointLineModel only when the
                    // data context is not a relative point. With neither, no adorner is made, and
                    // delta and completion do nothing.
                    _relPoint = this.DataContext as ObjectDetectionRelativePoint;
                    if (_relPoint != null)
                    {
                        _adorner = new DragPointAdorner(_canvas, _relPoint, GetStroke(this));
                    }
                    else
                    {
                        _insertPoint = this.DataContext as InsertPointLineModel;
                        if (_insertPoint != null)
                        {
                            _adorner = new DragPointAdorner(_canvas, _insertPoint, GetStroke(this));
                        }
                    }
                    if (_adorner != null)
                    {
                        // Adding the adorner shows the preview; ClearDrag removes it.
                        _adornerLayer.Add(_adorner);
                    }
                }
            }
        }
        /*--------------------------------------------------------------------*/

        private void DragPointChrome_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_adorner != null)
            {
                Point midPoint = Mouse.GetPosition(_canvas);
                // Taken before clamping and never clamped, so it can lie outside the item or the
                // canvas.
                Point relMidPoint = Mouse.GetPosition(_objectDetectionItem);

                // Limit *instantaneous midpoint* to the size of the canvas
                if (midPoint.X < 0)
                {
                    // Example: with a 640 by 480 canvas and the mouse at (700, -5), the result is
                    // (640, 0), which is used for both the preview and the completion event.
                    midPoint.X = 0;
                }
                if (midPoint.Y < 0)
                {
                    midPoint.Y = 0;
                }
                if (midPoint.X > _maxX)
                {
                    midPoint.X = _maxX;
                }
                if (midPoint.Y > _maxY)
                {
                    midPoint.Y = _maxY;
                }

                // The goal here is to avoid redraw if the new value is the same as the old one
                if (!_lastAbsolutePosition.Equals(midPoint))
                {
                    _adorner.UpdatePolyline(midPoint);
                    // Both positions are updated together because completion needs both.
                    _lastAbsolutePosition = midPoint;
                    _lastRelativePosition = relMidPoint;
                }
            }
        }
        /*--------------------------------------------------------------------*/

        private void DragPointChrome_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                // A drag with no delta leaves both positions null, so a plain click raises no
                // event.
                if (_lastAbsolutePosition.HasValue && _lastRelativePosition.HasValue)
                {
                    // Only one of _relPoint and _insertPoint is set, so listeners can tell a moved
                    // point from an inserted one.
                    RaiseEvent(new DragPointCompletedRoutedEventArgs(DragPointCompletedEvent, this, _relPoint, _insertPoint, _lastAbsolutePosition.Value, _lastRelativePosition.Value));
                }
            }
            finally
            {
                // Runs even when a handler throws, so the preview never stays on screen.
                ClearDrag();
            }
        }

        #endregion
        /*====================================================================*/

        #region Private Member Functions

        private void ClearDrag()
        {
            // The adorner can only be removed through the layer that holds it; the other fields
            // are reset either way, so the next drag starts clean.
            if (_adornerLayer != null)
            {
                if (_adorner != null)
                {
                    _adornerLayer.Remove(_adorner);
                    _adorner = null;
                }
                _adornerLayer = null;
            }
            _canvas = null;
            _objectDetectionItem = null;
            _relPoint = null;
            _insertPoint = null;
            _lastAbsolutePosition = null;
            _lastRelativePosition = null;
        }
        #endregion
        /*====================================================================*/

        #region Public Member Functions
        /*--------------------------------------------------------------------*/

        public double StrokeThickness
        {
            // Defaults to 0 and is not read by the thumb's own code.
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /*--------------------------------------------------------------------*/

        public static Brush GetStroke(DependencyObject obj)
        {
            // Called on the thumb, this returns the value inherited from the nearest ancestor that
            // sets it.
            return (Brush)obj.GetValue(StrokeProperty);
        }

        /*--------------------------------------------------------------------*/

        public static void SetStroke(DependencyObject obj, Brush value)
        {
            obj.SetValue(StrokeProperty, value);
        }

        #endregion
        /*====================================================================*/
    }
}
