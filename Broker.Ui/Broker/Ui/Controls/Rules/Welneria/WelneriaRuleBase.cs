/*
 * Typed view-model access for Welneria rule controls; null for other view-model types.
 */
using Broker.Ui.ViewModels;

namespace Broker.Ui.Controls.Rules.Welneria
{
    public abstract class WelneriaRuleBase : ControlRuleBase
    {
        internal AddEditWelneriaViewModel WelneriaViewModel => ViewModel as AddEditWelneriaViewModel;
    }
}
