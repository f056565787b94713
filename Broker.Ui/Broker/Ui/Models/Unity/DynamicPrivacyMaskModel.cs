/*
 * Dynamic privacy mask rule: the shared Unity rule settings plus a blur radius. The radius is a
 * ushort, so it starts at 0 and cannot be negative.
 */
#region Using Directives

#endregion

namespace Broker.Ui.Models.Unity;

#region Classes

internal class DynamicPrivacyMaskModel() : UnityRuleBaseModel
{
    #region Fields

    private ushort _blurRadius;

    #endregion

    #region Properties

    public ushort BlurRadius
    {
        get => _blurRadius;
        set => SetProperty(ref _blurRadius, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings and BlurRadius into a new instance. A field added to this
    /// class needs its own line here, or clones reset it to 0.
    /// </summary>
    public override object Clone()
    {
        return new DynamicPrivacyMaskModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            BlurRadius = this.BlurRadius
        };
    }

    #endregion
}

#endregion
