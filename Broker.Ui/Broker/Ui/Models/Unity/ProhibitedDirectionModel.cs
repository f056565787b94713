/*
 * Prohibited direction rule with only the shared Unity rule settings. Its Clone override keeps
 * copies typed as ProhibitedDirectionModel.
 */
namespace Broker.Ui.Models.Unity;

internal class ProhibitedDirectionModel : UnityRuleBaseModel
{
    #region Methods

    public override object Clone()
    {
        return new ProhibitedDirectionModel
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
