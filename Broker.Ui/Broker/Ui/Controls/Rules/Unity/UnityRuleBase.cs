/*
 * Typed view-model access for Unity rule controls; null if ViewModel is another type.
 */
using Broker.Ui.ViewModels;

namespace Broker.Ui.Controls.Rules.Unity
{
    public abstract class UnityRuleBase : ControlRuleBase
    {
        internal AddEditUnityViewModel UnityViewModel => ViewModel as AddEditUnityViewModel;
    }
}
