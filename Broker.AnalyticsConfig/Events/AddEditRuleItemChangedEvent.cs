/*
 * Declares a Prism pub/sub event whose payload is a single IRuleItem.
 */
using Broker.AnalyticsConfig.Rules;

using Prism.Events;

namespace Broker.AnalyticsConfig.Events
{
	internal class AddEditRuleItemChangedEvent : PubSubEvent<IRuleItem>
	{

	}
}
