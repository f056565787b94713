/*
 * Turns raw mouse events on a surface element into higher-level events: left clicks, right clicks,
 * live drag rectangles, zoom selections and hover positions. A left press records the start point.
 * Moves pass through a subject that samples them every 75 ms and handles them on the dispatcher.
 * Those sampled moves decide whether a drag has started, and the left release then raises either a
 * zoom selection or a click. Click points and zoom selections carry coordinates as fractions of
 * the surface's current size, along with that size.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;
using Broker.Common.Extensions;
using Broker.Common.Types;
using static Broker.Common.Types.Const;
namespace Broker.Common.Controls.Drawing.Types;
internal class MouseMonitor : IDisposable
{
    private readonly FrameworkElement _surface;

    /// <summary>
    /// Move events are pushed in here so they can be filtered and rate-limited before any handler
    /// runs.
    /// </summary>
    private readonly Subject<MouseEventArgs> _mouseMoveSubject;
    private bool _isDragging;
    /// <summary>
    /// Press position in surface pixels; it is reset to the default point after a release or when
    /// the mouse leaves.
    /// </summary>
    private Point _mouseDownPos;
    private readonly CompositeDisposable _disposables;

    public event EventHandler<ClickPoint> LeftClick;
    public event EventHandler<ClickPoint> RightClick;
    public event EventHandler<AreaSelection> ZoomToSelection;
    public event EventHandler<Rect> SelectionChanged;
    public event EventHandler<Point> MouseMoved;

    public MouseMonitor(FrameworkElement surface)
    {
        _surface = surface;
        _disposables = new CompositeDisposable();
        _mouseMoveSubject = new();
        // The position is read in Select, during the original event, because Sample delays
        // delivery. Only the last move in each 75 ms window reaches OnMouseMove, on the dispatcher
        // of the constructing thread. Moves with the right button held are dropped.
        _mouseMoveSubject
            .Select(x => (Args: x, Position: x.GetPosition(_surface)))
            .Where(x => x.Args.RightButton != MouseButtonState.Pressed)
            .Where(x => x.Position.IsValid())
            .Sample(TimeSpan.FromMilliseconds(75))
            .ObserveOnDispatcher()
            .Subscribe(OnMouseMove, EmptyAction<Exception>())
            .DisposeWith(_disposables);
        _mouseMoveSubject.DisposeWith(_disposables);
    }

    public bool IsDisposed { get; private set; }
    private Size SurfaceSize => new(_surface.ActualWidth, _surface.ActualHeight);

    public void OnLeftMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (IsDisposed) return;
        _isDragging = false;
        _mouseDownPos = e.GetPosition(_surface);
    }

    /// <summary>
    /// Only queues the event; the work happens in the private overload once the sample fires.
    /// </summary>
    public void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (IsDisposed) return;
        _mouseMoveSubject.OnNext(e);
    }

    private void OnMouseMove((MouseEventArgs Args, Point Position) args)
    {
        if (IsDisposed) return;
        var (e, pos2) = args;
        if (e.LeftButton == MouseButtonState.Pressed)
        {
            if (!_mouseDownPos.IsValid())
                return;
            var dragDelta = pos2 - _mouseDownPos;
            // The drag starts once either axis moves past the system drag threshold, for example
            // more than 4 px horizontally when that is the system value.
            var dragDistance = Math.Abs(dragDelta.X) > SystemParameters.MinimumHorizontalDragDistance ||
                               Math.Abs(dragDelta.Y) > SystemParameters.MinimumVerticalDragDistance;
            if (!dragDistance)
                return;
            _isDragging = true;
            var x1 = Math.Min(pos2.X, _mouseDownPos.X);
            var y1 = Math.Min(pos2.Y, _mouseDownPos.Y);

            // These are the width and height, because the Rect constructor takes x, y, width and
            // height.
            var x2 = Math.Abs(pos2.X - _mouseDownPos.X);
            var y2 = Math.Abs(pos2.Y - _mouseDownPos.Y);
            SelectionChanged?.Invoke(this, new(x1, y1, x2, y2));
        }
        else
        {
            MouseMoved?.Invoke(this, pos2);
        }
    }

    public void OnLeftMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (IsDisposed) return;
        if (!_mouseDownPos.IsValid())
            return;
        var pos2 = e.GetPosition(_surface);
        if (!pos2.IsValid())
            return;

        // _isDragging is set only by a sampled move, so a press and release inside one 75 ms
        // window counts as a click even if the mouse moved.
        if (_isDragging)
        {
            var area = CreateAreaSelection(pos2);
            ZoomToSelection?.Invoke(this, area);
        }
        else
        {
            var clickPoint = CreateClickPoint(pos2);
            LeftClick?.Invoke(this, clickPoint);
        }

        _mouseDownPos = default;
        _isDragging = false;
    }

    public void OnRightButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (IsDisposed) return;
        var pos2 = e.GetPosition(_surface);
        if (!pos2.IsValid())
            return;
        var clickPoint = CreateClickPoint(pos2);

        RightClick?.Invoke(this, clickPoint);
    }

    public void OnMouseLeave(object sender, MouseEventArgs e)
    {
        if (IsDisposed) return;
        _mouseDownPos = default;
        _isDragging = false;
    }

    /// <summary>
    /// A zero-size surface yields infinite or NaN coordinates rather than throwing.
    /// </summary>
    private Point Normalize(Size maxSize, Point value) => new(value.X / maxSize.Width, value.Y / maxSize.Height);
    private double Normalize(double maxSize, double value) => value / maxSize;

    internal ClickPoint CreateClickPoint(Point mousePos)
    {
        var maxSize = SurfaceSize;

        var normalized = Normalize(maxSize, mousePos);
        var result = new ClickPoint(maxSize, normalized);

        return result;
    }

    private AreaSelection CreateAreaSelection(Point mousePos)
    {
        var maxSize = SurfaceSize;
        // Rect(Point, Point) orders the corners, so any drag direction works. On an 800x400
        // surface, a press at (100,50) and a release at (300,150) give a normalized rect of
        // (0.125, 0.125, 0.25, 0.25).
        var tmp = new Rect(_mouseDownPos, mousePos);
        mousePos = tmp.Center();
        var normalizedZoomLevel = GetZoomValue(maxSize, tmp.Size);

        return new AreaSelection(
            maxSize,
            new(Normalize(maxSize, tmp.Location), new Size(Normalize(maxSize.Width, tmp.Width), Normalize(maxSize.Height, tmp.Height))),
            Normalize(maxSize, mousePos),
            normalizedZoomLevel);
    }

    /// <summary>
    /// Returns the base-2 log of how many times the box fits the surface on its larger relative
    /// side. A 200x100 box on 800x400 gives max 0.25 and zoom 2. A full-surface box gives 0. The
    /// 0.001 floor caps the result near 9.97.
    /// </summary>
    private double GetZoomValue(Size maxSize, Size boxSize)
    {
        var f1 = boxSize.Width  / maxSize.Width;
        var f2 = boxSize.Height / maxSize.Height;
        var max = Math.Max(f1, f2);
        if (max < 0.001)
            max = 0.001;
        var zoomLevel = Math.Log(1.0 / max) / Math.Log(2);
        return zoomLevel;
    }


    #region IDisposable Support

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// The first call disposes the move subscription and subject; later calls do nothing.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (IsDisposed)
            return;
        if (disposing)
        {
            _disposables.Dispose();
        }

        IsDisposed = true;
    }

    #endregion
}
