/*
 * Dashboard that lists the rule items through a sorted, filtered collection view, optionally
 * alongside camera presets, and sends the user to "AddEditTemplateView" to add or edit a rule. The
 * constructor starts Init without awaiting it. Init waits for the ONVIF service, loads the
 * presets, and then swaps the empty placeholder view for one over RuleItems that the firmware
 * filters by the selected preset. Selecting a preset moves the camera and refilters the list. A
 * delete is confirmed, published as a request, carried out through the rule's manager, and
 * reported through a completion event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Events;
using Broker.Ui.Extensions;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Types.Presets;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Prism.Commands;
using Prism.Regions;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.Ui.ViewModels
{
    internal class DashboardViewModel : BaseViewModel
    {
        private readonly ILogger<DashboardViewModel> _logger;
        private IReadOnlyList<IPresetItem> _presets;
        private bool _presetsFiltered;
        private bool _showPresets;

        public DashboardViewModel(ILogger<DashboardViewModel> logger)
        {
            _logger = logger;

            // This placeholder over an empty sequence gives bindings and the Refresh call in
            // RaiseCanExecuteChanged a non-null view until Init replaces it.
            RuleItemsView = CollectionViewSource.GetDefaultView(Enumerable.Empty<string>());

            EditCmd = new DelegateCommand(OnEdit, CanEdit);
            DeleteCmd = new DelegateCommand(OnDelete, CanDelete);
            AddCmd = new DelegateCommand(OnAdd, CanAdd);
            RefreshPresetsCmd = new DelegateCommand(OnRefreshPresets);

            // The constructor returns at once, and Init continues in the background.
            Init().RunAsync();
        }

        public DelegateCommand EditCmd { get; }

        public DelegateCommand DeleteCmd { get; }

        public DelegateCommand AddCmd { get; }

        public DelegateCommand RefreshPresetsCmd { get; }

        public ICollectionView RuleItemsView { get; private set; }

        public bool ShowPresets
        {
            get => _showPresets;
            set => SetProperty(ref _showPresets, value);
        }

        public bool PresetsFiltered
        {
            get => _presetsFiltered;
            set => SetProperty(ref _presetsFiltered, value);
        }

        public IReadOnlyList<IPresetItem> Presets
        {
            get => _presets;
            set => SetProperty(ref _presets, value, PresetsChanged);
        }

        private async Task Init()
        {
            // Give the onvif instance some time to complete initialization.
            var isReady = await TskExtensions.WaitForTruth(() => _onvif.IsValid(), TimeSpan.FromSeconds(10));
            // If the wait gives false, presets are not loaded, but the rule view below is still
            // set up.
            if (isReady)
                await ReloadPresets();

            RuleItemsView = CollectionViewSource.GetDefaultView(RuleItems);

            RuleItemsView.SortDescriptions.Add(new SortDescription(nameof(IRuleItem.Name),
                ListSortDirection.Ascending));
            RuleItemsView.Filter = RuleItemsFilter;

            // RuleItemsView has a plain private setter, so the binding is told about the swapped
            // view here.
            RaisePropertyChanged(nameof(RuleItemsView));
        }

        private void PresetsChanged()
        {
            // After a reload, the preset whose token matches the current selection is kept,
            // otherwise the first preset is used. An empty or invalid list selects nothing.
            IPresetItem presetItem = null;
            if (Presets.IsValid() && Presets.Any())
            {
                presetItem = Presets.FirstOrDefault(x => x.Token == SelectedPreset?.Token) ?? Presets.First();
            }

            SelectedPreset = presetItem;
        }

        protected override async void SelectedPresetChanged()
        {
            // The preset is read before the base call and the await, so the camera moves to the
            // preset that triggered this change.
            var presetItem = SelectedPreset;

            base.SelectedPresetChanged();

            if (!presetItem.IsValid())
                return;

            await presetItem.GoToPreset();

            // The filter depends on the selected preset, so the view is refreshed once the camera
            // has moved.
            RuleItemsView.Refresh();
        }

        private async Task ReloadPresets()
        {
            // When presets are hidden, Presets and PresetsFiltered keep their previous values.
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

            // The base setter skips the load when the same rule comes back from the edit view, so
            // the model is loaded again here.
            if (SelectedRuleItem.IsValid())
                SetSelectedModelFromSelectedRule();

            // The shared analysis control is moved into this view's placeholder when both exist.
            if (_ixsarioPlaceholder.IsValid() && _ixsarioControl.IsValid())
                (_ixsarioPlaceholder as DependencyObject)?.ReplaceChild(_ixsarioControl as FrameworkElement);

            RaiseCanExecuteChangedOnStartup().RunAsync();
        }

        private async Task RaiseCanExecuteChangedOnStartup()
        {
            RaiseCanExecuteChanged();

            // The 7 extra passes, 500 ms apart, give 8 refreshes in total over about 3.5 seconds.
            for (var i = 0; i < 7; i++)
            {
                // As we're trying to execute this method on startup, once or twice, the shapes are not fully loaded just
                // yet. Executing again allows the shapes to load and in turn enable the correct bindings.

                await Task.Delay(TimeSpan.FromMilliseconds(500));

                RaiseCanExecuteChanged();
            }
        }

        protected override async void
            SetSelectedModelFromSelectedRule()
        {
            var ruleItem = SelectedRuleItem;
            // This works like the base version but passes true to GetModel, and it uses the same
            // check for a stale selection.
            var model = ruleItem.IsValid() && ruleItem.Manager.IsValid()
                ? await ruleItem.Manager.GetModel(true)
                : null;
            if (ReferenceEquals(ruleItem, SelectedRuleItem))
                SelectedModel = model;
        }

        protected override void OnIxsarioLoaded(IIxsarioControl ixsarioControl) =>
            _ixsarioControl = ixsarioControl;

        public override void Destroy()
        {
            // The control is disposed and released here, before the base cleanup, which does not
            // touch it.
            _ixsarioControl?.Dispose();
            _ixsarioControl = null;

            base.Destroy();
        }

        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            EditCmd.RaiseCanExecuteChanged();
            DeleteCmd.RaiseCanExecuteChanged();
            AddCmd.RaiseCanExecuteChanged();
            // Refreshing here re-runs the filter whenever command states are re-evaluated,
            // including during the startup passes.
            RuleItemsView.Refresh();
        }

        private bool RuleItemsFilter(object ruleItemObj) =>
            _firmware.ShouldShowRuleItem(ruleItemObj as IRuleItem, SelectedPreset);

        protected override void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnSaveRuleRequestCompleted(completedArgs);

            // The same rule reference is raised again so bindings re-read its saved values.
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

            var success = false;
            if (ruleItem.IsValid())
            {
                success = await ruleItem.Manager.Delete();

                if (!success)
                    _logger.LogError("Failed to delete the selected rule: {Rule}", ruleItem.Name);
            }

            // Completion is published even when nothing was deleted. In that case Success is
            // false, so the rule stays in the list.
            var deleteRuleCompletedArgs = new ActionCompletedArgs(success, ruleItem, null);

            Aggregator.GetEvent<DeleteRuleRequestCompletedEvent>().Publish(deleteRuleCompletedArgs);
        }

        private bool CanAdd()
        {
            var firmware = _firmware;
            var isValid = firmware.IsValid();

            // Firmware with dynamic privacy mask support never allows adding a rule.
            if (isValid && firmware.HasDynamicPrivacyMaskSupport)
                return false;

            return isValid;
        }

        private void OnAdd()
        {
            // Clears any rule left from an earlier edit, so the template view opens empty.
            _navParams.Remove("RuleItemNp");
            // nameof(SelectedPreset) + "Np" gives "SelectedPresetNp", the key that
            // BaseViewModel.OnNavigatedTo reads.
            _navParams.Set(nameof(SelectedPreset) + "Np", SelectedPreset);
            _navParams.Set("IsEditModeNp", false);
            _navParams.Set("RuleItemsNp", RuleItems);
            _navParams.Set("IxsarioControlNp", _ixsarioControl);
            RegionManager.RequestNavigate("MainRegion", "AddEditTemplateView", _navParams.GetNavParams());
        }

        private bool CanEdit()
        {
            var ruleItem = SelectedRuleItem;
            var firmware = _firmware;
            var ixsarioModel = _ixsarioControl?.ControlModel;
            var isValid = ruleItem.IsValid() && firmware.IsValid() && ixsarioModel.IsValid();

            // With dynamic privacy mask support, editing skips the valid-shapes requirement that
            // applies otherwise.
            if (isValid && firmware.HasDynamicPrivacyMaskSupport)
                return true;

            isValid = isValid && ixsarioModel.HasValidShapes;

            return isValid;
        }

        private void OnEdit()
        {
            _navParams.Set("RuleItemNp", SelectedRuleItem);
            _navParams.Set(nameof(SelectedPreset) + "Np", SelectedPreset);
            _navParams.Set("IsEditModeNp", true);
            _navParams.Set("RuleItemsNp", RuleItems);
            _navParams.Set("IxsarioControlNp", _ixsarioControl);
            RegionManager.RequestNavigate("MainRegion", "AddEditTemplateView", _navParams.GetNavParams());
        }

        private bool CanDelete() =>
            SelectedRuleItem.IsValid() && _firmware.IsValid() && _ixsarioControl?.ControlModel.IsValid() == true &&
            SelectedRuleItem.CanDeleteRule && _ixsarioControl.ControlModel.HasValidShapes;

        private void OnDelete()
        {
            if (MessageBox.Show(Strings.AreYouSureMsg, Strings.DeleteConfirmationTitle, MessageBoxButton.YesNo) ==
                MessageBoxResult.Yes)
            {
                // Only a Yes answer publishes the request, and the deletion itself happens in
                // OnDeleteRuleRequest.
                Aggregator.GetEvent<DeleteRuleRequestEvent>().Publish(SelectedRuleItem);
            }
        }

        /// <summary>
        /// Reloading replaces Presets, and PresetsChanged then reselects a preset.
        /// </summary>
        private void OnRefreshPresets() => ReloadPresets().RunAsync();
    }
}
