/*
 * Lists the enabled cameras from the MIP service's HALO camera set as selectable items, and
 * enables or disables alarms on their "Input Activated" hardware event. OnLoaded waits for the
 * service to report setup, with a 10-second limit, then fills the backing collection. OnUnloaded
 * clears the collection and resets all page state. An enable or disable run sets a processing flag
 * that blocks all four commands, then posts a success/failure count that clears itself 10 seconds
 * later. Filter changes and flag changes both go through RaiseCanExecuteChanged, which also
 * refreshes the sorted, filtered view.
 */
using System.ComponentModel;
using System.Windows.Data;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Services.Mip.Types;
using Milestone.Accelerator.Features.Common;
using Milestone.Accelerator.Features.Halo.Types;
using Prism.Commands;
using VideoOS.Platform.ConfigurationItems;

namespace Milestone.Accelerator.Features.Halo.ViewModels;

public class HaloMainViewModel : BaseViewModel
{
    /// <summary>
    /// Backing store for the HaloItems view. ReloadPage and OnUnloaded change it, and selection
    /// commands write IsSelected on its items.
    /// </summary>
    private readonly SafeObservableCollection<HaloItem> _haloItems;
    private readonly ILogPipeService<HaloMainViewModel> _logger;
    private readonly IMipService _mip;
    private string? _filterText;
    private bool _isDisableProcessing;
    private bool _isEnableProcessing;
    private string? _processMsg;
    /// <summary>
    /// Owns the pending auto-clear of ProcessMsg, so setting a new message can cancel the timer
    /// left by the previous one.
    /// </summary>
    private CancellationTokenSource? _processMsgCts;

    public HaloMainViewModel(ILogPipeService<HaloMainViewModel> logger, IMipService mip)
    {
        _logger = logger;
        _mip = mip;
        _haloItems = [];
        EnableEventsCmd = new DelegateCommand(OnEnableEvents, CanEnableEvents);
        DisableEventsCmd = new DelegateCommand(OnDisableEvents, CanDisableEvents);
        SelectAllHaloItemsCmd = new DelegateCommand(OnSelectAllHaloItems, CanSelectAllHaloItems);
        DeselectAllHaloItemsCmd = new DelegateCommand(OnDeselectAllHaloItems, CanDeselectAllHaloItems);

        // The view wraps _haloItems, sorts by Name ascending, and shows only items that pass
        // HaloItemsFilter.
        HaloItems = CollectionViewSource.GetDefaultView(_haloItems);
        HaloItems.SortDescriptions.Add(new SortDescription(nameof(HaloItem.Name), ListSortDirection.Ascending));
        HaloItems.Filter = HaloItemsFilter;
    }

    public DelegateCommand EnableEventsCmd { get; }

    public DelegateCommand DisableEventsCmd { get; }

    public DelegateCommand SelectAllHaloItemsCmd { get; }

    public DelegateCommand DeselectAllHaloItemsCmd { get; }

    public ICollectionView HaloItems { get; }

    public string? FilterText
    {
        get => _filterText;
        // OnFilterText leads to HaloItems.Refresh in RaiseCanExecuteChanged, which is what
        // re-applies the filter as the text changes.
        set => SetProperty(ref _filterText, value, OnFilterText);
    }

    public string? ProcessMsg
    {
        get => _processMsg;
        set => SetProperty(ref _processMsg, value, OnProcessMsg);
    }

    public bool IsEnableProcessing
    {
        get => _isEnableProcessing;
        // Re-evaluating the commands here disables them for as long as a run is in progress.
        set => SetProperty(ref _isEnableProcessing, value, RaiseCanExecuteChanged);
    }

    public bool IsDisableProcessing
    {
        get => _isDisableProcessing;
        set => SetProperty(ref _isDisableProcessing, value, RaiseCanExecuteChanged);
    }

    public override async Task OnLoaded()
    {
        await base.OnLoaded();

        // The page is only loaded after this wait, since ReloadPage queries the service for
        // cameras.
        await TskExtensions.WaitForTruth(() => _mip.IsSetup, TimeSpan.FromSeconds(10)).IgnoreContext();
        await ReloadPage();
    }

    public override Task OnUnloaded()
    {
        _haloItems.Clear();
        FilterText = null;
        ProcessMsg = null;
        IsEnableProcessing = false;
        IsDisableProcessing = false;
        return base.OnUnloaded();
    }

    public override async Task OnActivated()
    {
        await base.OnActivated();
    }

    private void OnFilterText()
    {
        RaiseCanExecuteChanged();
    }

    private void OnProcessMsg()
    {
        // Without this cancel, an older timer could wipe a newer message. For example, if message
        // A is set and B follows 4 seconds later, A's timer is cancelled and B clears 10 seconds
        // after it was set. The null set by the timer re-enters here and starts no new timer.
        _processMsgCts?.Cancel();
        _processMsgCts?.Dispose();

        _processMsgCts = new CancellationTokenSource();
        if (ProcessMsg.IsValid())
        {
            EmptyProcessMsgShortly(_processMsgCts.Token).RunAsync();
        }
    }

    private async Task EmptyProcessMsgShortly(CancellationToken token)
    {
        try
        {
            // Cancellation from a newer message ends the delay with TaskCanceledException, which
            // is swallowed below.
            await Task.Delay(TimeSpan.FromSeconds(10), token);
            ProcessMsg = null;
        }
        catch (TaskCanceledException)
        {
            // ignored
        }
    }

    private bool HaloItemsFilter(object obj)
    {
        var ft = FilterText;
        // With no filter text every item shows. Otherwise an item shows when its Name or Address
        // contains the text, ignoring case, so "lobby" matches "Lobby Halo".
        if (!ft.IsValid()) return true;

        if (obj is not HaloItem haloItem) return false;

        return haloItem.Name.InsensitiveContains(ft) || haloItem.Address.InsensitiveContains(ft);
    }

    public override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();

        EnableEventsCmd.RaiseCanExecuteChanged();
        DisableEventsCmd.RaiseCanExecuteChanged();
        SelectAllHaloItemsCmd.RaiseCanExecuteChanged();
        DeselectAllHaloItemsCmd.RaiseCanExecuteChanged();

        // Refresh re-runs the filter and sort on the view.
        HaloItems.Refresh();
    }

    private async Task ReloadPage()
    {
        _haloItems.Clear();
        var cameras = await _mip.GetHaloCameras();
        // Disabled cameras are skipped. Address is the string form of the hardware endpoint
        // address.
        foreach (var camera in cameras.Where(x => x.CameraConfigItem.Enabled))
        {
            var haloItem = new HaloItem(camera.CameraConfigItem.Name, camera.Hardware.EndpointAddress.ToString(), camera);
            _haloItems.Add(haloItem);
        }
    }

    private void OnEnableEvents()
    {
        OnHandleEvents(true).RunAsync();
    }

    private void OnDisableEvents()
    {
        OnHandleEvents(false).RunAsync();
    }

    private async Task OnHandleEvents(bool enable)
    {
        string msg;
        ProcessMsg = null;
        if (enable)
        {
            IsEnableProcessing = true;
        }
        else
        {
            IsDisableProcessing = true;
        }

        // The selection is copied before any await, so selection changes made during the run do
        // not affect it.
        HaloItem[] selectedHaloItems = _haloItems.Where(x => x.IsSelected).ToArray();
        MinDelay minDelay = new(TimeSpan.FromSeconds(3));
        var configResult = await ConfigureEvents(enable, selectedHaloItems);
        var numSelectedHaloItems = selectedHaloItems.Length;
        // ConfigureEvents returns exactly one result per selected item, so successes are selected
        // minus failed. For example, 5 selected with 2 failed formats the message with 3 and 2.
        var numFailedHaloItems = configResult.Count(x => !x.Success);
        await minDelay.Delay();

        if (enable)
        {
            IsEnableProcessing = false;
            msg = Resources.Locales.Strings.EnableEventsFmt;
        }
        else
        {
            IsDisableProcessing = false;
            msg = Resources.Locales.Strings.DisableEventsFmt;
        }

        ProcessMsg = string.Format(msg, numSelectedHaloItems - numFailedHaloItems, numFailedHaloItems);
    }

    private void OnSelectAllHaloItems()
    {
        _haloItems.ForEach(x => x.IsSelected = true);
        RaiseCanExecuteChanged();
    }

    private void OnDeselectAllHaloItems()
    {
        _haloItems.ForEach(x => x.IsSelected = false);
        RaiseCanExecuteChanged();
    }

    private bool CanEnableEvents()
    {
        // All four commands share this rule: none may run while either an enable or a disable run
        // is in progress.
        return !IsEnableProcessing && !IsDisableProcessing;
    }

    private bool CanDisableEvents()
    {
        return !IsEnableProcessing && !IsDisableProcessing;
    }

    private bool CanSelectAllHaloItems()
    {
        return !IsEnableProcessing && !IsDisableProcessing;
    }

    private bool CanDeselectAllHaloItems()
    {
        return !IsEnableProcessing && !IsDisableProcessing;
    }

    private async Task<IEnumerable<HaloConfigResult>> ConfigureEvents(bool enable, HaloItem[] selectedHaloItems)
    {
        List<HaloConfigResult> results = [];
        foreach (var haloItem in selectedHaloItems)
        {
            bool success;
            // The result is recorded as failed before any checks, so every skip path below counts
            // the item as failed.
            HaloConfigResult haloResult = new(haloItem, false);
            results.Add(haloResult);
            if (haloItem.Camera.Hardware is not MipHardware hardware)
            {
                _logger.LogWarning($"Hardware type not found {haloItem.Name}.");
                continue;
            }

            // The item is accepted if either the driver class or the channel matches, ignoring
            // case.
            if (!hardware.DriverClass.Equals("HaloVision", StringComparison.OrdinalIgnoreCase) &&
                !hardware.Channel.Equals("HaloVision_Driver", StringComparison.OrdinalIgnoreCase))
            {
                _logger.LogWarning($"Not a halo camera {haloItem.Name}.");
                continue;
            }

            ConfigurationItem[] children;
            try
            {
                children = await hardware.Connection.GetChildrenForDeviceAsync(haloItem.Camera.CameraConfigItem);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, $"Failed to connect to {haloItem.Name}.");
                continue;
            }

            // Only device events whose single child item is "Input Activated" are configured. Each
            // configured event overwrites Success, so the item's result reflects the last matching
            // event processed.
            foreach (ConfigurationItem child in children.Where(x => x.Path.StartsWith("HardwareDeviceEvent")))
            {
                HardwareDeviceEvent hde = new(hardware.Connection, child);
                if (!hde.HardwareDeviceEventChildItems.OrEmpty().Any())
                {
                    continue;
                }

                if (hde.HardwareDeviceEventChildItems!.Count != 1)
                {
                    continue;
                }

                if (!hde.HardwareDeviceEventChildItems[0].DisplayName.Equals("Input Activated", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                MinDelay minDelay = new(TimeSpan.FromSeconds(1));
                try
                {
                    MipHardwareDeviceEventConfig config = new(hde);
                    if (enable)
                    {
                        success = await config.EnableAlarm();
                    }
                    else
                    {
                        success = await config.DisableAlarm();
                    }
                }
                catch (Exception ex)
                {
                    _logger.LogError(ex, $"Failed to enable/disable {haloItem.Name}.");
                    // An exception marks the item failed for this event, and processing moves on
                    // to the next event.
                    haloResult.Success = false;
                    continue;
                }

                await minDelay.Delay();

                _logger.LogTrace($"Enabling events for {haloItem.Name} {(success ? "succeeded" : "failed")}.");
                haloResult.Success = success;
            }
        }

        return results;
    }
}
