/*
 * Object not present rule: the shared Unity rule settings plus a maximum object count. It is an
 * upper bound, unlike the minimum counts in the sibling models, and starts at 0.
 */
#region Using Directives

#endregion

namespace Broker.Ui.Models.Unity;

#region Classes

internal class ObjectNotPresentModel() : UnityRuleBaseModel
{
    #region Fields

    private ushort _maximumObjectCount;

    #endregion

    #region Properties

    public ushort MaximumObjectCount
    {
        get => _maximumObjectCount;
        set => SetProperty(ref _maximumObjectCount, value);
    }

    #endregion

    #region Methods

    /// <summary>
    /// Copies the six inherited settings and MaximumObjectCount into a new instance of this type.
    /// </summary>
    public override object Clone()
    {
        return new ObjectNotPresentModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout,
            MaximumObjectCount = this.MaximumObjectCount
        };
    }

    #endregion
}

#endregion
