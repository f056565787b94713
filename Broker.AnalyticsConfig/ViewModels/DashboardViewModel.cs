/*
 * Runs the dashboard that lists the camera's rules for the selected PTZ preset and starts add,
 * edit and delete. The constructor starts Init without awaiting it. Init waits for the ONVIF
 * service from navigation, loads presets and then replaces an empty placeholder view with a
 * sorted, filtered view over RuleItems. Picking a preset moves the camera and refilters the list.
 * Add and edit write the selection, mode, rule items and Ixsario control into _navParams and
 * navigate to AddEditTemplateView, while delete asks for confirmation and publishes a request
 * event. Command states are requeried on selection changes and on every ItemsChanged of the
 * Ixsario control model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Resources.Languages;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Commands;
using Prism.Regions;

namespace Broker.AnalyticsConfig.ViewModels
{
    internal class DashboardViewModel : BaseViewModel
    {
        private readonly ILogPipeService<DashboardViewModel> _logger;

        public DashboardViewModel(ILogPipeService<DashboardViewModel> logger)
        {
            _logger = logger;
            _ixsarioDisposables = new CompositeDisposable();

            // An empty view stands in until Init finishes, so RuleItemsView is not null when
            // RaiseCanExecuteChanged refreshes it.
            RuleItemsView = CollectionViewSource.GetDefaultView(Enumerable.Empty<string>());
            EditCmd = new DelegateCommand(OnEdit, CanEdit);
            DeleteCmd = new DelegateCommand(OnDelete, CanDelete);
            AddCmd = new DelegateCommand(OnAdd, CanAdd);
            RefreshPresetsCmd = new DelegateCommand(OnRefreshPresets);
            // Init is not awaited; it waits up to ten seconds for _onvif, which OnNavigatedTo
            // fills, to pass IsValid.
            TskExtensions.RunAsync(Init());
        }

        public DelegateCommand EditCmd { get; }

        public DelegateCommand DeleteCmd { get; }

        public DelegateCommand AddCmd { get; }

        public DelegateCommand RefreshPresetsCmd { get; }

        public ICollectionView RuleItemsView { get; private set; }

        public bool ShowPresets
        {
            get => _showPresets;
            set => SetProperty(ref _showPresets, value, nameof(ShowPresets));
        }

        public bool PresetsFiltered
        {
            get => _presetsFiltered;
            set => SetProperty(ref _presetsFiltered, value);
        }

        public IReadOnlyList<IPresetItem> Presets
        {
            get => _presets;
            set => SetProperty(ref _presets, value, PresetsChanged, nameof(Presets));
        }

        private async Task Init()
        {
            var isOnvifValid = await TskExtensions.WaitForTruth(() => _onvif.IsValid(), TimeSpan.FromSeconds(10));
            // When the wait times out, presets are skipped, but the rule view below is still
            // built.
            if (isOnvifValid)
            {
                await ReloadPresets();
            }

            // RuleItemsView has a private setter without change notification, so the change is
            // raised by hand once the sort by Name and the filter are in place.
            RuleItemsView = CollectionViewSource.GetDefaultView(RuleItems);
            RuleItemsView.SortDescriptions.Add(new SortDescription(nameof(IRuleItem.Name), ListSortDirection.Ascending));
            RuleItemsView.Filter = RuleItemsFilter;
            RaisePropertyChanged(nameof(RuleItemsView));
        }

        /// <summary>
        /// Keeps the preset whose Token matches the current selection, otherwise the first one.
        /// With presets P1, P2, P3 and P2 selected, P2 stays; if a reloaded list lacks P2's token,
        /// P1 is chosen. A null or empty list clears the selection.
        /// </summary>
        private void PresetsChanged()
        {
            IPresetItem selectedPreset = null;
            if (Presets.IsValid() && Presets.Any())
            {
                selectedPreset = Presets.FirstOrDefault(x => x.Token == SelectedPreset?.Token) ?? Presets.First();
            }
            SelectedPreset = selectedPreset;
        }

        protected override async void SelectedPresetChanged()
        {
            // Captured before the base call and the await, so the camera is sent to the preset
            // that triggered this call even if the selection changes meanwhile.
            var selectedPreset = SelectedPreset;
            base.SelectedPresetChanged();
            if (!selectedPreset.IsValid())
            {
                return;
            }
            await selectedPreset.GoToPreset();
            // Refresh reruns RuleItemsFilter, which reads SelectedPreset, after the move has been
            // awaited.
            RuleItemsView.Refresh();
        }

        private async Task ReloadPresets()
        {
            // When presets are hidden, PresetsFiltered and Presets keep their previous values.
            ShowPresets = await _firmware.ShouldShowPresets();
            if (ShowPresets)
            {
                PresetsFiltered = _firmware.PresetsFiltered;
                Presets = await _firmware.GetPresetsWhichSupportRules();
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            if (SelectedRuleItem.IsValid())
            {
                // Loads the restored item's model through the override below, which asks GetModel
                // for true.
                SetSelectedModelFromSelectedRule();
            }
            if (_ixsarioPlaceholder.IsValid() &&
                _ixsarioControl.IsValid())
            {
                // The Ixsario control, passed between pages under IxsarioControlNp or set by
                // OnIxsarioLoaded, takes the place of the placeholder element once both are
                // present.
                DependencyObjectExtensions.ReplaceChild(_ixsarioPlaceholder as DependencyObject, _ixsarioControl as FrameworkElement);
            }
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Same stale-result guard as the base method, but the model is assigned only while the
        /// selection still refers to the same object. With no valid item or manager, the default
        /// model is assigned.
        /// </summary>
        protected override async void SetSelectedModelFromSelectedRule()
        {
            var ruleItem = SelectedRuleItem;
            var model = ruleItem.IsValid() && ruleItem.Manager.IsValid()
                ? await ruleItem.Manager.GetModel(true)
                : default;
            if (ReferenceEquals(ruleItem, SelectedRuleItem))
                SelectedModel = model;
        }

        protected override void OnIxsarioLoaded(IIxsarioControl ixsarioControl)
        {
            // Stores the control that loaded and rewires the ItemsChanged subscription to it.
            _ixsarioControl = ixsarioControl;
            MakeIxsarioSubscriptions(_ixsarioControl);
        }

        private CompositeDisposable _ixsarioDisposables;

        private void MakeIxsarioSubscriptions(IIxsarioControl ixsarioControl)
        {
            // Disposing the old set first means only the latest control is observed; a disposed
            // CompositeDisposable disposes anything added later, hence the new instance.
            _ixsarioDisposables.Dispose();
            _ixsarioDisposables = new CompositeDisposable();

            Observable
                .Create<EventArgs>(observer =>
                {
                    // The control model is read when the subscription starts, so a ControlModel
                    // replaced later is not observed; a missing model gives a sequence that never
                    // fires.
                    var controlModel = ixsarioControl?.ControlModel;
                    if (!controlModel.IsValid())
                    {
                        return Disposable.Empty;
                    }
                    EventHandler onItemsChangedCb = (s, e) => observer.OnNext(EventArgs.Empty);
                    controlModel.ItemsChanged += onItemsChangedCb;
                    // Disposing the subscription detaches the handler again.
                    return Disposable.Create(() => controlModel.ItemsChanged -= onItemsChangedCb);
                })
                .ObserveOnDispatcher()
                .Subscribe(
                    x =>
                    {
                        // Each ItemsChanged requeries the commands on the dispatcher thread, since
                        // CanEdit and CanDelete depend on HasValidShapes.
                        RaiseCanExecuteChanged();
                    },
                    e =>
                    {
                        _logger.LogWarning(e, "Error occurred while observing ItemsChanged event");
                    }
                ).DisposeWith(_ixsarioDisposables);
        }

        public override void Destroy()
        {
            // Subscriptions and the control are released before base.Destroy, which clears the
            // remaining state after its delay.
            _ixsarioDisposables.Dispose();
            _ixsarioControl?.Dispose();
            _ixsarioControl = default;
            base.Destroy();
        }

        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            EditCmd.RaiseCanExecuteChanged();
            DeleteCmd.RaiseCanExecuteChanged();
            AddCmd.RaiseCanExecuteChanged();
            // Refreshing here reapplies sort and filter whenever command states are requeried.
            RuleItemsView.Refresh();
        }

        private bool RuleItemsFilter(object ruleItemObj)
        {
            // A non-IRuleItem gives null here, which is passed to ShouldShowRuleItem unchanged.
            var ruleItem = ruleItemObj as IRuleItem;
            var preset = SelectedPreset;

            return _firmware.ShouldShowRuleItem(ruleItem, preset);
        }

        protected override void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnSaveRuleRequestCompleted(completedArgs);
            // Raised again after a save so bindings re-read the selected item, although the
            // reference itself is unchanged.
            RaisePropertyChanged(nameof(SelectedRuleItem));
        }

        protected override void SelectedRuleChanged()
        {
            base.SelectedRuleChanged();
            RaiseCanExecuteChanged();
        }

        protected override async void OnDeleteRuleRequest(IRuleItem ruleItem)
        {
            base.OnDeleteRuleRequest(ruleItem);
            // An invalid item is reported as a failed delete without calling the manager.
            var success = false;
            if (ruleItem.IsValid())
            {
                success = await ruleItem.Manager.Delete();
                if (!success)
                {
                    _logger.LogError("Failed to delete the selected rule: " + ruleItem.Name);
                }
            }
            var args = new ActionCompletedArgs(success, ruleItem, null);
            // The completion is published on success and failure alike; BaseViewModel removes the
            // item from RuleItems only on success.
            Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>().Publish(args);
        }

        /// <summary>
        /// Adding needs valid firmware without dynamic privacy mask support. Invalid firmware gives
        /// false, valid firmware with that support gives false, otherwise the result is true.
        /// </summary>
        private bool CanAdd()
        {
            bool isValid; 
            if ((isValid = _firmware.IsValid()) && _firmware.HasDynamicPrivacyMaskSupport)
            {
                return false;
            }
            return isValid;
        }

        private void OnAdd()
        {
            // Removing RuleItemNp keeps a previously edited item from reaching the add page, since
            // _navParams survives between navigations.
            _navParams.Remove("RuleItemNp");
            _navParams.Set("SelectedPresetNp", SelectedPreset);
            _navParams.Set("IsEditModeNp", false);
            // RuleItems and the Ixsario control are passed as the same instances, so the add/edit
            // page works on this page's collection and control.
            _navParams.Set("RuleItemsNp", RuleItems);
            _navParams.Set("IxsarioControlNp", _ixsarioControl);
            RegionManager.RequestNavigate("MainRegion", "AddEditTemplateView", _navParams.GetNavParams());
        }

        private bool CanEdit()
        {
            var ruleItem = SelectedRuleItem;
            var firmware = _firmware;
            var controlModel = _ixsarioControl?.ControlModel;
            var valid =
                ruleItem.IsValid() &&
                firmware.IsValid() &&
                controlModel.IsValid();
            // A rule with poly capability but no current rule cannot be edited.
            if (valid && ruleItem.Capabilities.HasPolyCapability && !ruleItem.Capabilities.PolyCapability.CurrentRule.IsValid())
            {
                return false;
            }
            // With dynamic privacy mask support the shape check is skipped; otherwise editing also
            // needs HasValidShapes.
            if(valid && firmware.HasDynamicPrivacyMaskSupport)
            {
                return true;
            }
            valid = valid && controlModel.HasValidShapes;
            return valid;
        }

        private void OnEdit()
        {
            _navParams.Set("RuleItemNp", SelectedRuleItem);
            _navParams.Set("SelectedPresetNp", SelectedPreset);
            _navParams.Set("IsEditModeNp", true);
            _navParams.Set("RuleItemsNp", RuleItems);
            _navParams.Set("IxsarioControlNp", _ixsarioControl);
            RegionManager.RequestNavigate("MainRegion", "AddEditTemplateView", _navParams.GetNavParams());
        }

        private bool CanDelete()
        {
            var ruleItem = SelectedRuleItem;
            var firmware = _firmware;
            var controlModel = _ixsarioControl?.ControlModel;

            // Deleting needs all five conditions at once, including the item's own CanDeleteRule.
            var valid =
                ruleItem.IsValid() &&
                firmware.IsValid() &&
                controlModel.IsValid() &&
                ruleItem.CanDeleteRule &&
                controlModel.HasValidShapes;
            return valid;
        }

        private void OnDelete()
        {
            // Only a Yes answer publishes the request; the delete itself is left to the handler of
            // DeleteRuleRequestEvent.
            if (MessageBox.Show(Strings.AreYouSureMsg, Strings.DeleteConfirmationTitle, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                Aggregator.GetEvent<DeleteRuleRequestEvent>().Publish(SelectedRuleItem);
            }
        }

        private void OnRefreshPresets()
        {
            // Runs the reload without awaiting it; a new preset list then reselects by token
            // through PresetsChanged.
            TskExtensions.RunAsync(ReloadPresets());
        }

        private IReadOnlyList<IPresetItem> _presets;
        private bool _presetsFiltered;
        private bool _showPresets;
    }
}
