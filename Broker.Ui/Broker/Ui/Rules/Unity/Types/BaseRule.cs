/*
 * Shared base for camera analytics rules. The constructor stores the camera args, creates empty
 * zone and exclusion lists and makes the rule its own parent and sole item. When RuleInfo holds a
 * rule, it also starts a capability probe and picks a property interpreter from the rule's
 * namespace. Derived rules call Init once their models exist; Init resets geometry, class filter
 * and id and reloads them through that interpreter. TrimUnsupportedParameters compares the rule's
 * parameter names with what the capability reports and deletes the rest from RuleInfo.
 * GetClassFilters turns class flags into class strings, and SetProperty raises change
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Extensions;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types.Capabilities;
using Broker.Ui.Rules.Unity.Types.Interpreter;

namespace Broker.Ui.Rules.Unity.Types;

abstract class BaseRule : IRule, IRuleItem
{
    public BaseRule(CameraRuleArgs args)
    {
        this.Args = args;
        this.Region = new List<Point>();
        this.Rods = new List<List<Point>>();
        // A rule built on this base is a single item, and GetItems returns just this rule.
        this.ParentRule = this;
        this.MaxBounds = this.Args.MaxBounds;

        this.CanDeleteRule = true;

        this.Capabilities = new SupportedCapabilities();

        // When RuleInfo does not hold a rule, Capabilities.OnvifRule and PropertyInterpreter stay
        // null, yet Init and TrimUnsupportedParameters both use them.
        if (this.Args.RuleInfo.IsRule)
        {
            this.Capabilities.OnvifRule = new OnvifRuleCapability(this.Args.Onvif, this.Args.RuleInfo.Rule.Type);

            // Runs after OnvifRule exists, since it appends to its extra names, and before any
            // derived constructor body, so an override sees derived fields still unassigned.
            this.AddExtraSupportedRuleParamNames();

            // Any other namespace leaves the interpreter null.
            this.PropertyInterpreter = this.Args.RuleInfo.Namespace switch
            {

                RuleInfo.Namespaces.Tavg20 => new TavgPropertyInterpreter(this.Args.RuleInfo, this.Args.MaxBounds),
                RuleInfo.Namespaces.PelravelAnaVid10 => new PelravelAnaVidPropertyInterpreter(this.Args.RuleInfo, this.Args.MaxBounds),
                RuleInfo.Namespaces.PelravelAna10 => new PelravelAnaPropertyInterpreter(this.Args.RuleInfo, this.Args.MaxBounds),
                _ => null
            };
        }



    }

    #region Implementation of IRule

    public abstract string AnalyticName { get; protected set; }
    public abstract bool IsEnabled { get; protected set; }
    public abstract string Name { get; protected set; }
    public abstract IRuleManager Manager { get; protected set; }
    public virtual string PtzPreset { get; protected set; }
    public virtual string OriginalName { get; protected set; }
    public virtual IReadOnlyList<IRuleItem> GetItems()
    {
        return new[] { this };
    }

    public virtual IRule ParentRule { get; protected set; }
    public virtual bool CanDeleteRule { get; protected set; }
    public virtual SupportedCapabilities Capabilities { get; protected set; }
    public virtual string Id { get; protected set; }
    public virtual void Init()
    {
        // Clearing first lets Init be called again without doubling the zones or keeping a stale
        // id.
        this.Region.Clear();
        this.Rods.Clear();
        this.ClassFilter = ClassFilters.Unknown;
        this.Id = null;

        this.OriginalName = this.Args.RuleInfo.Rule.Name;
        this.Name = this.Args.RuleInfo.Rule.Name;

        this.ClassFilter = this.PropertyInterpreter.GetClassFilter();
        this.Id = this.PropertyInterpreter.GetZonesId();

        // Only the first zone becomes Region; when there are none, OrEmpty leaves Region empty.
        this.Region.AddRange(this.PropertyInterpreter.GetZones().FirstOrDefault().OrEmpty());
        this.Rods.AddRange(this.PropertyInterpreter.GetExclusionZones().OrEmpty().Select(x => x.ToList()));
    }

    #endregion Implementation of IRule

    public IPropertyInterpreter PropertyInterpreter { get; }
    public virtual Rect MaxBounds { get; protected set; }
    public abstract ClassFilters ClassFilter { get; protected set; }
    public CameraRuleArgs Args { get; }
    public List<Point> Region { get; }
    public List<List<Point>> Rods { get; }

    /// <summary>
    /// Only rules in the PelravelAnaVid10 namespace get these four names, which
    /// IsParameterSupported then accepts even if the camera does not list them.
    /// </summary>
    protected virtual void AddExtraSupportedRuleParamNames()
    {
        if (!this.Args.RuleInfo.IsRule) return;
        if (this.Args.RuleInfo.Namespace != RuleInfo.Namespaces.PelravelAnaVid10) return;
        this.Capabilities.OnvifRule.ExtraSupportedRuleParamNames.AddRange(new[]
        {
            "Enabled",
            "Sensitivity",
            "MinimumObjectCount",
            "MaximumObjectCount",

        });
    }

    /// <summary>
    /// Simple item names come first, then element item names, with duplicates kept; if any link
    /// from Args to Parameters is missing, the result is empty.
    /// </summary>
    protected virtual IEnumerable<string> AllRuleParameters
    {
        get
        {
            if (this.Args?.RuleInfo?.Rule?.Parameters.IsValid() == true)
            {
                var simpleItemsNames = this.Args.RuleInfo.Rule.Parameters.SimpleItem.OrEmpty().Select(x => x.Name);
                var elementItemsNames = this.Args.RuleInfo.Rule.Parameters.ElementItem.OrEmpty().Select(x => x.Name);

                var paramNames = new List<string>();
                paramNames.AddRange(simpleItemsNames);
                paramNames.AddRange(elementItemsNames);

                return paramNames;
            }

            return Array.Empty<string>();
        }
    }

    /// <summary>
    /// Blocks until the capability probe finishes. Every parameter name the camera does not list is
    /// deleted as both a simple and an element value, and if the camera listed none, all are
    /// deleted. When ClassFilter is supported, ObjectType is deleted as well, so parameters
    /// ClassFilter, ObjectType and Sensitivity still lose ObjectType even when all three are
    /// listed.
    /// </summary>
    public void TrimUnsupportedParameters()
    {

        var toDelete = this.AllRuleParameters.Except(this.Capabilities.OnvifRule.SupportedRuleParamNames).ToList();
        if(this.Capabilities.OnvifRule.IsParameterSupported("ClassFilter")) toDelete.Add("ObjectType");

        foreach (var itemToDelete in toDelete)
        {
            this.Args.RuleInfo.DeleteSimpleValue(itemToDelete);
            this.Args.RuleInfo.DeleteElementValue(itemToDelete);
        }
    }

    /// <summary>
    /// A set Vehicle flag yields just "Vehicle" and skips every subtype, so Person plus Vehicle
    /// plus Car gives Human and Vehicle. Without Vehicle, subtypes are listed in a fixed order, so
    /// Car and Bus give Vehicle:Bus then Vehicle:Car. No matching flags give an empty list.
    /// </summary>
    public static IEnumerable<string> GetClassFilters(ClassFilters classFilter)
    {
        var result = new List<string>();

        if (classFilter.HasFlag(ClassFilters.Person))
        {
            result.Add("Human");
        }

        if (classFilter.HasFlag(ClassFilters.Vehicle))
        {
            result.Add("Vehicle");
        }
        else
        {
            if (classFilter.HasFlag(ClassFilters.Bicycle))
            {
                result.Add("Vehicle:Bicycle");
            }
            if (classFilter.HasFlag(ClassFilters.Bus))
            {
                result.Add("Vehicle:Bus");
            }
            if (classFilter.HasFlag(ClassFilters.Car))
            {
                result.Add("Vehicle:Car");
            }
            if (classFilter.HasFlag(ClassFilters.Motorcycle))
            {
                result.Add("Vehicle:Motorcycle");
            }
            if (classFilter.HasFlag(ClassFilters.Truck))
            {
                result.Add("Vehicle:Truck");
            }
            if (classFilter.HasFlag(ClassFilters.PickupTruck))
            {
                result.Add("Vehicle:PickupTruck");
            }
            if (classFilter.HasFlag(ClassFilters.Van))
            {
                result.Add("Vehicle:Van");
            }
            if (classFilter.HasFlag(ClassFilters.LargeTruck))
            {
                result.Add("Vehicle:LargeTruck");
            }
        }


        return result;
    }

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Returns false and raises nothing when the default comparer finds the values equal; otherwise
    /// it stores the value and notifies under the caller's member name.
    /// </summary>
    protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;
        this.OnPropertyChanged(propertyName);
        return true;
    }

    protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
