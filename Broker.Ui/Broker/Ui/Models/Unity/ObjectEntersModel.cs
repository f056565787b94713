/*
 * Object enters rule: the shared Unity rule settings plus a ushort minimum object count, which
 * starts at 0 and has no upper check beyond 65535.
 */
#region Using Directives

#endregion

namespace Broker.Ui.Models.Unity;

#region Classes

internal class ObjectEntersModel() : UnityRuleBaseModel
{
    #region Fields

    private ushort _minimumObjectCount;

    #endregion

    #region Properties

    public ushort MinimumObjectCount
    {
        get => _minimumObjectCount;
        set => SetProperty(ref _minimumObjectCount, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Builds a new ObjectEntersModel with the six inherited settings and MinimumObjectCount
    /// copied, so the copy keeps this runtime type.
    /// </summary>
    public override object Clone()
    {
        return new ObjectEntersModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            MinimumObjectCount = this.MinimumObjectCount
        };
    }

    #endregion
}

#endregion
