/*
 * Hosts a view item that shows a panoramic camera and a PTZ camera, with a drawing surface sized
 * to the panoramic image. Init wires up property-change, image-display and throttled resize
 * handling, all tracked in one CompositeDisposable, and Close disposes that first before tearing
 * down the surface and both viewers. Dropping a camera onto either viewer stores it in the shared
 * manager. OnViewItemPropertyChanged reconnects each viewer to the manager's current camera.
 * Resize signals from several sources are merged so the surface is resized at most once per 500 ms
 * of quiet.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Milestone.Services.Mip.Types;
using Milestone.ClientViews.Features.PanoView.ViewModels;
using Milestone.ClientViews.Resources.Locales;
using Prism.Commands;
using VideoOS.Platform;
using VideoOS.Platform.Client;

namespace Milestone.ClientViews.Features.PanoView.Views;

/// <summary>Interaction logic for PanoControlView.xaml</summary>
internal partial class PanoControlView
{
    #region Fields
    /// <summary>
    /// The first displayed image, SizeChanged and camera drops all push into this subject to
    /// request a surface resize.
    /// </summary>
    private readonly Subject<System.Reactive.Unit> _sizeChangedSubject;
    private readonly PanoViewPluginManager _viewItemManager;
    /// <summary>
    /// This stays null until Init runs. Close dereferences it with !, so Close must follow Init.
    /// </summary>
    private          CompositeDisposable?  _disposables;
    #endregion

    public PanoControlView(PanoViewPluginManager viewItemManager)
    {
        this._viewItemManager = viewItemManager ?? throw new ArgumentNullException(nameof(viewItemManager));

        this._disposables = null;

        this._sizeChangedSubject = new Subject<System.Reactive.Unit>();

        InitializeComponent();
    }

    private PanoControlViewModel? ViewModel => this.DataContext as PanoControlViewModel;

    public override bool Maximizable => true;

    public override bool Selectable => false;

    public override bool ShowToolbar => false;

    public override void Init()
    {
        this._disposables = new CompositeDisposable();

        this.SetUpApplicationEventListeners();

        // Cameras restored by PropertiesLoaded before Init are connected here directly, by calling
        // the handler once.
        if (this._viewItemManager.PanoCamera.IsValid() || this._viewItemManager.PtzCamera.IsValid())
        {
            this.OnViewItemPropertyChanged(this, null);
        }

        // Init does not await the task that surface setup returns.
        this.DrawingSurface.Setup()
            .RunAsync();

        this.ViewModel?.LoadedCmd.ExecuteIfCan(this._viewItemManager);
    }

    public override void Close()
    {
        // Disposing first detaches every handler and the resize subscription before the viewers
        // are disconnected and closed.
        this._disposables!.Dispose();

        this.ViewModel?.UnloadedCmd.ExecuteIfCan();

        this.DrawingSurface.Teardown()
            .RunAsync();

        this.PanoViewerControl.Disconnect();
        this.PanoViewerControl.Close();

        this.PtzViewerControl.Disconnect();
        this.PtzViewerControl.Close();
    }

    private void SetUpApplicationEventListeners()
    {
        // Throttle emits only after 500 ms without a new signal, so a burst of signals produces
        // one resize. ObserveOnDispatcher runs the resize on the UI thread, where the WPF element
        // must be changed.
        this._sizeChangedSubject
            .Throttle(TimeSpan.FromMilliseconds(500))
            .ObserveOnDispatcher()
            .Subscribe(this.OnSizeChanged, Const.EmptyAction<Exception>())
            .DisposeWith(this._disposables);

        // Each += is paired with a Disposable that undoes it, so disposing _disposables detaches
        // every handler.
        this._viewItemManager.PropertyChangedEvent += this.OnViewItemPropertyChanged;
        Disposable.Create(() => { this._viewItemManager.PropertyChangedEvent -= this.OnViewItemPropertyChanged; })
            .DisposeWith(this._disposables);

        this.PanoViewerControl.ImageDisplayed += this.OnImageDisplayed;
        Disposable.Create(() => { this.PanoViewerControl.ImageDisplayed -= this.OnImageDisplayed; })
            .DisposeWith(this._disposables);
    }

    private void OnImageDisplayed(object sender, ImageDisplayedEventArgs e)
    {
        // Null args make e?.… yield null, and ?? true treats that case as an invalid size, so the
        // handler returns.
        if (!e?.WindowSize.IsValid() ?? true)
        {
            return;
        }

        // The handler unsubscribes after the first image with a valid window size, so only that
        // frame triggers a resize here; later resizes come from SizeChanged and drops.
        this.PanoViewerControl.ImageDisplayed -= this.OnImageDisplayed;
        this._sizeChangedSubject.OnNext(System.Reactive.Unit.Default);
    }

    private void OnPanoViewerRightMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (sender is not ImageViewerWpfControl container)
        {
            return;
        }

        // Outside ClientSetup mode, the right click is consumed and no menu is shown.
        if (EnvironmentManager.Instance.Mode != Mode.ClientSetup)
        {
            container.ContextMenu = null;
            e.Handled = true;
            return;
        }

        var clickPoint = e.GetPosition(container);

        // The image is centred in the control, so each offset is half the spare space. For
        // example, a width of 800 with a paint width of 600 gives xOffset 100, and clicks in those
        // side bands get no menu.
        var xOffset = (container.ActualWidth - container.PaintSize.Width) / 2;
        var yOffset = (container.ActualHeight - container.PaintSize.Height) / 2;

        var paintArea = new Rect(new Point(xOffset, yOffset), container.PaintSize);
        if (!paintArea.Contains(clickPoint))
        {
            container.ContextMenu = null;
            e.Handled = true;
            return;
        }

        var contextMenu = new ContextMenu();

        var cmdHide = new MenuItem
        {
            Header = Strings.ActivateSpaceship,
            Command = new DelegateCommand(() =>
            {
                // The check runs when the menu item is clicked, so it does nothing if no view
                // model is attached by then.
                if (this.ViewModel.IsValid())
                {
                    this.ViewModel!.HideDrawingSurface = false;
                }
            })
        };

        contextMenu.Items.Add(cmdHide);

        contextMenu.PlacementTarget = container;
        contextMenu.IsOpen = true;

        container.ContextMenu = contextMenu;

        e.Handled = true;
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        this._sizeChangedSubject.OnNext(System.Reactive.Unit.Default);
    }

    private void OnViewItemPropertyChanged(object sender, EventArgs e)
    {
        // A viewer is disconnected only if it had a camera, and reconnected only if the manager
        // holds one. A cleared camera therefore leaves that viewer disconnected with its old FQID.
        if (this.PanoViewerControl.CameraFQID.IsValid())
        {
            this.PanoViewerControl.Disconnect();
        }

        if (this._viewItemManager.PanoCamera.IsValid())
        {
            this.PanoViewerControl.CameraFQID = this._viewItemManager.PanoCamera.FQID;
            this.PanoViewerControl.Initialize();
            this.PanoViewerControl.Connect();
        }

        if (this.PtzViewerControl.CameraFQID.IsValid())
        {
            this.PtzViewerControl.Disconnect();
        }

        if (this._viewItemManager.PtzCamera.IsValid())
        {
            this.PtzViewerControl.CameraFQID = this._viewItemManager.PtzCamera.FQID;
            this.PtzViewerControl.Initialize();
            this.PtzViewerControl.Connect();
        }
    }

    private void OnSizeChanged(System.Reactive.Unit d)
    {
        // The surface is 2 larger than the panoramic paint size in each dimension; for example, a
        // 640×360 paint size gives 642×362.
        this.DrawingSurface.Width  = this.PanoViewerControl.PaintSize.Width  + 2;
        this.DrawingSurface.Height = this.PanoViewerControl.PaintSize.Height + 2;
    }

    private void OnCameraViewerDragOver(object sender, DragEventArgs e)
    {
        e.Effects = DragDropEffects.Copy;

        e.Handled = true;
    }

    private void OnPanoDrop(object sender, DragEventArgs e)
    {
        this.OnCameraViewerDrop(this.PanoViewerControl, e);
    }

    private void OnPtzDrop(object sender, DragEventArgs e)
    {
        this.OnCameraViewerDrop(this.PtzViewerControl, e);
    }

    private void OnCameraViewerDrop(ImageViewerWpfControl target, DragEventArgs e)
    {
        // The drop must carry a non-empty Guid list under the client's dragged-device format, and
        // only the first id is used. Any other payload shows a message and leaves the event
        // unhandled.
        if (e.Data.GetData("VideoOS.RemoteClient.Application.DragDrop.DraggedDeviceIdList") is not List<Guid> deviceIdList || !deviceIdList.Any())
        {
            System.Windows.Forms.MessageBox.Show("Only Dranetia OPTEPT camera models are supported for drag-and-drop in this plugin.");
            e.Handled = false;
            return;
        }

        var cameraItem = Configuration.Instance.GetItem(deviceIdList[0], Kind.Camera);
        if (!cameraItem.IsValid())
        {
            e.Handled = false;
            return;
        }

        var mipCamera = new MipCamera(cameraItem!);
        // Cameras whose hardware is not IsSpaceship are rejected with the same message as an
        // unusable payload.
        if (!mipCamera.Hardware.IsSpaceship)
        {
            System.Windows.Forms.MessageBox.Show("Only Dranetia OPTEPT camera models are supported for drag-and-drop in this plugin.");
            e.Handled = false;
            return;
        }

        // The setter persists the selection and raises CamerasChanged on the manager.
        if (target == this.PanoViewerControl)
        {
            this._viewItemManager.PanoCamera = cameraItem;
        }
        else if (target == this.PtzViewerControl)
        {
            this._viewItemManager.PtzCamera = cameraItem;
        }

        // Requests a surface resize and asks the view model to reassess overlays for the new
        // camera.
        this._sizeChangedSubject.OnNext(System.Reactive.Unit.Default);
        this.ViewModel?.ReassessOverlaysCmd.ExecuteIfCan();

        e.Handled = true;
    }
}
