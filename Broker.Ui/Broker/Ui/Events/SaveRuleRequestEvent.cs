using Broker.Ui.Rules;
using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Used to request a rule be saved/added
/// This should be sent from Ui elements
/// </summary>
internal class SaveRuleRequestEvent : PubSubEvent<IRuleItem>
{
}
