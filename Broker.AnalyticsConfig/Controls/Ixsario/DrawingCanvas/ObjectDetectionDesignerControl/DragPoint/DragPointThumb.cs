/*
 * Shows a guide line while the user drags a shape point and reports where it was dropped.
 * DragStarted finds the enclosing ObjectDetectionItem and Canvas, records the canvas size and adds
 * a DragPointAdorner built from the DataContext. DragDelta clamps the mouse to the canvas and
 * moves the adorner's polyline. DragCompleted raises the bubbling DragPointCompleted event with
 * the last positions. All per-drag state lives in fields that ClearDrag resets, so deltas do
 * nothing until a drag has started.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.Events;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.InsertPoint;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.ObjectDetectionDesignerControl.DragPoint;

// Thumb that lets the user drag a point of a shape around the canvas
public class DragPointThumb : Thumb
{
    private DragPointAdorner? _adorner;
    private AdornerLayer? _adornerLayer;
    private Canvas? _canvas;
    private InsertPointLineModel? _insertPoint;

    // Stores positions of point compared to the origin of the shape during drag events
    private Point? _lastAbsolutePosition = null;
    private Point? _lastRelativePosition = null;
    private double _maxX;
    private double _maxY;
    private ObjectDetectionItem? _objectDetectionItem;
    private ObjectDetectionRelativePoint? _relPoint;

    // Register a routed event
    public static readonly RoutedEvent DragPointCompletedEvent =
        EventManager.RegisterRoutedEvent("DragPointCompleted", RoutingStrategy.Bubble,
            typeof(DragPointCompletedRoutedEventHandler), typeof(DragPointThumb));

    // Need to expose Stroke & StrokeThickness properties so they can be inherited
    public static readonly DependencyProperty StrokeThicknessProperty =
        DependencyProperty.Register("StrokeThickness", typeof(double), typeof(DragPointThumb),
            new FrameworkPropertyMetadata(0.0));

    /// <summary>
    /// Registered as an inheriting attached property, so a Stroke set on any ancestor reaches this
    /// thumb and becomes the guide line's brush when a drag starts.
    /// </summary>
    public static readonly DependencyProperty StrokeProperty = DependencyProperty.RegisterAttached("Stroke",
        typeof(Brush), typeof(DragPointThumb),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

    static DragPointThumb()
    {
        // Points the default style key at this type so the theme style for DragPointThumb is
        // applied instead of the plain Thumb style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DragPointThumb),
            new FrameworkPropertyMetadata(typeof(DragPointThumb)));
    }

    public DragPointThumb()
    {
        DragStarted += DragPointChrome_DragStarted;
        DragDelta += DragPointChrome_DragDelta;
        DragCompleted += DragPointChrome_DragCompleted;
    }

    // Provide CLR accessors for the event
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

    public static Brush GetStroke(DependencyObject obj)
    {
        return (Brush)obj.GetValue(StrokeProperty);
    }

    public static void SetStroke(DependencyObject obj, Brush value)
    {
        obj.SetValue(StrokeProperty, value);
    }

    private void DragPointChrome_DragStarted(object sender, DragStartedEventArgs e)
    {
        // A leftover adorner from an unfinished drag is removed first, so two guide lines are not
        // shown at once.
        if (_adorner != null) ClearDrag();
        // A hidden thumb sets no state, so the later delta and completion handlers do nothing for
        // this drag.
        if (!IsVisible) return;
        // Get the ObjectDetectionItem that the point belongs to
        _objectDetectionItem = this.FindVisualParent<ObjectDetectionItem>();
        // Get the Canvas that the ObjectDetectionItem is in
        _canvas = _objectDetectionItem.FindVisualParent<Canvas>();
        // If we can't find the ObjectDetectionItem, it doesn't make sense to even render Adorner
        if (_objectDetectionItem != null && _canvas != null)
        {
            // The bounds are read once per drag. For a 640 by 480 canvas, a mouse at (700, -5) is
            // later clamped to (640, 0).
            _maxX = _canvas.ActualWidth;
            _maxY = _canvas.ActualHeight;
            // Get the AdornerLayer so we can render Adorner
            _adornerLayer = AdornerLayer.GetAdornerLayer(_canvas);
            if (_adornerLayer != null)
            {
                // The DataContext is either an existing shape point or an insert-point line model.
                // Only the matching field is set, and both fields are passed on in the completion
                // event.
                _relPoint = DataContext as ObjectDetectionRelativePoint;
                if (_relPoint != null)
                {
                    _adorner = new DragPointAdorner(_canvas, _relPoint, GetStroke(this));
                }
                else
                {
                    _insertPoint = DataContext as InsertPointLineModel;
                    if (_insertPoint != null) _adorner = new DragPointAdorner(_canvas, _insertPoint, GetStroke(this));
                }

                if (_adorner != null) _adornerLayer.Add(_adorner);
            }
        }
    }

    // On each update when the user moves the point around
    // we want to make sure the point stays inside the canvas
    // and update the polyline of Adorner accordingly
    private void DragPointChrome_DragDelta(object sender, DragDeltaEventArgs e)
    {
        // Without an adorner, the drag start found no canvas, adorner layer or usable DataContext,
        // so the move is ignored.
        if (_adorner == null) return;

        // Get position of mouse relative to canvas and clamp it to the canvas boundaries
        var mousePosOnCanvas = Mouse.GetPosition(_canvas);
        var mousePosOnOC = Mouse.GetPosition(_objectDetectionItem);
        if (mousePosOnCanvas.X < 0) mousePosOnCanvas.X = 0;
        if (mousePosOnCanvas.Y < 0) mousePosOnCanvas.Y = 0;
        if (mousePosOnCanvas.X > _maxX) mousePosOnCanvas.X = _maxX;
        if (mousePosOnCanvas.Y > _maxY) mousePosOnCanvas.Y = _maxY;

        // We only want to update if the position actually changed
        if (_lastAbsolutePosition.Equals(mousePosOnCanvas)) return;
        _adorner.UpdatePolyline(mousePosOnCanvas);
        _lastAbsolutePosition = mousePosOnCanvas;
        _lastRelativePosition = mousePosOnOC;
    }

    // When user is done with drag, want to clear the stored positions
    // and the adorner, so we display no extra lines, and we will also raise an event
    // so whoever uses this control knows that the point was repositioned
    private void DragPointChrome_DragCompleted(object sender, DragCompletedEventArgs e)
    {
        try
        {
            // Both positions are set only by a delta that moved the point, so a click without
            // movement raises no event.
            if (_lastAbsolutePosition != null && _lastRelativePosition != null)
                RaiseEvent(new DragPointCompletedRoutedEventArgs(DragPointCompletedEvent, this,
                    _relPoint, _insertPoint,
                    _lastAbsolutePosition.Value, _lastRelativePosition.Value));
        }
        finally
        {
            // Running in finally removes the guide line and resets state even if a
            // DragPointCompleted handler throws.
            ClearDrag();
        }
    }

    /// <summary>
    /// Removes the adorner from its layer and resets every per-drag field, so the next drag starts
    /// from nothing. It runs when a drag completes, and at drag start if an adorner remains.
    /// </summary>
    private void ClearDrag()
    {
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
}
