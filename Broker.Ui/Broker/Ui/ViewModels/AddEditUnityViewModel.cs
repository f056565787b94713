/*
 * Drives rule creation and saving for Unity firmware. In add mode, OnNavigatedTo fills
 * NewRuleItems with one option per supported rule that has a friendly name. Checking an option
 * first decides whether that rule type is at its instance limit; only if it is not does
 * GetConcreteRule build a rule whose first item is published as the item to edit. The limit result
 * reaches the save command through ForceCanSaveEvent. On save, the item's concrete type picks its
 * model section and manager, and completion events carry the update's outcome.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Events;
using Broker.Ui.Rules;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity;
using Broker.Ui.Rules.Unity.Types;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using Const = Broker.Ui.Rules.Types.Const;
using Broker.Ui.Extensions;

namespace Broker.Ui.ViewModels
{
    internal class AddEditUnityViewModel : UnityBaseViewModel
    {
        private readonly ILogger<AddEditUnityViewModel> _logger;
        /// <summary>
        /// Set only through SetRuleCapacityReached, which publishes the matching save override
        /// whenever it changes.
        /// </summary>
        private bool _ruleCapacityReached;

        public AddEditUnityViewModel(ILogger<AddEditUnityViewModel> logger)
        {
            _logger = logger;
        }

        public bool RuleCapacityReached
        {
            get => _ruleCapacityReached;
            set => SetProperty(ref _ruleCapacityReached, value);
        }

        protected override void OnRuleChecked(NewRuleOption newRuleOption)
        {
            base.OnRuleChecked(newRuleOption);
            // Capacity is checked before anything is built, so no rule is created for a type
            // already at its limit.
            SetRuleCapacityReached(newRuleOption);

            if (RuleCapacityReached)
                return;

            // Options with no supported entry or an unmapped rule type give null and stop here
            // without publishing.
            if (GetConcreteRule(newRuleOption) is not { } rule)
                return;

            // Only the first item of the new rule is published as the item to edit.
            if (rule.GetItems().FirstOrDefault() is not { } ruleItem)
                return;

            Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Publish(ruleItem);
        }

        private void SetRuleCapacityReached(NewRuleOption newRuleOption)
        {
            // Starts from the current flag so the comparison below can detect a change.
            var ruleCapacityReached = RuleCapacityReached;

            var supportedRuleInfo = _supportedRules.FirstOrDefault(x => x.XmlRuleType.Equals(newRuleOption.XmlName));
            // Example: with MaxInstances 2 and two ObjectCrossesRule items already present, 2 >= 2
            // marks the type full. A rule with no valid limit is never full.
            if (supportedRuleInfo?.SupportedRule.MaxInstances() is { } maxinstances && maxinstances.IsValid())
            {
                var ruleItemType = GetRuleItemTypeFromFriendlyName(newRuleOption.FriendlyName);
                // A friendly name that maps to no item type counts as full, which blocks adding
                // that rule.
                if (ruleItemType.IsValid())
                    ruleCapacityReached = RuleItems.Count(x => x.GetType() == ruleItemType) >= maxinstances;
                else
                    ruleCapacityReached = true;
            }
            else
                ruleCapacityReached = false;

            // Publishes only on a change, before updating the property. false forces Save off and
            // null lifts the override, so going from full to not full publishes null.
            if (ruleCapacityReached != RuleCapacityReached)
            {
                Aggregator.GetEvent<ForceCanSaveEvent>().Publish(!ruleCapacityReached ? null : false);
                RuleCapacityReached = ruleCapacityReached;
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);

            // New rule options are listed only when adding, not in edit mode.
            if (!IsEditMode) InitRules();
        }

        private void InitRules()
        {
            // These two rule types are never offered as new rules.
            var unableToAddRules = new[]
                { RuleInfo.RuleTypes.FieldDetector, RuleInfo.RuleTypes.LeftItem };

            var supported = _supportedRules
                .Where(x => unableToAddRules.All(xx => x.RuleType != xx)).ToArray();

            var unity = new List<NewRuleOption>();
            foreach (var supportedRule in supported)
            {
                var (_, friendlyName) =
                    Const.AllUnityRules.FirstOrDefault(x =>
                        x.Item1.Any(qn => qn.Equals(supportedRule.XmlRuleType)));
                // Invalid or already listed friendly names are skipped, so several XML types
                // sharing one name give a single option carrying the first one's XML type.
                if (!friendlyName.IsValid() || unity.Any(x => x.FriendlyName == friendlyName)) continue;

                unity.Add(new NewRuleOption(friendlyName, supportedRule.XmlRuleType));
            }

            // Options are shown sorted alphabetically by friendly name.
            NewRuleItems.AddRange(unity.OrderBy(x => x.FriendlyName));
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override async void OnSaveRuleRequest(IRuleItem ruleItem)
        {
            base.OnSaveRuleRequest(ruleItem);

            var minDelay = new MinDelay(TimeSpan.FromSeconds(1));

            (ICloneable, IRuleManager) r = ruleItem switch
            {
                AudioDetectorRule audio => (Model.AudioDetector, audio.Manager),
                CrowdGrowthAnomalyRule crowd => (Model.CrowdGrowthAnomaly, crowd.Manager),
                CrowdSizeAnomalyRule crowd => (Model.CrowdSizeAnomaly, crowd.Manager),
                CrowdSizeThresholdRule crowd => (Model.CrowdSizeThreshold, crowd.Manager),
                DynamicPrivacyMaskRule privacyMask => (Model.DynamicPrivacyMask, privacyMask.Manager),
                ObjectCrossesRule objectCrosses => (Model.ObjectCrosses, objectCrosses.Manager),
                ObjectEntersRule objectEnters => (Model.ObjectEnters, objectEnters.Manager),
                ObjectLeavesRule objectLeaves => (Model.ObjectLeaves, objectLeaves.Manager),
                ObjectLoiteringRule objectLoitering => (Model.ObjectLoitering, objectLoitering.Manager),
                ObjectNotPresentRule objectNotPresent => (Model.ObjectNotPresent, objectNotPresent.Manager),
                ObjectPresentRepeatedRule objectPresentRepeated => (Model.ObjectPresentRepeated, objectPresentRepeated.Manager),
                ObjectPresentRule objectPresent => (Model.ObjectPresent, objectPresent.Manager),
                ObjectsInAreaAutoTrackRule objectsInAreaAutoTrack => (Model.ObjectsInAreaAutoTrack, objectsInAreaAutoTrack.Manager),
                ObjectStopsRule objectStops => (Model.ObjectStops, objectStops.Manager),
                ProhibitedDirectionRule prohibitedDirection => (Model.ProhibitedDirection, prohibitedDirection.Manager),
                RadiometricTemperatureChangeRule radioTempChange => (Model.RadiometricTemperatureChange, radioTempChange.Manager),
                RadiometricTemperatureThresholdRule radioTempThreshold => (Model.RadiometricTemperatureThreshold, radioTempThreshold.Manager),
                SmartMotionRule smartMotion => (Model.SmartMotion, smartMotion.Manager),
                ObjectAbandonedRule objectAbandoned => (Model.ObjectAbandoned, objectAbandoned.Manager),
                ObjectRemovedRule objectRemoved => (Model.ObjectRemoved, objectRemoved.Manager),
                _ => (null, null)
            };

            // Item types not listed in the switch give (null, null), so nothing is updated and no
            // completion event is published. Each listed type supplies its model section and its
            // own manager.
            if (r is {Item1: { }, Item2: { }} update)
            {
                // ParentRule is assumed non-null; its MaxBounds is passed when taking the current
                // model from the drawing control.
                var currentModel = IxsarioControlModel.GetCurrentModel(ruleItem.ParentRule!.MaxBounds);
                // The third argument is true when adding and false when editing.
                var outcome = await update.Item2.Update(currentModel, update.Item1, !IsEditMode);
                // minDelay is awaited after the update and before any completion event is
                // published.
                await minDelay.Delay();

                // One args object carries the outcome's success and error to both events.
                var args = new ActionCompletedArgs(outcome.Success, ruleItem, outcome.Error);

                // AddRuleCompletedEvent goes out only when adding; SaveRuleRequestCompletedEvent
                // is published in both modes.
                if (!IsEditMode)
                    Aggregator.GetEvent<AddRuleCompletedEvent>().Publish(args);

                Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Publish(args);
            }
        }

        private IRule? GetConcreteRule(NewRuleOption newRuleOption)
        {
            // Uses the same supported-rule lookup as SetRuleCapacityReached; a missing entry falls
            // through to the final null.
            var supportedRuleInfo = _supportedRules.FirstOrDefault(x => x.XmlRuleType.Equals(newRuleOption.XmlName));

            // Every factory below receives this one argument set, built from _onvif, _firmware,
            // _recentName and SelectedPreset.
            var args = new NewRuleArgs(_onvif, _firmware, _recentName, SelectedPreset);
            return supportedRuleInfo switch
            {
                not null when supportedRuleInfo.Namespace == RuleInfo.Namespaces.Audio &&
                              supportedRuleInfo.RuleType == RuleInfo.RuleTypes.AudioDetector => UnityRules
                    .NewAudioDetectorRule(args),


                not null when supportedRuleInfo.Namespace == RuleInfo.Namespaces.Unity => supportedRuleInfo.RuleType
                    switch
                    {
                        // Unity-namespace object rules pass true; the crowd, radiometric and
                        // auto-track factories take no flag.
                        RuleInfo.RuleTypes.ObjectPresent => UnityRules.NewObjectPresentRule(args, true),
                        RuleInfo.RuleTypes.ObjectPresentRepeated => UnityRules.NewObjectPresentRepeatedRule(args, true),
                        RuleInfo.RuleTypes.ObjectNotPresent => UnityRules.NewObjectNotPresentRule(args, true),
                        RuleInfo.RuleTypes.ObjectLoitering => UnityRules.NewObjectLoiteringRule(args, true),
                        RuleInfo.RuleTypes.ObjectCrosses => UnityRules.NewObjectCrossesRule(args, true),
                        RuleInfo.RuleTypes.ObjectEnters => UnityRules.NewObjectEntersRule(args, true),
                        RuleInfo.RuleTypes.LinePassDetector => UnityRules.NewObjectLeavesRule(args, true),
                        RuleInfo.RuleTypes.ObjectStops => UnityRules.NewObjectStopsRule(args, true),
                        RuleInfo.RuleTypes.ProhibitedDirection => UnityRules.NewProhibitedDirectionRule(args, true),
                        RuleInfo.RuleTypes.CrowdSizeAnomaly => UnityRules.NewCrowdSizeAnomalyRule(args),
                        RuleInfo.RuleTypes.CrowdGrowthAnomaly => UnityRules.NewCrowdGrowthAnomalyRule(args),
                        RuleInfo.RuleTypes.CrowdSizeThreshold => UnityRules.NewCrowdSizeThresholdRule(args),
                        RuleInfo.RuleTypes.RadiometricTemperatureThreshold => UnityRules
                            .NewRadiometricTemperatureThresholdRule(args),
                        RuleInfo.RuleTypes.RadiometricTemperatureChange => UnityRules.NewRadiometricTemperatureChangeRule(args),
                        RuleInfo.RuleTypes.ObjectsAreaAutoTrack => UnityRules.NewObjectsInAreaAutoTrackRule(args),
                        _ => null
                    },

                not null when supportedRuleInfo.Namespace == RuleInfo.Namespaces.Analytics => supportedRuleInfo.RuleType
                    switch
                    {
                        // Analytics types reuse the same factories with false, and several map to
                        // one rule: CrossLineDetector and CountAggregation both build an
                        // ObjectCrossesRule, and ObjectsInsideAreaDetector builds an
                        // ObjectLeavesRule.
                        RuleInfo.RuleTypes.ObjectMotion => UnityRules.NewObjectPresentRule(args, false),
                        RuleInfo.RuleTypes.ObjectMotionRepeated => UnityRules.NewObjectPresentRepeatedRule(args, false),
                        RuleInfo.RuleTypes.ObjectMotionNot => UnityRules.NewObjectNotPresentRule(args, false),
                        RuleInfo.RuleTypes.LoiterDetector => UnityRules.NewObjectLoiteringRule(args, false),
                        RuleInfo.RuleTypes.CrossLineDetector => UnityRules.NewObjectCrossesRule(args, false),
                        RuleInfo.RuleTypes.CountAggregation => UnityRules.NewObjectCrossesRule(args, false),
                        RuleInfo.RuleTypes.CrossingLineObjectEntering => UnityRules.NewObjectEntersRule(args, false),
                        RuleInfo.RuleTypes.OccupancyDetection => UnityRules.NewObjectEntersRule(args, false),
                        RuleInfo.RuleTypes.CrossingLineObjectLeaving => UnityRules.NewObjectLeavesRule(args, false),
                        RuleInfo.RuleTypes.ObjectsInsideAreaDetector => UnityRules.NewObjectLeavesRule(args, false),
                        RuleInfo.RuleTypes.MoveInField => UnityRules.NewObjectStopsRule(args, false),
                        RuleInfo.RuleTypes.ProhibitedLineDetector => UnityRules.NewProhibitedDirectionRule(args, false),
                        RuleInfo.RuleTypes.ObjectAbandoned => UnityRules.NewObjectAbandonedRule(args),
                        RuleInfo.RuleTypes.ObjectRemoved => UnityRules.NewObjectRemovedRule(args),
                        _ => null
                    },
                _ => null
            };
        }
    }
}
