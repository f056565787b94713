/*
 * Drives a settings panel where the operator picks a panoramic and a pan-tilt-zoom camera, storing
 * both on a plugin manager. LoadedCmd must run first: it stores the manager, subscribes to its
 * CamerasChanged event and fills the button captions. UnloadedCmd later removes that subscription.
 * Each selection command fetches cameras from the MIP service, keeps those whose hardware reports
 * IsSpaceship, and writes the pick to the manager and the matching caption.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Services.Mip.Types;
using Milestone.ClientViews.Resources.Locales;
using Prism.Commands;
using VideoOS.Platform;
using VideoOS.Platform.UI;

namespace Milestone.ClientViews.Features.PanoView.ViewModels;

internal sealed class PanoPropertiesViewModel : BaseViewModel
{
    private readonly ILogPipeService<PanoPropertiesViewModel> _logger;
    private readonly IMipService _mip;
    /// <summary>
    /// Null until OnLoaded runs, and every other handler dereferences it with the null-forgiving
    /// operator, so they rely on the load command having fired first.
    /// </summary>
    private PanoViewPluginManager? _manager;
    private string? _panoButtonName;
    private string? _ptzButtonName;

    public PanoPropertiesViewModel(ILogPipeService<PanoPropertiesViewModel> logger, IMipService mip)
    {
        _logger = logger;
        _mip = mip;
        _manager = default;
        _panoButtonName = default;
        _ptzButtonName = default;
        LoadedCmd = new DelegateCommand<PanoViewPluginManager?>(OnLoaded);
        UnloadedCmd = new DelegateCommand(OnUnloaded);
        PanoSelectedCmd = new DelegateCommand(OnPanoSelected);
        PtzSelectedCmd = new DelegateCommand(OnPtzSelected);
    }

    public DelegateCommand<PanoViewPluginManager?> LoadedCmd { get; }

    public DelegateCommand UnloadedCmd { get; }

    public DelegateCommand PanoSelectedCmd { get; }

    public DelegateCommand PtzSelectedCmd { get; }

    public string? PanoButtonName
    {
        get => _panoButtonName;
        set => SetProperty(ref _panoButtonName, value);
    }

    public string? PtzButtonName
    {
        get => _ptzButtonName;
        set => SetProperty(ref _ptzButtonName, value);
    }

    /// <summary>
    /// An invalid manager is logged and rejected with an exception before any subscription is made.
    /// Otherwise the captions are filled immediately instead of waiting for the first
    /// CamerasChanged.
    /// </summary>
    private void OnLoaded(PanoViewPluginManager? manager)
    {
        if (!manager.IsValid())
        {
            _logger.LogError("PanoViewPluginManager is null or invalid");
            throw new ArgumentNullException(nameof(manager));
        }

        _manager = manager;
        _manager.CamerasChanged += OnManagerCamerasChanged;
        SetButtonNames();
    }

    private void OnUnloaded()
    {
        _manager!.CamerasChanged -= OnManagerCamerasChanged;
    }

    private void OnManagerCamerasChanged(object? sender, EventArgs e)
    {
        SetButtonNames();
    }

    /// <summary>
    /// A camera that is not set falls back to its localized prompt, so a fresh manager shows both
    /// select titles.
    /// </summary>
    private void SetButtonNames()
    {
        PanoButtonName = _manager!.PanoCamera?.Name ?? Strings.SelectPanoramicTitle;
        PtzButtonName = _manager.PtzCamera?.Name ?? Strings.SelectPtzTitle;
    }

    private async void OnPanoSelected()
    {
        var spaceshipCameras = new List<MipCamera>();
        spaceshipCameras.AddRange((await _mip.GetDranetiaCameras()).Where(x => x.Hardware.IsSpaceship)); // Only Dranetia spaceships are supported
        // The filtered list is built before the picker opens because IsVisibleCallback compares
        // each item's FQID against it, so any item with no matching camera is hidden.
        using var pickerWindow = new ItemPickerWpfWindow
        {
            KindsFilter = [Kind.Camera],
            SelectionMode = SelectionModeOptions.AutoCloseOnSelect,
            Items = Configuration.Instance!.GetItems(),
            IsVisibleCallback = x => spaceshipCameras.Any(pc => pc.CameraItem.FQID.Equals(x.FQID))
        };

        pickerWindow.ShowDialog();
        // Closing the picker without a choice leaves both the manager and the caption unchanged.
        // Only the first selected item is used.
        if (pickerWindow.SelectedItems.IsValid() && pickerWindow.SelectedItems.Any())
        {
            _manager!.PanoCamera = pickerWindow.SelectedItems.First();
            PanoButtonName = _manager.PanoCamera.Name;
        }
    }

    /// <summary>
    /// Same flow as OnPanoSelected, but the pick goes to PtzCamera and PtzButtonName, and both
    /// roles are offered the same filtered set.
    /// </summary>
    private async void OnPtzSelected()
    {
        var spaceshipCameras = new List<MipCamera>();
        spaceshipCameras.AddRange((await _mip.GetDranetiaCameras()).Where(x => x.Hardware.IsSpaceship)); // Only Dranetia spaceships are supported
        using var pickerWindow = new ItemPickerWpfWindow
        {
            KindsFilter = [Kind.Camera],
            SelectionMode = SelectionModeOptions.AutoCloseOnSelect,
            Items = Configuration.Instance!.GetItems(),
            IsVisibleCallback = x => spaceshipCameras.Any(pc => pc.CameraItem.FQID.Equals(x.FQID))
        };

        pickerWindow.ShowDialog();
        if (pickerWindow.SelectedItems.IsValid() && pickerWindow.SelectedItems.Any())
        {
            _manager!.PtzCamera = pickerWindow.SelectedItems.First();
            PtzButtonName = _manager.PtzCamera.Name;
        }
    }
}
