/*
 * Smart motion rule with only the shared Unity rule settings. In Clone, the bare Name and
 * IsEnabled on the right read this instance, just like the this.-qualified lines.
 */
namespace Broker.Ui.Models.Unity;

internal class SmartMotionModel : UnityRuleBaseModel
{
    #region Methods

    public override object Clone()
    {
        return new SmartMotionModel
        {
            Name = Name,
            IsEnabled = IsEnabled,
            ClassFilter = this.ClassFilter,
            Duration = this.Duration,
            Sensitivity = this.Sensitivity,
            Timeout = this.Timeout
        };
    }

    #endregion
}
