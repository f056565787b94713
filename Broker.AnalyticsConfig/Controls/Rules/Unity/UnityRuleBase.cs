using Broker.AnalyticsConfig.ViewModels;

namespace Broker.AnalyticsConfig.Controls.Rules.Unity;

/// <summary>
/// Provides a base for all Unity rules.
/// </summary>
internal abstract class UnityRuleBase : ControlRuleBase
{
    #region Constructors

    protected UnityRuleBase()
    { }

    #endregion

    #region Properties

    internal AddEditUnityViewModel? UnityViewModel => ViewModel as AddEditUnityViewModel;

    #endregion
}
