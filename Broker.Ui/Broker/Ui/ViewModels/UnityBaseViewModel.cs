/*
 * Keeps an add/edit model in step with the rule item being edited. When the edited item changes,
 * or the view is navigated to, the shared Model is reset and then filled from the selected rule
 * through the UpdateModel overload for its concrete type. After that, change notifications go out
 * for every Is* flag so that bindings show the parts that belong to that rule type.
 * GetRuleItemTypeFromFriendlyName maps a display name to one of the same rule types, and Destroy
 * resets the model before base teardown.
 */
using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Unity;
using Prism.Regions;
using System;

namespace Broker.Ui.ViewModels
{
    /// <summary>
    /// Twenty rule types are handled here, each in four places: a case in LoadConcreteRule, a case
    /// in GetRuleItemTypeFromFriendlyName, an Is* property, and a line in RaisePropertiesChanged. A
    /// type that is missing from any of these will not load, will not resolve by name, or will not
    /// update its flag in the view.
    /// </summary>
    internal abstract class UnityBaseViewModel : BaseAddEditViewModel
    {
        /// <summary>
        /// The Is* properties are computed from SelectedRuleItem and have no setters, so nothing
        /// notifies for them on its own. This method has to run after each reload, or bindings
        /// would keep the flags of the previously selected rule.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            RaisePropertyChanged(nameof(IsAudioDetector));
            RaisePropertyChanged(nameof(IsCrowdGrowthAnomaly));
            RaisePropertyChanged(nameof(IsCrowdSizeAnomaly));
            RaisePropertyChanged(nameof(IsCrowdSizeThreshold));
            RaisePropertyChanged(nameof(IsDynamicPrivacyMask));
            RaisePropertyChanged(nameof(IsObjectCrosses));
            RaisePropertyChanged(nameof(IsObjectEnters));
            RaisePropertyChanged(nameof(IsObjectLeaves));
            RaisePropertyChanged(nameof(IsObjectLoitering));
            RaisePropertyChanged(nameof(IsObjectNotPresent));
            RaisePropertyChanged(nameof(IsObjectPresentRepeated));
            RaisePropertyChanged(nameof(IsObjectPresent));
            RaisePropertyChanged(nameof(IsObjectsInAreaAutoTrack));
            RaisePropertyChanged(nameof(IsObjectStops));
            RaisePropertyChanged(nameof(IsProhibitedDirection));
            RaisePropertyChanged(nameof(IsRadiometricTemperatureChange));
            RaisePropertyChanged(nameof(IsRadiometricTemperatureThreshold));
            RaisePropertyChanged(nameof(IsSmartMotion));
            RaisePropertyChanged(nameof(IsObjectAbandoned));
            RaisePropertyChanged(nameof(IsObjectRemoved));
        }

        protected override void OnAddEditRuleItemChanged(IRuleItem ruleItem)
        {
            // Base handling runs first. SelectedRuleItem is then set before LoadConcreteRule,
            // because the type switch reads it; loading first would fill the model from the old
            // item.
            base.OnAddEditRuleItemChanged(ruleItem);
            SelectedRuleItem = ruleItem;
            LoadConcreteRule();
        }

        private void LoadConcreteRule()
        {
            // Resetting first stops values from a rule of another type from staying in the model.
            // If SelectedRuleItem is null or is none of the listed types, no case matches and the
            // model is left in its reset state.
            Model.Reset();

            // Cases are tried from top to bottom on the runtime type, and the first match wins. If
            // one listed type derived from another, the earlier case would take it.
            switch (SelectedRuleItem)
            {
                case SmartMotionRule sm:
                    // The delegate is invoked at once, so this case updates the model before the
                    // notifications below, just as the other cases do.
                    Action action = () => Model.UpdateModel(sm);
                    action();
                    break;

                case ObjectsInAreaAutoTrackRule oi:
                    Model.UpdateModel(oi);
                    break;

                case ObjectCrossesRule oc:
                    Model.UpdateModel(oc);
                    break;

                case ObjectEntersRule oe:
                    Model.UpdateModel(oe);
                    break;

                case ObjectLeavesRule ol:
                    Model.UpdateModel(ol);
                    break;

                case ObjectLoiteringRule op:
                    Model.UpdateModel(op);
                    break;

                case ObjectNotPresentRule on:
                    Model.UpdateModel(on);
                    break;

                case ObjectPresentRepeatedRule opr:
                    Model.UpdateModel(opr);
                    break;

                case ObjectPresentRule opt:
                    Model.UpdateModel(opt);
                    break;

                case ObjectStopsRule os:
                    Model.UpdateModel(os);
                    break;

                case ProhibitedDirectionRule pd:
                    Model.UpdateModel(pd);
                    break;

                case RadiometricTemperatureChangeRule rc:
                    Model.UpdateModel(rc);
                    break;

                case RadiometricTemperatureThresholdRule pt:
                    Model.UpdateModel(pt);
                    break;

                case CrowdSizeThresholdRule st:
                    Model.UpdateModel(st);
                    break;

                case CrowdGrowthAnomalyRule sa:
                    Model.UpdateModel(sa);
                    break;

                case CrowdSizeAnomalyRule gh:
                    Model.UpdateModel(gh);
                    break;

                case DynamicPrivacyMaskRule dp:
                    Model.UpdateModel(dp);
                    break;

                case AudioDetectorRule ad:
                    Model.UpdateModel(ad);
                    break;

                case ObjectAbandonedRule oa:
                    Model.UpdateModel(oa);
                    break;

                case ObjectRemovedRule orm:
                    Model.UpdateModel(orm);
                    break;
            }

            // This runs even when no case matched, so every flag is re-read and reports false
            // after a reset to an unknown or null item.
            RaisePropertiesChanged();
        }

        protected override Type GetRuleItemTypeFromFriendlyName(string friendlyName)
        {
            switch (friendlyName)
            {
                // Each guard compares the incoming name with a rule type's FriendlyName in order
                // and returns the first type that matches. A null name matches no string pattern
                // and falls through.
                case string s when s.SensitiveEquals(SmartMotionRule.FriendlyName):
                    return typeof(SmartMotionRule);

                case string s when s.SensitiveEquals(ObjectsInAreaAutoTrackRule.FriendlyName): return typeof(ObjectsInAreaAutoTrackRule);
                case string s when s.SensitiveEquals(ObjectCrossesRule.FriendlyName): return typeof(ObjectCrossesRule);
                case string s when s.SensitiveEquals(ObjectEntersRule.FriendlyName): return typeof(ObjectEntersRule);
                case string s when s.SensitiveEquals(ObjectLeavesRule.FriendlyName): return typeof(ObjectLeavesRule);
                case string s when s.SensitiveEquals(ObjectLoiteringRule.FriendlyName): return typeof(ObjectLoiteringRule);
                case string s when s.SensitiveEquals(ObjectNotPresentRule.FriendlyName): return typeof(ObjectNotPresentRule);
                case string s when s.SensitiveEquals(ObjectPresentRepeatedRule.FriendlyName): return typeof(ObjectPresentRepeatedRule);
                case string s when s.SensitiveEquals(ObjectPresentRule.FriendlyName): return typeof(ObjectPresentRule);
                case string s when s.SensitiveEquals(ObjectStopsRule.FriendlyName): return typeof(ObjectStopsRule);
                case string s when s.SensitiveEquals(ProhibitedDirectionRule.FriendlyName): return typeof(ProhibitedDirectionRule);
                case string s when s.SensitiveEquals(RadiometricTemperatureChangeRule.FriendlyName): return typeof(RadiometricTemperatureChangeRule);
                case string s when s.SensitiveEquals(RadiometricTemperatureThresholdRule.FriendlyName): return typeof(RadiometricTemperatureThresholdRule);
                case string s when s.SensitiveEquals(CrowdSizeThresholdRule.FriendlyName): return typeof(CrowdSizeThresholdRule);
                case string s when s.SensitiveEquals(CrowdGrowthAnomalyRule.FriendlyName): return typeof(CrowdGrowthAnomalyRule);
                case string s when s.SensitiveEquals(CrowdSizeAnomalyRule.FriendlyName): return typeof(CrowdSizeAnomalyRule);
                case string s when s.SensitiveEquals(DynamicPrivacyMaskRule.FriendlyName): return typeof(DynamicPrivacyMaskRule);

                case string s when s.SensitiveEquals(AudioDetectorRule.FriendlyName): return typeof(AudioDetectorRule);

                case string s when s.SensitiveEquals(ObjectAbandonedRule.FriendlyName): return typeof(ObjectAbandonedRule);
                case string s when s.SensitiveEquals(ObjectRemovedRule.FriendlyName): return typeof(ObjectRemovedRule);
            }

            // Callers get null for a name that matches no rule type here, and must handle that
            // case.
            return null;
        }

        #region Properties

        /// <summary>
        /// The model is created once and only reset, never replaced, so bindings to Model keep
        /// pointing at the same instance for the life of the view model.
        /// </summary>
        public AddEditUnityModel Model { get; } = new AddEditUnityModel();

        /// <summary>
        /// Each flag is true when SelectedRuleItem's runtime type is that rule type or derives from
        /// it. A null selection makes every flag false.
        /// </summary>
        public bool IsSmartMotion => SelectedRuleItem is SmartMotionRule;

        public bool IsObjectsInAreaAutoTrack => SelectedRuleItem is ObjectsInAreaAutoTrackRule;

        public bool IsObjectCrosses => SelectedRuleItem is ObjectCrossesRule;

        public bool IsObjectEnters => SelectedRuleItem is ObjectEntersRule;

        public bool IsObjectLeaves => SelectedRuleItem is ObjectLeavesRule;

        public bool IsObjectLoitering => SelectedRuleItem is ObjectLoiteringRule;

        public bool IsObjectNotPresent => SelectedRuleItem is ObjectNotPresentRule;

        public bool IsObjectPresentRepeated => SelectedRuleItem is ObjectPresentRepeatedRule;

        public bool IsObjectPresent => SelectedRuleItem is ObjectPresentRule;

        public bool IsObjectStops => SelectedRuleItem is ObjectStopsRule;

        public bool IsProhibitedDirection => SelectedRuleItem is ProhibitedDirectionRule;

        public bool IsRadiometricTemperatureChange => SelectedRuleItem is RadiometricTemperatureChangeRule;

        public bool IsRadiometricTemperatureThreshold => SelectedRuleItem is RadiometricTemperatureThresholdRule;

        public bool IsCrowdSizeThreshold => SelectedRuleItem is CrowdSizeThresholdRule;

        public bool IsCrowdGrowthAnomaly => SelectedRuleItem is CrowdGrowthAnomalyRule;

        public bool IsCrowdSizeAnomaly => SelectedRuleItem is CrowdSizeAnomalyRule;

        public bool IsDynamicPrivacyMask => SelectedRuleItem is DynamicPrivacyMaskRule;

        public bool IsAudioDetector => SelectedRuleItem is AudioDetectorRule;

        public bool IsObjectAbandoned => SelectedRuleItem is ObjectAbandonedRule;

        public bool IsObjectRemoved => SelectedRuleItem is ObjectRemovedRule;

        #endregion Properties

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // The reload runs after base navigation handling, so the model and flags match
            // whatever SelectedRuleItem holds when the view is shown, even without a prior
            // OnAddEditRuleItemChanged call.
            LoadConcreteRule();
        }

        public override void Destroy()
        {
            // The model is cleared before the base teardown runs.
            Model.Reset();
            base.Destroy();
        }
    }
}
