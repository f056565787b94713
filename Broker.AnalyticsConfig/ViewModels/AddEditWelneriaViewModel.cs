/*
 * Backs the page that adds or edits three kinds of rule: object line counters, wrong-way zones and
 * detection zones. Checking a new-rule option builds a fresh rule with the WelneriaRules factory
 * that matches the supported rule type, then publishes the rule's first item through
 * AddEditRuleItemChangedEvent. A save request picks the model and manager for the item's type. In
 * add mode it first lets the item's manager attach to an existing rule of the same type and
 * preset, then calls Update and publishes the completion events. All camera and page state comes
 * from inherited members: _onvif, _firmware, _supportedRules, RuleItems, SelectedPreset and
 * IsEditMode.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.AnalyticsConfig.Events;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Welneria;
using Broker.AnalyticsConfig.Rules.Welneria.Types;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Types;

namespace Broker.AnalyticsConfig.ViewModels;

/// <summary>
/// Model for the AddEditWelneriaView
/// </summary>
internal class AddEditWelneriaViewModel : WelneriaBaseViewModel
{
    #region Constructors

    public AddEditWelneriaViewModel()
    {
        // Each option pairs a friendly name with the first XML rule type name of its class;
        // OnRuleChecked later looks that name up in _supportedRules.
        NewRuleItems.AddRange(new[]
        {
            new NewRuleOption(ObjectLineCounter.FriendlyName, ObjectLineCounter.RuleTypes.First()),
            new NewRuleOption(WrongWayZone.FriendlyName, WrongWayZone.RuleTypes.First()),
            new NewRuleOption(DetectionZone.FriendlyName, DetectionZone.RuleTypes.First())
        });
    }

    #endregion

    #region Private Members

    protected override void OnRuleChecked(NewRuleOption newRuleOption)
    {
        base.OnRuleChecked(newRuleOption);

        // Finds the supported rule whose FQRTN equals the option's XmlName; when the camera lists
        // none, supportedRules is null.
        var supportedRules = _supportedRules.FirstOrDefault(x => x.FQRTN == newRuleOption.XmlName);
        var newRuleArgs = new NewRuleArgs(_onvif, _firmware, newRuleOption.XmlName, _recentName, SelectedPreset);
        // Property patterns never match null, so a missing supported rule, or one with another
        // RuleType, falls to the discard arm and leaves rule null. newRuleArgs carries the name
        // kept in _recentName and the selected preset.
        var rule = supportedRules switch
        {
            {RuleType: RuleInfo.RuleTypes.RuleEngine_ObjectInZone_KeyPoint} =>
                WelneriaRules.NewObjectInZoneRule(newRuleArgs) as IRule,
            {RuleType: RuleInfo.RuleTypes.RuleEngine_WrongWayZone} =>
                WelneriaRules.NewWrongWayZoneRule(newRuleArgs) as IRule,
            {RuleType: RuleInfo.RuleTypes.RuleEngine_ObjectLineCounter} =>
                WelneriaRules.NewObjectLineCounterRule(newRuleArgs) as IRule,
            _ => null
        };
        // Only the first item of a valid rule is published, and only if that item passes IsValid
        // as well.
        if (rule.IsValid())
        {
            var ruleItem = rule.GetItems().FirstOrDefault();
            if (ruleItem.IsValid())
                Aggregator.GetEvent<AddEditRuleItemChangedEvent>().Publish(ruleItem);
        }
    }

    public override void OnNavigatedTo(
        Prism.Regions.NavigationContext navigationContext)
    {
        base.OnNavigatedTo(navigationContext);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    protected override async void OnSaveRuleRequest(IRuleItem ruleItem)
    {
        base.OnSaveRuleRequest(ruleItem);

        // Built with one second before any awaited work, and awaited after the update, before the
        // completion events are published.
        var minDelay = new MinDelay(TimeSpan.FromSeconds(1));
        ICloneable model = null;
        IRuleManager manager = null;

        // Items of any other type match no case, so model and manager stay null.
        switch (ruleItem)
        {
            case WrongWayZone wrongWayZone:
                // The reparent step is awaited before the model and manager are taken, so Update
                // below works through the manager after any ReparentTo call.
                await PossiblyReparent<WrongWayZoneRule>(wrongWayZone, RuleInfo.RuleTypes.RuleEngine_WrongWayZone);
                model = Model.WrongWayModel;
                manager = wrongWayZone.Manager;
                break;
            case ObjectLineCounter objectLineCounter:
                await PossiblyReparent<ObjectLineCounterRule>(objectLineCounter, 
                    RuleInfo.RuleTypes.RuleEngine_ObjectLineCounter);
                model = Model.LineCounterModel;
                manager = objectLineCounter.Manager;
                break;
            case DetectionZone detectionZone:
                await PossiblyReparent<ObjectInZoneRule>(detectionZone, RuleInfo.RuleTypes.RuleEngine_ObjectInZone_KeyPoint);
                model = Model.DetectionZoneModel;
                manager = detectionZone.Manager;
                break;
        }

        // The update and both events depend on a manager that passes IsValid.
        if (manager.IsValid())
        {
            var ixsario = IxsarioControlModel.GetCurrentModel(ruleItem.ParentRule.MaxBounds);
            // The third argument is true when adding and false when editing.
            var outcome = await manager.Update(ixsario, model, !IsEditMode);
            await minDelay.Delay();
            var e = new ActionCompletedArgs(outcome.Success, ruleItem, outcome.Error);
            // AddRuleCompletedEvent goes out only in add mode; SaveRuleRequestCompletedEvent goes
            // out in both modes with the same outcome.
            if (!IsEditMode) 
                Aggregator.GetEvent<AddRuleCompletedEvent>().Publish(e);
            Aggregator.GetEvent<SaveRuleRequestCompletedEvent>().Publish(e);
        }
    }

    /// <summary>
    /// Looks for a TRule on the item's PTZ preset, first among the loaded RuleItems and then among
    /// the camera's rules, and hands it to the item's manager when that manager implements
    /// IReparentable.
    /// </summary>
    private async Task PossiblyReparent<TRule>(IRuleItem ruleItemCandidate, RuleInfo.RuleTypes ruleType)
        where TRule : class, IRule
    {
        // Edit mode, or an item failing IsValid, ends the method before any lookup.
        if (IsEditMode || !ruleItemCandidate.IsValid()) return;
        {
            var manager = ruleItemCandidate.Manager;
            if (manager is not IReparentable reparentable) return;
            // The static Equals also matches two null presets, so an item without a preset pairs
            // with a TRule that has none.
            var rule = RuleItems.FirstOrDefault(iRuleItem =>
                iRuleItem.ParentRule is TRule && Equals(iRuleItem.ParentRule.PtzPreset,
                    ruleItemCandidate.ParentRule.PtzPreset))?.ParentRule as TRule;

            if (!rule.IsValid())
            {
                // We don't have a rule, so let's create one from the camera's existing rule
                var pelravelRules = await _onvif.GetPelravelRules();
                // Only camera rules of the requested RuleType whose PtzPreset simple value equals
                // the item's preset qualify.
                var existingRule = pelravelRules.FirstOrDefault(
                    iRuleInfo => iRuleInfo.RuleType == ruleType && iRuleInfo.GetSimpleValue<string>(
                        "PtzPreset") == ruleItemCandidate.ParentRule.PtzPreset);

                if (existingRule.IsValid())
                {
                    var cameraRuleArgs = new CameraRuleArgs(_onvif, existingRule, default);
                    // TRule needs a public constructor taking CameraRuleArgs; otherwise
                    // Activator.CreateInstance throws MissingMethodException.
                    rule = Activator.CreateInstance(typeof(TRule),
                        cameraRuleArgs) as TRule;
                }
            }

            // When neither search yields a rule, the item's manager is left as it was.
            if (rule.IsValid()) reparentable.ReparentTo(rule);
        }
    }
    #endregion
}
