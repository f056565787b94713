using Broker.AnalyticsConfig.ViewModels;

namespace Broker.AnalyticsConfig.Controls.Rules.Welneria;

/// <summary>
/// Provides a base for all Welneria rules.
/// </summary>
internal abstract class WelneriaRuleBase : ControlRuleBase
{
    #region Constructors

    protected WelneriaRuleBase()
    { }

    #endregion

    #region Properties

    internal AddEditWelneriaViewModel? WelneriaViewModel => ViewModel as AddEditWelneriaViewModel;

    #endregion
}
