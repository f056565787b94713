/*
 * Drives adding and editing the three rule kinds of one family. Checking a rule name builds a new
 * rule and publishes its first item as the item being edited. A save request may first move a
 * newly added item under an existing rule on the same PtzPreset. It then copies the form Model
 * into the concrete item and sends the current overlay geometry through that item's manager.
 * Finally it publishes completion events. The overlay control model is captured in OnNavigatedTo
 * and dropped in Destroy, so direction changes and saves rely on it only between those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Types;

using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;

using Broker.Ui.Events;
using Broker.Ui.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules.Dranetia;
using Broker.Ui.Rules.Dranetia.Types;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Ui.ViewModels
{
    internal class AddEditDranetiaViewModel : DranetiaBaseViewModel
    {
        /// <summary>
        /// Taken from the base IxsarioControlModel during navigation and set to null in Destroy;
        /// OnDirectionTypeChanged and OnSaveRuleRequest both dereference it.
        /// </summary>
        private IIxsarioControlModel _ixsarioControlModel;

        public DelegateCommand<string> RuleCheckedCmd { get; }
        public DelegateCommand DirectionTypeChangedCmd { get; }

        /// <summary>
        /// Display names offered for selection; OnRuleChecked compares the checked string against
        /// these same FriendlyName values, so the two lists must stay in step.
        /// </summary>
        public List<string> Rules { get; }

        #region Instance constructor
        public AddEditDranetiaViewModel()
        {
            RuleCheckedCmd = new DelegateCommand<string>(OnRuleChecked);
            DirectionTypeChangedCmd = new DelegateCommand(OnDirectionTypeChanged);

            Rules = new()
            {
                DetectionZone.FriendlyName,
                WrongWayZone.FriendlyName,
                ObjectLineCounter.FriendlyName
            };
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Maps a checked display name to its rule factory. A name that matches none leaves rule
        /// null, and nothing is published. Only the first item of the new rule is published.
        /// </summary>
        private void OnRuleChecked(string ruleItemName)
        {
            // Create new Rule and publish its first item
            NewRuleArgs newRuleArgs = new(_onvif, _firmware, _recentName, SelectedPreset);
            IRule? rule = null;

            if (ruleItemName == DetectionZone.FriendlyName)
            {
                rule = DranetiaRules.NewObjectInZoneRule(newRuleArgs);
            }
            else if (ruleItemName == WrongWayZone.FriendlyName)
            {
                rule = DranetiaRules.NewWrongWayZoneRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectLineCounter.FriendlyName)
            {
                rule = DranetiaRules.NewObjectLineCounterRule(newRuleArgs);
            }

            if(rule.IsValid())
            {
                IRuleItem? ruleItem = rule!.GetItems().FirstOrDefault();
                if (ruleItem.IsValid())
                {
                    Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Publish(ruleItem!);
                }
            }
        }

        /// <summary>
        /// Only line counter items carry a beam direction, so other selections are ignored. Model
        /// and LineCounterModel are dereferenced with !, so both must be populated whenever a line
        /// counter is selected.
        /// </summary>
        private async void OnDirectionTypeChanged()
        {
            if (SelectedRuleItem is ObjectLineCounter)
            {
                await _ixsarioControlModel.UpdateBeamDirectionType(Model!.LineCounterModel!.Type.GetBeamDirection());
            }
        }
        #endregion

        #region Override methods
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Read after base.OnNavigatedTo has run; that call also reloads the selected item into
            // Model.
            _ixsarioControlModel = IxsarioControlModel;
        }

        public override void Destroy()
        {
            // Cleared before base.Destroy, which then resets Model.
            _ixsarioControlModel = null!;
            base.Destroy();
        }

        /// <summary>
        /// Save flow: base handling runs first. Each known item type is then possibly re-parented
        /// (adds only), filled from Model, and asked for its manager. An item of an unlisted type
        /// leaves manager null, so nothing is sent and no event is published.
        /// </summary>
        protected override async void OnSaveRuleRequest(IRuleItem ruleItem)
        {
            base.OnSaveRuleRequest(ruleItem);

            IRuleManager? manager = null;
            switch (ruleItem)
            {
                case WrongWayZone concreteRuleItem:
                    // If this part of a rule exists, re-parent to it
                    await PossiblyReparent<WrongWayZoneRule>(concreteRuleItem, RuleInfo.RuleTypes.WrongWayZone);

                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectLineCounter concreteRuleItem:
                    // If this part of a rule exists, re-parent to it
                    await PossiblyReparent<ObjectLineCounterRule>(concreteRuleItem, RuleInfo.RuleTypes.ObjectLineCounter);

                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case DetectionZone concreteRuleItem:
                    // If this part of a rule exists, re-parent to it
                    await PossiblyReparent<ObjectInZoneRule>(concreteRuleItem, RuleInfo.RuleTypes.ObjectInZone);

                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
            }

            if (manager.IsValid())
            {
                Rect maxBounds = ruleItem.ParentRule.MaxBounds;
                // The overlay model is requested for the bounds of the item's parent rule.
                IxsarioModel ixsarioModel = _ixsarioControlModel.GetCurrentModel(maxBounds);
                // The third argument to Update is true when adding. Only the result's Success flag
                // is kept, paired with the item, and both events carry it.
                ActionCompletedArgs actionCompleteArgs = new((await manager!.Update(ixsarioModel, null, !IsEditMode)).Success, ruleItem);

                // If adding new Rule, raise this event
                if(!IsEditMode)
                {
                    // Raised only for adds, and before the save-completed event, which is raised
                    // in both modes.
                    Aggregator.GetEvent<AddRuleCompletedEvent>().Publish(actionCompleteArgs);
                }

                // We finished the save
                Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Publish(actionCompleteArgs);
            }
        }

        /// <summary>
        /// Acts only when adding a valid candidate whose manager implements IReparentable. It looks
        /// first in RuleItems for an item whose parent is a TRule on the same PtzPreset. Failing
        /// that, it takes the first rule info from _onvif whose RuleType equals ruleType and whose
        /// stored PtzPreset matches, and wraps it in a new TRule. Example: a new WrongWayZone item
        /// on preset "A" joins an existing WrongWayZoneRule on "A". If neither search finds a rule,
        /// the candidate keeps its own parent.
        /// </summary>
        private async Task PossiblyReparent<TRule>(IRuleItem ruleItemCandidate, RuleInfo.RuleTypes ruleType) where TRule : class, IRule
        {
            if (IsEditMode == false && ruleItemCandidate.IsValid())
            {
                IRuleManager? manager = ruleItemCandidate.Manager;
                if (manager is IReparentable reparentable)
                {
                    // Try first to get a rule that is active
                    TRule? rule = RuleItems.FirstOrDefault((iRuleItem) => iRuleItem.ParentRule is TRule && iRuleItem.ParentRule.PtzPreset == ruleItemCandidate.ParentRule.PtzPreset)?.ParentRule as TRule;

                    // Now attempt to find any rule by type, we need the RuleInfo within to get Id, etc
                    if(!rule.IsValid())
                    {
                        // Awaited only when RuleItems holds no matching rule.
                        RuleInfo? ruleInfo = (await _onvif.GetPelravelRules()).FirstOrDefault((iRuleInfo) =>
                        {
                            bool nameMatches = (iRuleInfo.RuleType == ruleType);
                            if (nameMatches)
                            {
                                // The preset is read back by the property name from the rule
                                // info's simple values.
                                string ptzPreset = iRuleInfo.GetSimpleValue<string>(nameof(IRule.PtzPreset));
                                nameMatches = nameMatches && (ptzPreset == ruleItemCandidate.ParentRule.PtzPreset);
                            }
                            return nameMatches;
                        });
                        if (ruleInfo.IsValid())
                        {
                            // Instantiate our concrete Rule to handle that
                            CameraBrandArgs cameraBrandArgs = new(_onvif, ruleInfo!);

                            // TRule needs a public constructor taking CameraBrandArgs; if none
                            // exists, Activator.CreateInstance throws MissingMethodException.
                            rule = Activator.CreateInstance(typeof(TRule), cameraBrandArgs) as TRule;
                        }
                    }

                    // If we've found an existing rule, time to reparent
                    if (rule.IsValid())
                    {
                        // Moves the candidate under the rule that was found.
                        reparentable.ReparentTo(rule!);
                    }
                }
            }
        }
        #endregion
    }
}
