/*
 * Code-behind for a drawing surface that turns mouse input on MainCanvas into highlighting,
 * selection and command actions. The XAML mouse handlers forward raw events to a MouseMonitor. Its
 * LeftClick, RightClick, MouseMoved, SelectionChanged and ZoomToSelection events come back through
 * Rx subscriptions observed on the dispatcher. Hovering a rectangle shape creates a red frozen
 * twin held in FrozenTwin. Right clicks build a context menu for the twin (Track) or for the
 * canvas (Activate DPTZ), and left clicks dissolve the twin and run ClickToCenter. _contextState
 * links the menus and clicks: menu callbacks set flags that the next left click reads and resets,
 * and Setup must run before any mouse input arrives.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows;
using Broker.Common.Types;
using System.Windows.Controls.Primitives;
using Prism.Commands;
using System.Threading.Tasks;
using System.Reactive.Disposables;
using Broker.Common.Controls.Drawing.Types;
using System.Reactive.Linq;
using Broker.Common.Resources.Locales;
using Broker.Common.Extensions;

namespace Broker.Common.Controls.Drawing
{
    public partial class DrawingSurface
    {
        /// <summary>
        /// Shapes the surface hit-tests on mouse move; only items that are also RectDrawingItem can
        /// get a frozen twin.
        /// </summary>
        public static readonly DependencyProperty ShapesProperty = DependencyProperty.Register(nameof(Shapes), typeof(SafeObservableCollection<RectShapeItem>), typeof(DrawingSurface), new PropertyMetadata(null));
        public static readonly DependencyProperty FovsProperty = DependencyProperty.Register(nameof(Fovs), typeof(SafeObservableCollection<PolyShapeItem>), typeof(DrawingSurface), new PropertyMetadata(null));
        /// <summary>
        /// Commands bound by the host; each may be unset, so every use checks it with IsValid or a
        /// null-conditional call before CanExecute and Execute.
        /// </summary>
        public static readonly DependencyProperty TrackItemProperty = DependencyProperty.Register(nameof(TrackItem), typeof(ICommand), typeof(DrawingSurface), new PropertyMetadata(null));
        public static readonly DependencyProperty ActivateDptzProperty = DependencyProperty.Register(nameof(ActivateDptz), typeof(ICommand), typeof(DrawingSurface), new PropertyMetadata(null));
        public static readonly DependencyProperty ClickToCenterProperty = DependencyProperty.Register(nameof(ClickToCenter), typeof(ICommand), typeof(DrawingSurface), new PropertyMetadata(null));
        public static readonly DependencyProperty ZoomToSelectionProperty = DependencyProperty.Register(nameof(ZoomToSelection), typeof(ICommand), typeof(DrawingSurface), new PropertyMetadata(null));
        /// <summary>
        /// Highlight copy of the hovered rectangle; at most one exists, replaced through
        /// SetFrozenTwin and cleared through RemoveFrozenTwin, and both dispose the old one.
        /// </summary>
        public static readonly DependencyProperty FrozenTwinProperty = DependencyProperty.Register(nameof(FrozenTwin), typeof(FrozenRectDrawingItem), typeof(DrawingSurface), new PropertyMetadata(null));

        /// <summary>
        /// Holds the Rx subscriptions made in RegisterMouseMonitor; it is recreated in Setup
        /// because a disposed Rx CompositeDisposable disposes anything added to it at once.
        /// </summary>
        private CompositeDisposable _disposables;
        /// <summary>
        /// Null until Setup runs, so the XAML mouse handlers that forward to it depend on Setup
        /// having been called first.
        /// </summary>
        private MouseMonitor _mouseMonitor;
        private readonly DaemonLib.Services.LogPipe.ILogPipeService<DrawingSurface> _logger;
        /// <summary>
        /// Flags shared between the context menu callbacks and the deferred left-click handler;
        /// Reset is called on every left click.
        /// </summary>
        private ContextState _contextState;

        public DrawingSurface()
        {
            InitializeComponent();
            _logger = Broker.Common.Types.Utilities.Resolve<DaemonLib.Services.LogPipe.ILogPipeService<DrawingSurface>>();
            _mouseMonitor = null;
            _disposables = new CompositeDisposable();
        }

        public SafeObservableCollection<RectShapeItem> Shapes
        {
            get { return (SafeObservableCollection<RectShapeItem>)GetValue(ShapesProperty); }
            set { SetValue(ShapesProperty, value); }
        }

        public SafeObservableCollection<PolyShapeItem> Fovs
        {
            get { return (SafeObservableCollection<PolyShapeItem>)GetValue(FovsProperty); }
            set { SetValue(FovsProperty, value); }
        }

        public ICommand TrackItem
        {
            get { return (ICommand)GetValue(TrackItemProperty); }
            set { SetValue(TrackItemProperty, value); }
        }

        public ICommand ActivateDptz
        {
            get { return (ICommand)GetValue(ActivateDptzProperty); }
            set { SetValue(ActivateDptzProperty, value); }
        }

        public ICommand ClickToCenter
        {
            get { return (ICommand)GetValue(ClickToCenterProperty); }
            set { SetValue(ClickToCenterProperty, value); }
        }

        public ICommand ZoomToSelection
        {
            get { return (ICommand)GetValue(ZoomToSelectionProperty); }
            set { SetValue(ZoomToSelectionProperty, value); }
        }

        public FrozenRectDrawingItem FrozenTwin
        {
            get { return (FrozenRectDrawingItem)GetValue(FrozenTwinProperty); }
            set { SetValue(FrozenTwinProperty, value); }
        }

        public async Task Setup()
        {
            // Teardown first, so a repeated Setup drops the previous subscriptions and monitor
            // before new ones are made.
            await Teardown();

            _disposables = new CompositeDisposable();
            _mouseMonitor = new MouseMonitor(MainCanvas);

            // Subscriptions are added to the fresh _disposables, so the collection must exist
            // before this call.
            RegisterMouseMonitor();
        }

        public async Task Teardown()
        {
            // Disposing the subscriptions unhooks every monitor event, and the ZoomToSelection
            // unhook also calls the monitor's Dispose.
            _disposables.Dispose();

            // The monitor's Dispose was already called by the unhook above; this only waits,
            // through WaitForTruth with a ten-second limit, until IsDisposed reports it.
            if (_mouseMonitor.IsValid() && !_mouseMonitor.IsDisposed)
            {
                await Extensions.TskExtensions.WaitForTruth(() =>
                {
                    return _mouseMonitor.IsDisposed;
                }, TimeSpan.FromSeconds(10));
            }
        }

        private void RegisterMouseMonitor()
        {
            // Each monitor event becomes an observable delivered on the dispatcher, with
            // Const.EmptyAction<Exception>() passed as the error handler; every subscription joins
            // _disposables.
            Observable.FromEventPattern<ClickPoint>(
                x => _mouseMonitor.LeftClick += x, 
                x => _mouseMonitor.LeftClick -= x)
                .ObserveOnDispatcher().Subscribe(OnMouseMonitorLeftClick, Broker.Common.Types.Const.EmptyAction<Exception>()).DisposeWith(_disposables);

            Observable.FromEventPattern<ClickPoint>(
                x => _mouseMonitor.RightClick += x,
                x => _mouseMonitor.RightClick -= x)
                .ObserveOnDispatcher().Subscribe(OnMouseMonitorRightClick, Broker.Common.Types.Const.EmptyAction<Exception>()).DisposeWith(_disposables);

            Observable.FromEventPattern<Point>(
                x => _mouseMonitor.MouseMoved += x,
                x => _mouseMonitor.MouseMoved -= x)
                .ObserveOnDispatcher().Subscribe(OnMouseMonitorMouseMoved, Broker.Common.Types.Const.EmptyAction<Exception>()).DisposeWith(_disposables);

            Observable.FromEventPattern<Rect>(
                x => _mouseMonitor.SelectionChanged += x,
                x => _mouseMonitor.SelectionChanged -= x)
                .ObserveOnDispatcher().Subscribe(OnMouseMonitorSelectionChanged, Broker.Common.Types.Const.EmptyAction<Exception>()).DisposeWith(_disposables);

            // The remove handler here also disposes the monitor, so tearing down the subscriptions
            // ends the monitor's life as well.
            Observable.FromEventPattern<AreaSelection>(
                x => _mouseMonitor.ZoomToSelection += x,
                x => { _mouseMonitor.ZoomToSelection -= x; _mouseMonitor.Dispose(); })
                .ObserveOnDispatcher().Subscribe(OnMouseMonitorZoomToSelection, Broker.Common.Types.Const.EmptyAction<Exception>()).DisposeWith(_disposables);
        }

        /// <summary>
        /// A left click can follow a context menu that has just closed; this handler decides
        /// whether that close consumes the click or the click is acted on.
        /// </summary>
        private void OnMouseMonitorLeftClick(System.Reactive.EventPattern<ClickPoint> pattern)
        {
            // Re-queued at Input priority rather than run inline, so dispatcher work already
            // queued at higher priority runs before the state check below.
            Dispatcher.BeginInvoke(new System.Action(() =>
            {
                // Example: the user dismisses a menu by clicking away, so Closed set
                // IgnoreNextClick and no item set MenuItemClicked, and the click is swallowed. If
                // Track or Activate DPTZ was chosen, MenuItemClicked is true and the click takes
                // the normal path.
                if (_contextState.IgnoreNextClick && !_contextState.MenuItemClicked)
                {
                    // Reset the state.
                    _contextState.Reset();                    
                    return;
                }

                // Reset runs on both paths, once per left click.
                _contextState.Reset();

                OnMouseMonitorLeftClickImpl(pattern);

            }), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void OnMouseMonitorLeftClickImpl(System.Reactive.EventPattern<ClickPoint> pattern)
        {
            // If we get clicked somewhere outside of the frozen twin, dissolve it
            var frozenTwin = FrozenTwin;
            if (frozenTwin.IsValid())
            {
                // The monitor reports a normalized point plus the surface size; converting gives
                // the pixel position that Contains expects.
                var mousePos = pattern.EventArgs.NormalizedPoint.NormalizedToAbsolute(pattern.EventArgs.AbsoluteSize);

                if (!frozenTwin.Contains(mousePos, pattern.EventArgs.AbsoluteSize))
                {
                    RemoveFrozenTwin();
                }
            }

            // Runs after the twin check, so a click outside the twin both dissolves it and
            // centers; the ClickPoint is the parameter for both CanExecute and Execute.
            if (ClickToCenter?.CanExecute(pattern.EventArgs) ?? false)
            {
                ClickToCenter.Execute(pattern.EventArgs);
            }
        }

        /// <summary>
        /// Disposing clears the owner's HasFrozenTwin flag before the property is emptied.
        /// </summary>
        private void RemoveFrozenTwin()
        {
            FrozenTwin?.Dispose();
            FrozenTwin = null;
        }

        private void SetFrozenTwin(FrozenRectDrawingItem frozenTwin)
        {
            // Removing first keeps at most one twin and clears the old owner's flag.
            RemoveFrozenTwin();

            FrozenTwin = frozenTwin;
        }

        /// <summary>
        /// The twin's menu takes precedence; the canvas menu is tried only when no twin menu
        /// opened.
        /// </summary>
        private void OnMouseMonitorRightClick(System.Reactive.EventPattern<ClickPoint> pattern)
        {
            if (TryOpenContextMenuForFrozenTwin(pattern.EventArgs))
            {                
                return;
            }
            TryOpenContextMenuForCanvas(pattern.EventArgs);
        }

        /// <summary>
        /// Clears both menus so a menu from an earlier right click is not left attached.
        /// </summary>
        private void RemoveContextMenus()
        {
            MainCanvas.ContextMenu = null;
            FrozenTwinRect.ContextMenu = null;
        }

        /// <summary>
        /// Opens the Track menu only when a twin exists, the click lands on a Rectangle in
        /// FrozenTwinCanvas, and an item was added; any failure clears both menus and returns
        /// false.
        /// </summary>
        private bool TryOpenContextMenuForFrozenTwin(ClickPoint clickPoint)
        {
            var frozenTwin = FrozenTwin;
            if (!frozenTwin.IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            var mousePos = clickPoint.NormalizedPoint.NormalizedToAbsolute(clickPoint.AbsoluteSize);

            if (!Types.Const.FindChildAt<Rectangle>(FrozenTwinCanvas, mousePos).IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            // Fill the context menu.
            var contextMenu = new ContextMenu();
            TryAddTrackMenuItem(contextMenu, frozenTwin);
            if (contextMenu.Items.Count == 0)
            {
                RemoveContextMenus();
                return false;
            }

            // Marks the next left click to be ignored, so the click that closes the menu is not
            // also treated as a surface click.
            contextMenu.Closed += (s, e) => { _contextState.IgnoreNextClick = true; };

            contextMenu.PlacementTarget = FrozenTwinRect;
            contextMenu.IsOpen = true;
            // The menu is opened directly, then attached so it stays reachable through
            // FrozenTwinRect until RemoveContextMenus clears it.
            FrozenTwinRect.ContextMenu = contextMenu;
            return true;
        }

        /// <summary>
        /// Adds Track only if TrackItem exists and can execute for the twin's Id; otherwise the
        /// menu stays empty and the caller gives up.
        /// </summary>
        private void TryAddTrackMenuItem(ContextMenu menu, ShapeItem frozenTwin)
        {
            if (!frozenTwin.IsValid())
            {
                return;
            }

            if (!TrackItem.IsValid())
            {
                return;
            }

            if (!TrackItem.CanExecute(frozenTwin.Id))
            {
                return;
            }

            var menuItem = new MenuItem
            {
                Header = Strings.Track,
                Command = new DelegateCommand(() =>
                {
                    // Set before executing so the left-click handler lets the following click
                    // through; the twin is removed before TrackItem runs with its Id.
                    _contextState.MenuItemClicked = true;
                    RemoveFrozenTwin();
                    TrackItem.Execute(frozenTwin.Id);
                })
            };
            menu.Items.Add(menuItem);
        }

        /// <summary>
        /// The canvas menu holds only Activate DPTZ; with no item it clears menus and reports
        /// false.
        /// </summary>
        private bool TryOpenContextMenuForCanvas(ClickPoint clickPoint)
        {            
            // Fill the context menu.
            var contextMenu = new ContextMenu();
            TryAddActivateDptzMenuItem(contextMenu, clickPoint);
            if (contextMenu.Items.Count == 0)
            {
                RemoveContextMenus();
                return false;
            }

            contextMenu.Closed += (s, e) => { _contextState.IgnoreNextClick = true; };

            contextMenu.PlacementTarget = MainCanvas;
            contextMenu.IsOpen = true;
            MainCanvas.ContextMenu = contextMenu;
            return true;
        }

        /// <summary>
        /// The same ClickPoint is passed to CanExecute and captured for Execute, so the command
        /// acts on the right-clicked spot.
        /// </summary>
        private void TryAddActivateDptzMenuItem(ContextMenu menu, ClickPoint clickPoint)
        {
            if (!ActivateDptz.IsValid())
            {
                return;
            }

            if (!ActivateDptz.CanExecute(clickPoint))
            {
                return;
            }

            var menuItem = new MenuItem
            {
                Header = Strings.ActivateDPTZ,
                Command = new DelegateCommand(() =>
                {
                    _contextState.MenuItemClicked = true;
                    ActivateDptz.Execute(clickPoint);
                })
            };
            menu.Items.Add(menuItem);
        }

        /// <summary>
        /// MouseMoved gives a point in canvas pixels, which matches MainCanvas.Size() for the
        /// Contains checks.
        /// </summary>
        private void OnMouseMonitorMouseMoved(System.Reactive.EventPattern<Point> pattern)
        {
            var mousePos = pattern.EventArgs;
            var frozenTwin = FrozenTwin;

            var canvasSize = MainCanvas.Size();

            // Keeps the twin while the pointer stays inside it; otherwise it is dropped and a new
            // shape under the pointer is looked for.
            if (frozenTwin.IsValid() && frozenTwin.Contains(mousePos, canvasSize))
            {
                return;
            }

            RemoveFrozenTwin();

            // Check if our current mouse position in any shape
            if (!ShapesItemsControl.TryFindItem<RectShapeItem>(x => x.Contains(mousePos, canvasSize), out var shapeItem))
            {
                return;
            }

            // Only rectangle drawing items can be twinned; other shape types leave the surface
            // without a twin.
            var rectItem = shapeItem as RectDrawingItem;
            if (rectItem == null)
            {
                return;
            }

            var newFrozenTwin = new FrozenRectDrawingItem(shapeItem.Id, rectItem);
            SetFrozenTwin(newFrozenTwin);
        }

        /// <summary>
        /// Places the rubber-band rectangle at the selection bounds; thickness 2 shows it, and the
        /// mouse-up and mouse-leave handlers hide it again with thickness 0.
        /// </summary>
        private void OnMouseMonitorSelectionChanged(System.Reactive.EventPattern<Rect> pattern)
        {
            Canvas.SetLeft(selectionRect, pattern.EventArgs.X);
            Canvas.SetTop(selectionRect, pattern.EventArgs.Y);
            selectionRect.Width = pattern.EventArgs.Width;
            selectionRect.Height = pattern.EventArgs.Height;
            selectionRect.StrokeThickness = 2;
        }

        private void OnMouseMonitorZoomToSelection(System.Reactive.EventPattern<AreaSelection> pattern)
        {
            if (ZoomToSelection?.CanExecute(pattern.EventArgs) ?? false)
            {
                ZoomToSelection.Execute(pattern.EventArgs);
            }
        }

        /// <summary>
        /// The XAML mouse handlers forward to the monitor, which raises the events subscribed in
        /// RegisterMouseMonitor.
        /// </summary>
        private void OnLeftMouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseMonitor.OnLeftMouseDown(sender, e);
        }

        private void OnLeftMouseUp(object sender, MouseButtonEventArgs e)
        {
            selectionRect.StrokeThickness = 0;
            _mouseMonitor.OnLeftMouseUp(sender, e);
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            selectionRect.StrokeThickness = 0;

            _mouseMonitor.OnMouseLeave(sender, e);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {            
            _mouseMonitor.OnMouseMove(sender, e);            
        }

        /// <summary>
        /// Forwards to the monitor and marks the event handled only when a menu would get an item;
        /// otherwise the event keeps routing.
        /// </summary>
        private void OnRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            var mousePos = e.GetPosition(MainCanvas);
            if (!mousePos.IsValid())
            {
                return;
            }
            if (ShouldHandleRightButtonUp(mousePos))
            {                
                _mouseMonitor.OnRightButtonUp(sender, e);                
                e.Handled = true;
            }
        }

        /// <summary>
        /// Mirrors the checks made when building the twin and canvas menus, so the monitor's right
        /// click fires only when a menu can open; failed checks also clear menus.
        /// </summary>
        private bool ShouldHandleRightButtonUp(Point mousePos)
        {
            if (ShouldHandleRightButtonUpForFrozenTwin(mousePos))
            {
                return true;
            }
            if (ShouldHandleRightButtonUpForCanvas(mousePos))
            {
                return true;
            }            
            return false;
        }

        private bool ShouldHandleRightButtonUpForFrozenTwin(Point mousePos)
        {
            var frozenTwin = FrozenTwin;
            if (!frozenTwin.IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            if (!TrackItem.IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            if (!TrackItem.CanExecute(frozenTwin.Id))
            {
                RemoveContextMenus();
                return false;
            }

            if (!Types.Const.FindChildAt<Rectangle>(FrozenTwinCanvas, mousePos).IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            return true;
        }

        private bool ShouldHandleRightButtonUpForCanvas(Point mousePos)
        {                        
            if (!ActivateDptz.IsValid())
            {
                RemoveContextMenus();
                return false;
            }

            // Allow at least a DPTZ
            var clickPoint = _mouseMonitor.CreateClickPoint(mousePos);
            if (!ActivateDptz.CanExecute(clickPoint))
            {
                RemoveContextMenus();
                return false;
            }
            return true;
        }
    }
}
