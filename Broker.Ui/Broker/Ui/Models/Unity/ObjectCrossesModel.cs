/*
 * Object crossing rule: the shared Unity rule settings plus a minimum object count and a
 * directional flag. A new instance has the count at 0 and the flag false.
 */
#region Using Directives

#endregion

namespace Broker.Ui.Models.Unity;

#region Classes

internal class ObjectCrossesModel() : UnityRuleBaseModel
{
    #region Fields

    private bool _isDirectional;
    private ushort _minimumObjectCount;

    #endregion

    #region Properties

    public ushort MinimumObjectCount
    {
        get => _minimumObjectCount;
        set => SetProperty(ref _minimumObjectCount, value);
    }

    /// <summary>
    /// Stored independently of MinimumObjectCount; nothing in this class makes one depend on the
    /// other.
    /// </summary>
    public bool IsDirectional
    {
        get => _isDirectional;
        set => SetProperty(ref _isDirectional, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings, MinimumObjectCount and IsDirectional. Leaving out either
    /// own property here would make clones fall back to 0 or false.
    /// </summary>
    public override object Clone()
    {
        return new ObjectCrossesModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            MinimumObjectCount = this.MinimumObjectCount,
            IsDirectional = this.IsDirectional
        };
    }

    #endregion
}

#endregion
