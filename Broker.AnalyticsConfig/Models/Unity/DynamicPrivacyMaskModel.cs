/*
 * Privacy-mask rule settings: a class filter and a blur radius, on top of the name and enabled
 * flag from RuleBaseModel. Clone builds a new instance with all four values, each set through its
 * notifying setter.
 */
using static Broker.AnalyticsConfig.Rules.Types.Primitives;

namespace Broker.AnalyticsConfig.Models.Unity;

internal class DynamicPrivacyMaskModel : RuleBaseModel
{
    private ushort _blurRadius;
    private ClassFilters _classFilter;

    public ClassFilters ClassFilter
    {
        get => _classFilter;
        set => SetProperty(ref _classFilter, value);
    }

    public ushort BlurRadius
    {
        get => _blurRadius;
        set => SetProperty(ref _blurRadius, value);
    }

    public override object Clone()
    {
        return new DynamicPrivacyMaskModel
        {
            Name = Name,
            IsEnabled = IsEnabled,
            ClassFilter = ClassFilter,
            BlurRadius = BlurRadius
        };
    }
}
