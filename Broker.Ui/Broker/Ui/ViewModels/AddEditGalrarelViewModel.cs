/*
 * Drives adding and editing the nine rule kinds of one family. Checking a rule name builds a new
 * rule and publishes its first item as the item being edited. A save request copies the form Model
 * into the concrete item, sends the current overlay geometry through that item's manager, and
 * publishes completion events. Two extra commands act on the overlay control: one updates the
 * crossing beam direction and one adds a default exclusion region. Both are started with RunAsync
 * and not awaited. The overlay control model is captured in OnNavigatedTo and set to null in
 * Destroy, so these commands and saves rely on it only between those calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;

using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;

using Prism.Commands;
using Prism.Ioc;
using Prism.Regions;

using Broker.Ui.Events;
using Broker.Ui.Extensions;
using Broker.Ui.Models;
using Broker.Ui.Rules.Galrarel;
using Broker.Ui.Rules.Galrarel.Types;
using Broker.Ui.Rules.Dranetia.Types;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules;

namespace Broker.Ui.ViewModels
{
    internal class AddEditGalrarelViewModel : GalrarelBaseViewModel
    {
        /// <summary>
        /// Taken from the base IxsarioControlModel during navigation and set to null in Destroy;
        /// the direction, exclusion zone and save handlers all dereference it.
        /// </summary>
        private IIxsarioControlModel _ixsarioControlModel;

        public DelegateCommand<string> RuleCheckedCmd { get; }
        public DelegateCommand DirectionTypeChangedCmd { get; }
        public DelegateCommand AddExclusionZoneCmd { get; }

        /// <summary>
        /// Display names offered for selection; OnRuleChecked compares the checked string against
        /// these same FriendlyName values, so adding a rule kind means updating both.
        /// </summary>
        public List<string> Rules { get; }

        #region Instance constructor
        public AddEditGalrarelViewModel()
        {
            RuleCheckedCmd = new DelegateCommand<string>(OnRuleChecked);
            DirectionTypeChangedCmd = new DelegateCommand(OnDirectionTypeChanged);
            AddExclusionZoneCmd = new DelegateCommand(OnAddExclusionZone);

            Rules = new()
            {
                ObjectCrossesRule.FriendlyName,
                ObjectEntersRule.FriendlyName,
                ObjectLeavesRule.FriendlyName,
                ObjectLoiteringRule.FriendlyName,
                ObjectNotPresentRule.FriendlyName,
                ObjectPresentRepeatedRule.FriendlyName,
                ObjectPresentRule.FriendlyName,
                ObjectStopsRule.FriendlyName,
                ProhibitedDirectionRule.FriendlyName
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

            if (ruleItemName == ObjectCrossesRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectCrossesRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectEntersRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectEntersRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectLeavesRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectLeavesRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectLoiteringRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectLoiteringRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectNotPresentRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectNotPresentRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectPresentRepeatedRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectPresentRepeatedRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectPresentRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectPresentRule(newRuleArgs);
            }
            else if (ruleItemName == ObjectStopsRule.FriendlyName)
            {
                rule = GalrarelRules.NewObjectStopsRule(newRuleArgs);
            }
            else if (ruleItemName == ProhibitedDirectionRule.FriendlyName)
            {
                rule = GalrarelRules.NewProhibitedDirectionRule(newRuleArgs);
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
        /// Only crossing items have a direction. IsDirectional is mapped to a beam direction, and
        /// the update is started through RunAsync instead of being awaited, so the command handler
        /// stays synchronous.
        /// </summary>
        private void OnDirectionTypeChanged()
        {
            if(SelectedRuleItem is ObjectCrossesRule)
            {
                BeamDirectionTypes beamDirectionType =
                    Model.ObjectCrosses.IsDirectional.GetBeamDirection();
                _ixsarioControlModel.UpdateBeamDirectionType(beamDirectionType).RunAsync();
            }
        }

        /// <summary>
        /// Adds one exclusion rectangle spanning from a quarter to half of the maximum bounds on
        /// each axis. Example: with bounds of 800 by 600 the corners are (200,150), (400,150),
        /// (400,300) and (200,300).
        /// </summary>
        private void OnAddExclusionZone()
        {
            double quarterWidth = IxsarioModel.MaxBounds.Width / 4;
            double quarterHeight = IxsarioModel.MaxBounds.Height / 4;

            // A fresh model holds just this region, so AddOverlays receives only the new overlay.
            IxsarioModel model = new();
            ExRegionOverlay exRegionOverlay = new(
            new Point[]
            {
                new(quarterWidth, quarterHeight),
                new(quarterWidth * 2, quarterHeight),
                new(quarterWidth * 2, quarterHeight * 2),
                new(quarterWidth, quarterHeight * 2)
            });
            model.ExRegions.Add(exRegionOverlay);
            _ixsarioControlModel.AddOverlays(model).RunAsync();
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
        /// Save flow: base handling runs first. Each of the nine known item types is then filled
        /// from Model and asked for its manager. No re-parenting is done here. An item of an
        /// unlisted type leaves manager null, so nothing is sent and no event is published.
        /// </summary>
        protected override async void OnSaveRuleRequest(IRuleItem ruleItem)
        {
            base.OnSaveRuleRequest(ruleItem);

            IRuleManager? manager = null;
            switch (ruleItem)
            {
                case ObjectCrossesRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectEntersRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectLeavesRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectLoiteringRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectNotPresentRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectPresentRepeatedRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectPresentRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ObjectStopsRule concreteRuleItem:
                    concreteRuleItem.UpdateRule(Model);
                    manager = concreteRuleItem.Manager;
                    break;
                case ProhibitedDirectionRule concreteRuleItem:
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
        #endregion
    }
}
