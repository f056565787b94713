using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Indicates the save request has been completed successfully or not
/// </summary>
internal class SaveRuleRequestCompletedEvent : PubSubEvent<ActionCompletedArgs>
{
}
