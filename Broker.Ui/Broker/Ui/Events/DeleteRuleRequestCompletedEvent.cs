using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Indicates that the delete request has been completed successfully or not
/// </summary>
internal class DeleteRuleRequestCompletedEvent : PubSubEvent<ActionCompletedArgs>
{
}
