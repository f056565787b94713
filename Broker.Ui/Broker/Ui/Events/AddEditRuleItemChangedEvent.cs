/*
 * Prism pub-sub event that delivers an IRuleItem payload to its subscribers.
 */
using Broker.Ui.Rules;
using Prism.Events;

namespace Broker.Ui.Events;

internal class AddEditRuleItemChangedEvent : PubSubEvent<IRuleItem>
{
}
