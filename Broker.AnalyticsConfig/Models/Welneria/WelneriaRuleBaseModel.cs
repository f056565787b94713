/*
 * Adds a ClassFilter to RuleBaseModel; each model derived from it overrides Clone to copy this
 * filter along with Name and IsEnabled.
 */
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Models.Welneria;

internal class WelneriaRuleBaseModel : RuleBaseModel
{
    private ClassFilters _classFilter;

    public ClassFilters ClassFilter { get => _classFilter; set => SetProperty(ref _classFilter, value); }

    public override object Clone()
    {
        return new WelneriaRuleBaseModel
        {
            Name = Name,
            IsEnabled = IsEnabled,
            ClassFilter = ClassFilter
        };
    }
}
