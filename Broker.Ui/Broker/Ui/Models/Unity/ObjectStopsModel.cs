/*
 * Object stops rule with only the shared Unity rule settings. It overrides Clone so copies keep
 * the ObjectStopsModel type.
 */
namespace Broker.Ui.Models.Unity;

internal class ObjectStopsModel : UnityRuleBaseModel
{
    #region Methods

    public override object Clone()
    {
        return new ObjectStopsModel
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
