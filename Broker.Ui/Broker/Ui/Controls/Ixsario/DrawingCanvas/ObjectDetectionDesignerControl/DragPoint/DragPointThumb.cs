/*
 * Lets the user drag a vertex or insert handle of an object-detection shape on a canvas, shows the
 * move with an adorner and reports the final position through a bubbling routed event. DragStarted
 * finds the enclosing ObjectDetectionItem and Canvas, records the canvas size as clamping bounds
 * and adds a DragPointAdorner built from the DataContext. DragDelta clamps the mouse position and
 * updates that adorner, and DragCompleted raises DragPointCompleted before ClearDrag resets every
 * field. The private fields hold the state of one drag and are only valid between DragStarted and
 * the final ClearDrag.
 */
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint
{
    public class DragPointThumb : Thumb
    {
        /// <summary>
        /// The event bubbles, so an ancestor can handle completion for every thumb inside it.
        /// </summary>
        public static readonly RoutedEvent DragPointCompletedEvent = EventManager.RegisterRoutedEvent(
            nameof(DragPointCompleted),
            RoutingStrategy.Bubble,
            typeof(DragPointCompletedRoutedEventHandler),
            typeof(DragPointThumb));

        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
            nameof(StrokeThickness),
            typeof(double),
            typeof(DragPointThumb),
            new FrameworkPropertyMetadata((double)0));

        /// <summary>
        /// Registered as an attached, inheriting property, so setting it on an ancestor gives
        /// descendant thumbs the same brush. GetStroke reads it when the adorner is created.
        /// </summary>
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.RegisterAttached(
            "Stroke",
            typeof(Brush),
            typeof(DragPointThumb),
            new FrameworkPropertyMetadata((Brush?)null, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Overriding the default style key makes WPF look up a theme style keyed by this type
        /// instead of the base Thumb style.
        /// </summary>
        static DragPointThumb()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(DragPointThumb),
                new FrameworkPropertyMetadata(typeof(DragPointThumb)));
        }

        private DragPointAdorner? _adorner;
        private AdornerLayer? _adornerLayer;
        private Canvas? _canvas;
        private InsertPointLineModel? _insertPoint;
        /// <summary>
        /// Mouse positions from the last DragDelta that moved the adorner. Null means no movement
        /// was recorded, and DragCompleted then raises nothing.
        /// </summary>
        private Point? _lastAbsolutePosition;
        private Point? _lastRelativePosition;
        /// <summary>
        /// Canvas ActualWidth and ActualHeight captured at drag start; a resize during the drag
        /// does not change them.
        /// </summary>
        private double _maxX;
        private double _maxY;
        private ObjectDetectionItem? _objectDetectionItem;
        private ObjectDetectionRelativePoint? _relPoint;

        public DragPointThumb()
        {
            DragStarted += DragPointChrome_DragStarted;
            DragDelta += DragPointChrome_DragDelta;
            DragCompleted += DragPointChrome_DragCompleted;
        }

        public event DragPointCompletedRoutedEventHandler DragPointCompleted
        {
            add => AddHandler(DragPointCompletedEvent, value);
            remove => RemoveHandler(DragPointCompletedEvent, value);
        }

        public double StrokeThickness
        {
            get => (double)GetValue(StrokeThicknessProperty);
            set => SetValue(StrokeThicknessProperty, value);
        }

        public static Brush? GetStroke(DependencyObject obj)
        {
            return (Brush?)obj.GetValue(StrokeProperty);
        }

        public static void SetStroke(DependencyObject obj, Brush value)
        {
            obj.SetValue(StrokeProperty, value);
        }

        private void DragPointChrome_DragStarted(object sender, DragStartedEventArgs e)
        {
            // An adorner left from an unfinished drag is removed first, so two adorners are never
            // shown at once.
            if (_adorner != null)
            {
                ClearDrag();
            }

            // A hidden thumb creates no adorner, so its later deltas do nothing and its completion
            // raises no event.
            if (!IsVisible)
            {
                return;
            }

            _objectDetectionItem = this.FindVisualParent<ObjectDetectionItem>();
            _canvas = _objectDetectionItem.FindVisualParent<Canvas>()!;
            if (_objectDetectionItem is not null && _canvas is not null)
            {
                _maxX = _canvas.ActualWidth;
                _maxY = _canvas.ActualHeight;
                _adornerLayer = AdornerLayer.GetAdornerLayer(_canvas);
                if (_adornerLayer is not null)
                {
                    // The DataContext decides what is dragged: a relative point is tried first and
                    // an insert-point line model second. Any other DataContext leaves _adorner
                    // null, and the drag then has no effect.
                    _relPoint = DataContext as ObjectDetectionRelativePoint;
                    if (_relPoint is not null)
                    {
                        _adorner = new DragPointAdorner(_canvas, _relPoint, GetStroke(this));
                    }
                    else
                    {
                        _insertPoint = DataContext as InsertPointLineModel;
                        if (_insertPoint is not null)
                        {
                            _adorner = new DragPointAdorner(_canvas, _insertPoint, GetStroke(this));
                        }
                    }

                    if (_adorner is not null)
                    {
                        // The adorner goes on the canvas's adorner layer, so it draws above the
                        // canvas content.
                        _adornerLayer.Add(_adorner);
                    }
                }
            }
        }

        private void DragPointChrome_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_adorner is not null)
            {
                // The canvas position drives the adorner and is clamped. The item-relative
                // position is stored unclamped for the event.
                Point absPoint = Mouse.GetPosition(_canvas);
                Point relPoint = Mouse.GetPosition(_objectDetectionItem);
                // Clamping to the range from 0 to the canvas size keeps the adorner inside the
                // canvas: x = -12 becomes 0, and x = 700 on a 640-wide canvas becomes 640.
                if (absPoint.X < 0)
                {
                    absPoint.X = 0;
                }

                if (absPoint.Y < 0)
                {
                    absPoint.Y = 0;
                }

                if (absPoint.X > _maxX)
                {
                    absPoint.X = _maxX;
                }

                if (absPoint.Y > _maxY)
                {
                    absPoint.Y = _maxY;
                }

                // The nullable Equals returns false while nothing is stored, so the first delta
                // always updates. Repeated identical clamped positions skip the redraw.
                if (!_lastAbsolutePosition.Equals(absPoint))
                {
                    _adorner.UpdatePolyline(absPoint);
                    _lastAbsolutePosition = absPoint;
                    _lastRelativePosition = relPoint;
                }
            }
        }

        private void DragPointChrome_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            try
            {
                // A click without movement leaves both positions null, so no completion event is
                // raised.
                if (_lastAbsolutePosition is not null && _lastRelativePosition is not null)
                {
                    RaiseEvent(new DragPointCompletedRoutedEventArgs(
                        DragPointCompletedEvent,
                        this,
                        _relPoint,
                        _insertPoint,
                        (Point)_lastAbsolutePosition,
                        (Point)_lastRelativePosition));
                }
            }
            finally
            {
                // The finally block removes the adorner and resets the state even if a handler of
                // the raised event throws.
                ClearDrag();
            }
        }

        /// <summary>
        /// Removes the adorner and drops every reference gathered at drag start, so the next drag
        /// begins with no stale state.
        /// </summary>
        private void ClearDrag()
        {
            if (_adornerLayer is not null)
            {
                if (_adorner is not null)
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
    }
}
