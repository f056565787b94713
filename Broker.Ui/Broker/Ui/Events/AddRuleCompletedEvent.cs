using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Indicates the add rule request has been completed successfully or not
/// </summary>
internal class AddRuleCompletedEvent : PubSubEvent<ActionCompletedArgs>
{
}
