/*
 * Hosts the add/edit page by placing the drawing control into its placeholder and navigating the
 * firmware-specific editor into a child region. It also owns Save and Cancel. Save publishes a
 * preview event and then the save request for the selected rule item, while both the
 * save-completion handler and Cancel return the main region to the dashboard. Save is enabled only
 * when the entered name is non-empty and differs from every other rule item's name, ignoring case
 * and surrounding spaces, unless a forced value is set.
 */
using Broker.AnalyticsConfig.Controls.Ixsario;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;
using Prism.Commands;
using Prism.Regions;
using System.Linq;
using System.Windows;
using System.Windows.Markup;

// Extensions
using StringExtensions = Broker.Common.Extensions.StringExtensions;
using ObjectExtensions = Broker.Common.Extensions.ObjectExtensions;

namespace Broker.AnalyticsConfig.ViewModels
{
    internal class AddEditTemplateViewModel : BaseAddEditViewModel
    {
        #region Private Fields
        private readonly ILogPipeService<AddEditTemplateViewModel> _logger;
        private string _currentRuleName;
        /// <summary>
        /// When set, this overrides the name check in OnCanSave; null hands control back to it.
        /// </summary>
        private bool? _forceCanSave;
        #endregion // Private Fields

        #region Protected Fields
        // Regions
        protected IRegionManager _subRegion;       // not static
        #endregion // Protected Fields

        #region Constructors
        public AddEditTemplateViewModel(
            ILogPipeService<AddEditTemplateViewModel> logger)
        {
            _logger = logger;

            SetSubRegionCmd = new DelegateCommand<IRegionManager>(OnSetSubRegion);
            CancelCmd = new DelegateCommand(OnCancel);
            SaveCmd = new DelegateCommand(OnSave, OnCanSave);
        }
        #endregion // Constructors

        #region Commands
        public DelegateCommand<IRegionManager> SetSubRegionCmd { get; }
        public DelegateCommand CancelCmd { get; }
        public DelegateCommand SaveCmd { get; }
        #endregion // Commands

        #region Protected Methods
        /// <summary>
        /// Extends the base refresh so CanExecute is re-evaluated for this view model's commands,
        /// above all Save.
        /// </summary>
        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();

            // Commands
            SetSubRegionCmd.RaiseCanExecuteChanged();
            CancelCmd.RaiseCanExecuteChanged();
            SaveCmd.RaiseCanExecuteChanged();
        }
        #endregion // Protected Methods

        #region Overridden Methods
        /// <summary>
        /// Clears the views from the child region and drops the reference to it before the base
        /// teardown.
        /// </summary>
        public override void Destroy()
        {
            // Destroy regions
            _subRegion.Regions.RemoveAllViews();
            _subRegion = null;

            // Call base last
            base.Destroy();
        }

        protected override void OnRuleItemNameChanged(string newName)
        {
            base.OnRuleItemNameChanged(newName);

            // Stored so OnCanSave can compare it against the other rule items' names.
            _currentRuleName = newName;
            
            // Update can save state
            RaiseCanExecuteChanged();
        }
        #endregion // Overridden Methods

        #region Commands Handlers
        private void OnSetSubRegion(IRegionManager regionManager)
        {
            _subRegion = regionManager;
        }
        #endregion // Commands Handlers

        #region Overridden Event Handlers
        protected override void OnSaveRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnSaveRuleRequestCompleted(completedArgs);

            RegionManager.RequestNavigate(
                "MainRegion",
                nameof(Views.DashboardView));
        }

        /// <summary>
        /// Turns editing on, swaps the shared control into the placeholder, then loads the firmware
        /// editor with the current navigation parameters.
        /// </summary>
        protected override void OnIxsarioPlaceholderLoaded(IAddChild ixsarioPlaceholder)
        {
            base.OnIxsarioPlaceholderLoaded(ixsarioPlaceholder);

            _ixsarioControl.IsReadonly = false;

            // Replace child
            (_ixsarioPlaceholder as DependencyObject).ReplaceChild(_ixsarioControl as FrameworkElement);

            // Load firmware region
            LoadFirmwareRegion();
        }

        /// <summary>
        /// Leaves the shared control read-only with every overlay shown, before the base handler
        /// runs.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _ixsarioControl.IsReadonly = true;
            _ixsarioControl.ControlModel.ShowOverlayItems(OverlayItems.All);

            base.OnNavigatedFrom(navigationContext);
        }

        private void LoadFirmwareRegion()
        {
            // Determine appropriate view
            var firmwareView = GetFirmwareView();

            // Assuming the view name is not null navigate
            if (StringExtensions.IsValid(firmwareView))
            {
                _subRegion.RequestNavigate(
                    "AddEditFirmwareRegion",
                    firmwareView,
                    _navParams.GetNavParams());
            }
        }

        private void OnCancel()
        {
            RegionManager.RequestNavigate(
                "MainRegion",
                nameof(Views.DashboardView));
        }

        /// <summary>
        /// Example: with the name ' gate a ' and another item named 'Gate A', the trimmed,
        /// case-insensitive match makes Any true, so Save is disabled. The selected item is
        /// excluded so an item may keep its own name when edited; with no selected item, Save stays
        /// disabled.
        /// </summary>
        private bool OnCanSave()
        {
            if (_forceCanSave.HasValue) return _forceCanSave.Value;

            // Default to false
            var canSave = false;

            // Check for unique rule name
            var ruleName = _currentRuleName;
            if (ruleName.IsValid())
            {
                // Grab rule item if selected
                var selectedRuleItem = SelectedRuleItem;

                if (selectedRuleItem.IsValid())
                {
                    // Convert to boolean (non-existing)
                    // i.e. - !Any()
                    canSave = !(RuleItems
                        .Where(x => x != selectedRuleItem)
                        .Any(x => x.Name.Trim().InsensitiveEquals(ruleName.Trim())));
                }
            }

            // Success
            return canSave;
        }

        private void OnSave()
        {
            // The preview event is published for the same item before the save request itself.
            Aggregator.GetEvent<SaveRuleRequestPreviewEvent>().Publish(SelectedRuleItem);
            Aggregator.GetEvent<SaveRuleRequestEvent>().Publish(SelectedRuleItem);
        }

        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            base.OnAddEditRuleItemChanged(ruleItem);

            SelectedRuleItem = ruleItem;

            RaisePropertyChanged(nameof(SelectedRuleItem));
        }

        /// <summary>
        /// True or false forces Save on or off, and null restores the name check; CanExecute is
        /// refreshed at once.
        /// </summary>
        protected override void OnForceCanSave(bool? canSave)
        {
            base.OnForceCanSave(canSave);

            _forceCanSave = canSave;
            RaiseCanExecuteChanged();
        }
        #endregion // Overridden Event Handlers

        #region Helpers
        /// <summary>
        /// Maps the firmware family to the editor view name. Any family other than Unity or
        /// Welneria throws NotSupportedException, which propagates out of LoadFirmwareRegion.
        /// </summary>
        private string GetFirmwareView()
        {
            return _firmware.FirmwareBase switch
            {
                Common.Services.Onvif.Types.Primitives.FirmwareBase.Unity => nameof(Views.AddEditUnityView),
                Common.Services.Onvif.Types.Primitives.FirmwareBase.Welneria => nameof(Views.AddEditWelneriaView),
                _ => throw new System.NotSupportedException()
            };
        }
        #endregion // Helpers
    }
}
