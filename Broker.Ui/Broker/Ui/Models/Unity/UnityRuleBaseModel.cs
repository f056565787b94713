/*
 * Holds the settings shared by the Unity rule models: a class filter plus duration, sensitivity
 * and timeout. The last three are each a ushort from 0 to 65535 starting at 0, with change
 * notification from the inherited SetProperty.
 */
#region Using Directives

using static Broker.Ui.Rules.Types.Primitives;

#endregion

namespace Broker.Ui.Models.Unity;

#region Classes

internal class UnityRuleBaseModel() : RuleBaseModel
{
    #region Fields

    private ClassFilters _classFilter;
    private ushort _duration;
    private ushort _sensitivity;
    private ushort _timeout;

    #endregion

    #region Properties

    public ClassFilters ClassFilter
    {
        get => _classFilter;
        set => SetProperty(ref _classFilter, value);
    }

    public ushort Duration
    {
        get => _duration;
        set => SetProperty(ref _duration, value);
    }

    public ushort Sensitivity
    {
        get => _sensitivity;
        set => SetProperty(ref _sensitivity, value);
    }

    public ushort Timeout
    {
        get => _timeout;
        set => SetProperty(ref _timeout, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns a UnityRuleBaseModel. The derived models shown do not call it but repeat these six
    /// assignments, so a property added here must be copied in every derived Clone as well.
    /// </summary>
    public override object Clone()
    {
        return new UnityRuleBaseModel
        {
            Name = Name,
            IsEnabled = IsEnabled,
            ClassFilter = ClassFilter,
            Duration = Duration,
            Sensitivity = Sensitivity,
            Timeout = Timeout,
        };
    }

    #endregion
}

#endregion
