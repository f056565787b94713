/*
 * Object loitering rule with only the shared Unity rule settings. Its Clone override keeps copies
 * typed as ObjectLoiteringModel.
 */
namespace Broker.Ui.Models.Unity;

internal class ObjectLoiteringModel : UnityRuleBaseModel
{
    #region Methods

    public override object Clone()
    {
        return new ObjectLoiteringModel
        {
            Name = this.Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout
        };
    }

    #endregion
}
