/*
 * Declares Prism pub/sub events for rule preview, save, add, delete and rename; request events
 * carry an IRuleItem, completion events carry ActionCompletedArgs, and the rename event carries a
 * string.
 */
using Broker.AnalyticsConfig.Rules;

using Prism.Events;

namespace Broker.AnalyticsConfig.Events
{
	internal class SaveRuleRequestPreviewEvent : PubSubEvent<IRuleItem>
	{

	}

	internal class SaveRuleRequestEvent : PubSubEvent<IRuleItem>
	{

	}

	internal class SaveRuleRequestCompletedEvent : PubSubEvent<ActionCompletedArgs>
	{

	}

	internal class AddRuleCompletedEvent : PubSubEvent<ActionCompletedArgs>
	{

	}

	internal class RuleItemNameChangedEvent : PubSubEvent<string>
	{

	}

	internal class DeleteRuleRequestEvent : PubSubEvent<IRuleItem>
	{

	}

	internal class DeleteRuleRequestCompletedEvent : PubSubEvent<ActionCompletedArgs>
	{

	}

	/// <summary>
	/// Payload is a nullable bool, so subscribers may receive true, false or null.
	/// </summary>
	internal class ForceCanSaveEvent : PubSubEvent<bool?>
	{

	}
}
