/*
 * Converts between a rule's stored state and the overlay model the editor draws. GetModel rescales
 * the rule's region and exclusion zones from the rule's MaxBounds into IxsarioModel.MaxBounds.
 * Update validates both models, writes the edited properties and zones into the rule's RuleInfo,
 * trims parameters and saves through the Onvif service. Both saving and deleting address the
 * device rule by OriginalName, so a rename is sent as an update of the old name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.Ui.Models.Unity;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Interfaces;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Primitives = Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Rules.Unity.Types;

abstract class BaseRuleManager : IRuleManager
{
    protected BaseRuleManager(ILogger logger, BaseRule rule)
    {
        this._logger = logger;
        this._rule = rule;
    }

    /// <summary>
    /// Builds one region overlay tagged with the filter's class types, plus one exclusion overlay
    /// per entry in Rods. The work is synchronous, so the result is wrapped with Task.FromResult.
    /// </summary>
    public virtual Task<IxsarioModel> GetModel(bool displayOnly = false)
    {
        var ixsarioModel = new IxsarioModel();

        // Region
        var regionOverlay = new RegionOverlay(this._rule.Region.TransformPoints(this._rule.Args.MaxBounds, IxsarioModel.MaxBounds), this._rule.ClassFilter.GetClassTypes());
        ixsarioModel.Regions.Add(regionOverlay);

        foreach (var region in this._rule.Rods)
        {
            // ExRegion
            var newExRegionOverlay = new ExRegionOverlay(region.TransformPoints(this._rule.Args.MaxBounds, IxsarioModel.MaxBounds));
            ixsarioModel.ExRegions.Add(newExRegionOverlay);
        }

        return Task.FromResult(ixsarioModel);
    }

    public virtual async Task<Outcome> Update(IxsarioModel ixsarioModel, System.ICloneable ruleModel, bool adding = false)
    {
        // Starts from the default Outcome, so each early return carries only the Error text set
        // below.
        Outcome outcome = default;
        var unityRuleBaseModel = ruleModel as UnityRuleBaseModel;
        if (!ixsarioModel.IsValid())
        {
            outcome.Error = $"{nameof(IxsarioModel)} is not valid";
            this._logger.LogError(outcome.Error);
            return outcome;
        }
        if (!unityRuleBaseModel.IsValid())
        {
            outcome.Error = $"{nameof(UnityRuleBaseModel)} is not valid";
            this._logger.LogError(outcome.Error);
            return outcome;
        }

        // This must run before saving, because UpdateRule sends Args.RuleInfo, which
        // PopulateRuleInfo fills from the edited models.
        this.PopulateRuleInfo(unityRuleBaseModel, ixsarioModel);

        // Filter
        this._rule.TrimUnsupportedParameters();

        // Save
        outcome = await this._rule.Args.Onvif.UpdateRule(this._rule.Args.RuleInfo, adding ? null : this._rule.OriginalName);

        if (outcome.Success)
        {
            // Re-initialises the rule only after a successful save, so a failed save leaves its
            // state as it was.
            this._rule.Init();
        }

        return outcome;
    }

    public virtual async Task<bool> Delete()
    {
        var success = await this._rule.Args.Onvif.DeleteRule(this._rule.OriginalName);

        if (!success)
        {
            // The doubled braces leave a literal {Rule} placeholder, which the logger fills with
            // the rule's name.
            this._logger.LogError($"Failed to delete the rule: {{Rule}}", this._rule.Name);
        }

        return success;
    }

    protected virtual void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
    {
        this._rule.Args.RuleInfo.Rule.Name = ruleModel.Name;
        this._rule.PropertyInterpreter.SetIsEnabled(ruleModel.IsEnabled);
        this._rule.PropertyInterpreter.SetClassFilter(ruleModel.ClassFilter);
        this._rule.PropertyInterpreter.SetDuration(ruleModel.Duration);
        this._rule.PropertyInterpreter.SetSensitivity(ruleModel.Sensitivity);
        this._rule.PropertyInterpreter.SetTimeout(ruleModel.Timeout);

        // Name and properties are applied even when the overlay model is invalid; zones are
        // replaced only when it is valid.
        if (!ixsarioModel.IsValid()) return;

        var regions = new List<List<Point>>();
        var exRegions = new List<List<Point>>();

        foreach (var region in ixsarioModel.Regions.OrEmpty())
        {
            var list = region.Region;
            // Copies each overlay's point list into a new list, so the zones passed on do not
            // share the overlay's list.
            var newList = new List<Point>(list.Count);
            newList.AddRange(list);
            regions.Add(newList);
        }

        foreach (var region in ixsarioModel.ExRegions.OrEmpty())
        {
            var list = region.ExRegion;
            var newList = new List<Point>(list.Count);
            newList.AddRange(list);
            exRegions.Add(newList);
        }

        this._rule.PropertyInterpreter.SetZones(regions, exRegions);
    }

    /// <summary>
    /// Holds the rule whose RuleInfo, PropertyInterpreter and Onvif service every method reads and
    /// writes.
    /// </summary>
    private readonly BaseRule _rule;
    protected readonly ILogger _logger;
}
