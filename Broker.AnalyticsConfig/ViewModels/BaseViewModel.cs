/*
 * Holds the state that the rule pages share and receive through Prism navigation: the ONVIF
 * service, firmware, supported rules, Ixsario control, endpoint, selected rule item and preset,
 * and the list of rule items. OnNavigatedTo copies the navigation parameters into _navParams and
 * from there into fields and properties. Subclasses write back into _navParams before navigating
 * on. Changing the selected rule item loads its drawing model asynchronously into SelectedModel,
 * and add and delete completions keep RuleItems in step. Destroy resets the shared state after a
 * delay.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Broker.AnalyticsConfig.Collections;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Prism.Commands;
using Prism.Regions;

namespace Broker.AnalyticsConfig.ViewModels
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    internal abstract class BaseViewModel : BasicViewModel
    {
        #region Fields and Properties

        #region Fields

        protected IIxsarioControl? _ixsarioControl;
        protected IFirmware? _firmware;
        /// <summary>
        /// Kept across navigations and shared with subclasses, which set or remove keys in it
        /// before requesting the next navigation, so keys not overwritten carry over.
        /// </summary>
        protected Dictionary<string, object?> _navParams;
        protected IOnvifService? _onvif;
        /// <summary>
        /// Rule infos the camera supports; the add/edit page looks up the chosen rule type here by
        /// FQRTN.
        /// </summary>
        protected IReadOnlyList<RuleInfo>? _supportedRules;
        private OnvifEndpointInfo _onvifEndpoint;
        private IRuleItem? _selectedRuleItem;
        private IPresetItem? _selectedPreset;
        private IxsarioModel? _selectedModel;
        /// <summary>
        /// Set when the placeholder element loads; DashboardViewModel swaps the Ixsario control
        /// into it on navigation.
        /// </summary>
        protected IAddChild? _ixsarioPlaceholder;
        #endregion

        #region Properties

        public DelegateCommand<IAddChild> IxsarioPlaceholderLoadedCmd { get; }
        public DelegateCommand<IIxsarioControl> IxsarioLoadedCmd { get; }

        /// <summary>
        /// Created once and never replaced, so any view or page given this instance sees later adds
        /// and removals.
        /// </summary>
        public RuleItemCollection RuleItems { get; }

        public OnvifEndpointInfo OnvifEndpoint
        {
            get => _onvifEndpoint;
            set => SetProperty(ref _onvifEndpoint, value);
        }
    

        public IPresetItem? SelectedPreset
        {
            get => _selectedPreset;
            // SelectedPresetChanged is passed as the change callback; subclasses override it to
            // react to a new preset.
            set => SetProperty(ref _selectedPreset, value, SelectedPresetChanged);
    }
    

        public IxsarioModel? SelectedModel
        {
            get => _selectedModel;
            set => SetProperty(ref _selectedModel, value);
        }

        public IRuleItem? SelectedRuleItem
        {
            get => _selectedRuleItem;
            // SelectedRuleChanged is passed as the change callback; by default it reloads
            // SelectedModel from the new item.
            set => SetProperty(ref _selectedRuleItem, value, SelectedRuleChanged);
        }

        #endregion

        #endregion

        #region Constructor(s)

        public BaseViewModel()
        {
            _navParams = new Dictionary<string, object?>();
            RuleItems = new RuleItemCollection();

            IxsarioPlaceholderLoadedCmd = new DelegateCommand<IAddChild>(OnIxsarioPlaceholderLoaded);
            IxsarioLoadedCmd = new DelegateCommand<IIxsarioControl>(OnIxsarioLoaded);
        }

        #endregion
        
        #region Methods

        #region Protected

        protected virtual void OnIxsarioPlaceholderLoaded(IAddChild ixsarioPlaceholder)
        {
            _ixsarioPlaceholder = ixsarioPlaceholder;
        }

        protected virtual void OnIxsarioLoaded(IIxsarioControl ixsarioControl)
        {
        }

        protected virtual void SelectedPresetChanged()
        {
        }

        protected virtual void SelectedRuleChanged()
        {
            SetSelectedModelFromSelectedRule();
        }

        /// <summary>
        /// Loads the model of the item selected at call time. The await can finish after another
        /// item has been picked, so the result is dropped when SelectedRuleItem no longer refers to
        /// the same object: select A, then B before A's GetModel returns, and only B's model is
        /// shown. An item without a valid Manager sets SelectedModel to null.
        /// </summary>
        protected virtual async void SetSelectedModelFromSelectedRule()
        {
            IRuleItem? ruleItem = SelectedRuleItem;
            IxsarioModel? model = null;

            if (ruleItem.IsValid() && ruleItem.Manager.IsValid())
            {
                model = await ruleItem.Manager.GetModel(false);

                if (!ReferenceEquals(ruleItem, SelectedRuleItem))
                    return;
            }

            SelectedModel = model;
        }

        #endregion

        #region Public

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // The lookups below read _navParams after this copy. Their success flags are
            // discarded, so every field and local takes whatever its out value holds, found or
            // not.
            _navParams.SetNavParams(navigationContext.Parameters);
            
            _ = _navParams.TryGetObjectValue("OnvifServiceNp", out _onvif);
            _ = _navParams.TryGetObjectValue("FirmwareNp", out _firmware);
            _ = _navParams.TryGetObjectValue("SupportedRulesNp", out _supportedRules);
            _ = _navParams.TryGetObjectValue("IxsarioControlNp", out _ixsarioControl);
            _ = _navParams.TryGetObjectValue("OnvifEndpointNp", out OnvifEndpointInfo onvifEndpoint);
            _ = _navParams.TryGetObjectValue("RuleItemNp", out IRuleItem? selectedRuleItem);
            _ = _navParams.TryGetObjectValue("RuleItemsNp", out IReadOnlyList<IRuleItem>? ruleItems);
            _ = _navParams.TryGetObjectValue("SelectedPresetNp", out IPresetItem? selectedPreset);
            
            // The fields are filled before these properties because the change callbacks these
            // setters run may use _onvif and _firmware. For example, the dashboard's preset
            // callback refreshes a filter that calls _firmware.
            OnvifEndpoint = onvifEndpoint;
            SelectedRuleItem = selectedRuleItem;
            SelectedPreset = selectedPreset;

            // Items are taken from navigation only while the collection is empty, so returning to
            // a page that still holds its items does not add them twice.
            if (!RuleItems.Any() && ruleItems.IsValid())
                RuleItems.AddRange(ruleItems);
        }

        /// <summary>
        /// base.Destroy runs at once, but the reset waits five seconds. Being async void, the
        /// method returns to its caller at that await, so for those five seconds RuleItems, the
        /// navigation parameters and the selection keep their values. Clearing SelectedRuleItem
        /// then runs SelectedRuleChanged once more.
        /// </summary>
        public override async void Destroy()
        {
            base.Destroy();

            await Task.Delay(TimeSpan.FromSeconds(5));
            RuleItems.Clear();
            _navParams.Clear();

            IsReady = false;
            OnvifEndpoint = default;
            SelectedRuleItem = null;
            SelectedModel = null;
            _onvif = null;
            _firmware = null;
            SelectedPreset = null;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Raises the CanExecuteChanged event of the base commands and of the commands declared here.
        /// </summary>
        protected override void RaiseCanExecuteChanged()
        {
            base.RaiseCanExecuteChanged();
            IxsarioPlaceholderLoadedCmd.RaiseCanExecuteChanged();
            IxsarioLoadedCmd.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Invoked when a delete rule request has completed.
        /// </summary>
        /// <param name="completedArgs"></param>
        /// <remarks>
        /// <para>Upon a succesful request the rule item is removed from the RuleItems collection.</para>
        /// </remarks>
        protected override void OnDeleteRuleRequestCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnDeleteRuleRequestCompleted(completedArgs);

            if (completedArgs.Success)
            {
                RuleItems.Remove(completedArgs.RuleItem);
            }
        }

        /// <summary>
        /// Invoked when an add rule request has completed.
        /// </summary>
        /// <param name="completedArgs"></param>
        /// <remarks>Upon a succesful request the rule item is added to the RuleItems collection.</remarks>
        protected override void OnAddRuleCompleted(ActionCompletedArgs completedArgs)
        {
            base.OnAddRuleCompleted(completedArgs);

            if (completedArgs.Success)
            {
                RuleItems.Add(completedArgs.RuleItem);
            }
        }
        #endregion
        #endregion
    }
}
