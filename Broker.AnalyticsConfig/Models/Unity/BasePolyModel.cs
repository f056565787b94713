/*
 * Wraps one poly rule for editing. The constructor checks that the item is an Pelravel or Tavg poly
 * rule whose current rule is named, points a resolved rule parser at that rule, then calls Load.
 * Subclasses extend Load and Save to move their own parameters between the parser and bindable
 * properties. Save writes back into the same rule object the parser reads. Normalize and
 * Denormalize convert between a 1–100 scale and a float range.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.AnalyticsConfig.Rules;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Services.RuleParser;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Prism.Mvvm;

namespace Broker.AnalyticsConfig.Models.Unity;

internal abstract class BasePolyModel : BindableBase
{
    protected readonly NamedPolyRule _polyRule;
    protected readonly IRuleParserService _ruleParser;
    protected readonly AddEditUnityViewModel _viewModel;
    private string? _name;
    protected IRuleItem? _polyRuleItem;

    protected BasePolyModel(IRuleItem ruleItem, AddEditUnityViewModel viewModel)
    {
        // Any other kind of item throws here, before its capabilities are touched.
        if (ruleItem is not (PelravelPolyRule or TavgPolyRule))
            throw new ArgumentException("RuleItem must be a PolyRule");
        if (!ruleItem.IsValid() || !viewModel.IsValid())
            throw new ArgumentException("RuleItem and ViewModel must be valid");
        if (!ruleItem.Capabilities.HasPolyCapability)
            throw new Exception("RuleItem must have PolyCapability");

        // The current rule must be a NamedPolyRule because Load and Save read and write its Name.
        var polyRule = ruleItem.Capabilities.PolyCapability!.CurrentRule;
        if (polyRule is not NamedPolyRule namedPolyRule)
            throw new Exception("RuleItem must have a NamedPolyRule");

        _polyRuleItem = ruleItem;
        _viewModel = viewModel;
        _polyRule = namedPolyRule;
        _ruleParser = Utilities.Resolve<IRuleParserService>();
        // The Lazy returns the instance already found, so the parser's getters and setters act on
        // the same object that Save modifies.
        _ruleParser.PolyRule = new Lazy<NamedPolyRule>(() => namedPolyRule);

        // Load runs inside this constructor, so subclass overrides run after subclass field
        // initializers but before subclass constructor bodies.
        Load();
    }

    [MemberNotNullWhen(true, nameof(_polyRuleItem), nameof(_polyRule), nameof(_ruleParser))]
    public bool IsValid => _polyRuleItem.IsValid() && _polyRule.IsValid() && _ruleParser.IsValid();

    public string? Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    protected virtual void Load()
    {
        if (!IsValid)
            return;

        Name = _polyRule.Name;
    }

    public virtual void Save()
    {
        if (!IsValid)
            return;

        // A null Name falls back to the rule type name joined by a dash to the current UTC epoch
        // timestamp. An empty string is kept as it is.
        _polyRule.Name = Name ?? $"{_polyRule.FQRTN.Name}-{DateTime.UtcNow.ToEpochTimestamp()}";
    }

    public virtual bool SupportsProperty(string propertyName)
    {
        if (!IsValid)
            return false;

        // Finds the supported-rule entry with the same FQRTN among all of the capability's rules.
        // A property is supported only if that entry lists a parameter with that name, and false
        // is returned when no entry matches.
        var supportedPolyRule = _polyRuleItem.Capabilities.PolyCapability!.AllRules
            .OfType<SupportedPolyRule>()
            .FirstOrDefault(x => x.FQRTN == _polyRule.FQRTN);
        if (supportedPolyRule == null)
            return false;

        return supportedPolyRule.Parameters.Any(x => x.Name == propertyName);
    }

    protected static float Normalize(uint value, float outputMin, float outputMax)
    {
        // The input is clamped to 1..100 and then mapped linearly, so 1 gives outputMin and 100
        // gives outputMax. For example, 50 in the range 0..1 gives 49/99 ≈ 0.495.
        value = Math.Min(Math.Max(value, 1), 100);
        return (float) (value - 1) / 99 * (outputMax - outputMin) + outputMin;
    }

    protected static uint Denormalize(float value, float valueMin, float valueMax)
    {
        // The input is clamped into the range, mapped back to 1..100 and truncated by the cast.
        // For example, 0.5 in the range 0..1 gives 0.5*99+1 = 50.5, which becomes 50.
        value = Math.Min(Math.Max(value, valueMin), valueMax);
        return (uint) ((value - valueMin) / (valueMax - valueMin) * 99 + 1);
    }
}
