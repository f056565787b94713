/*
 * View model for adding or editing a rule template. It hosts the drawing control in its
 * placeholder, loads a firmware-specific sub-view into a child region, and enables saving for a
 * unique rule name unless a forced value overrides that check. The sub-region manager arrives
 * through SetSubRegionCmd, and LoadFirmwareRegion and Destroy depend on it afterwards. Save
 * publishes SaveRuleRequestEvent, and the completion handler returns to the dashboard.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows;
using System.Windows.Markup;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using Broker.Ui.Events;
using Broker.Ui.Extensions;
using Broker.Ui.Rules;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.Ui.ViewModels;

/// <summary>
/// Model for the AddEditTemplateView
/// </summary>
internal class AddEditTemplateViewModel : BaseAddEditViewModel
{
    #region Constructors

    public AddEditTemplateViewModel(ILogger<AddEditTemplateViewModel> logger)
    {
        _logger = logger;
        SetSubRegionCmd = new DelegateCommand<IRegionManager>(OnSetSubRegion);
        CancelCmd = new DelegateCommand(OnCancel);
        SaveCmd = new DelegateCommand(OnSave, OnCanSave);
    }

    #endregion

    #region Private Members

    protected override void RaiseCanExecuteChanged()
    {
        base.RaiseCanExecuteChanged();
        SetSubRegionCmd.RaiseCanExecuteChanged();
        CancelCmd.RaiseCanExecuteChanged();
        SaveCmd.RaiseCanExecuteChanged();
    }

    public override void Destroy()
    {
        // Requires SetSubRegionCmd to have run first, as _subRegion is only set there.
        _subRegion.Regions.RemoveAllViews();
        _subRegion = null;
        base.Destroy();
    }

    protected override void OnRuleItemNameChanged(string newName)
    {
        base.OnRuleItemNameChanged(newName);
        // Stores the new name for OnCanSave, then refreshes every command so Save reflects it.
        _currentRuleName = newName;
        RaiseCanExecuteChanged();
    }

    private void OnSetSubRegion(IRegionManager regionManager)
    {
        _subRegion = regionManager;
    }

    protected override void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
    {
        base.OnSaveRuleRequestCompleted(completedArgs);
        // Navigates back after the base handler, whatever success or error completedArgs reports.
        RegionManager.RequestNavigate("MainRegion", "DashboardView");
    }

    protected override void OnIxsarioPlaceholderLoaded(IAddChild ixsarioPlaceholder)
    {
        base.OnIxsarioPlaceholderLoaded(ixsarioPlaceholder);
        // The control becomes editable before it is moved into this view's placeholder;
        // OnNavigatedFrom sets it back to read-only with all overlays shown.
        _ixsarioControl.IsReadonly = false;
        (_ixsarioPlaceholder as DependencyObject).ReplaceChild(_ixsarioControl as FrameworkElement);
        LoadFirmwareRegion();
    }

    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
        _ixsarioControl.IsReadonly = true;
        _ixsarioControl.ControlModel.ShowOverlayItems(OverlayItems.All); 
        base.OnNavigatedFrom(navigationContext);
    }

    private void LoadFirmwareRegion()
    {
        var firmwareViewName = GetFirmwareView();
        if (!firmwareViewName.IsValid()) return;

        // _navParams is forwarded so the firmware sub-view receives the same navigation
        // parameters.
        _subRegion.RequestNavigate("AddEditFirmwareRegion", firmwareViewName, 
            _navParams.GetNavParams());
    }

    private string GetFirmwareView()
    {
        // Firmware bases other than Welneria and Unity throw NotImplementedException, so loading
        // the sub-view fails for them.
        return _firmware.FirmwareBase switch
        {
            FirmwareBase.Welneria => "AddEditWelneriaView",
            FirmwareBase.Unity => "AddEditUnityView",
            _ => throw new NotImplementedException()
        };
    }

    private void OnCancel()
    {
        RegionManager.RequestNavigate("MainRegion", "DashboardView");
    }

    private bool OnCanSave()
    {
        // A forced value from OnForceCanSave overrides the name check; AddEditUnityViewModel
        // publishes false when a rule type is at capacity and null to clear it.
        if (_forceCanSave.HasValue)
            return _forceCanSave.Value;

        var saveIsOk = false;
        // Example: with the name " Door " and another item named "door", trimming and
        // case-insensitive comparison find a clash and Save stays disabled. The selected item is
        // excluded, so its own name never counts as a clash.
        if (_currentRuleName.IsValid())
        {
            var selectedRuleItem = SelectedRuleItem;
            if (selectedRuleItem.IsValid())
                // If the name of the selected rule is ok, then ensure that there are no
                // other RuleItems with the same name
                saveIsOk = !RuleItems
                    .Where(x => !ReferenceEquals(x, selectedRuleItem))
                    .Any(x => x.Name.Trim().InsensitiveEquals(_currentRuleName.Trim()));
        }

        return saveIsOk;
    }

    private void OnSave()
    {
        Aggregator.GetEvent<SaveRuleRequestEvent>().Publish(SelectedRuleItem);
    }

    protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
    {
        base.OnAddEditRuleItemChanged(ruleItem);
        // The item set here is the one OnSave publishes.
        SelectedRuleItem = ruleItem;
        RaisePropertyChanged(nameof(SelectedRuleItem));
    }

    protected override void OnForceCanSave(bool? canSave)
    {
        base.OnForceCanSave(canSave);
        // null removes the override so OnCanSave falls back to the name check;
        // RaiseCanExecuteChanged then refreshes Save.
        _forceCanSave = canSave;
        RaiseCanExecuteChanged();
    }

    #endregion

    #region Variables

    private readonly ILogger<AddEditTemplateViewModel> _logger;
    private string _currentRuleName;
    private bool? _forceCanSave;
    protected IRegionManager _subRegion;

    #endregion

    #region Commands

    public DelegateCommand<IRegionManager> SetSubRegionCmd { get; }
    public DelegateCommand CancelCmd { get; }
    public DelegateCommand SaveCmd { get; }

    #endregion
}
