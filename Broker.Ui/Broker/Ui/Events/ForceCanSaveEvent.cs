using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Forces the SavCommand.CanExecute()
/// </summary>
internal class ForceCanSaveEvent : PubSubEvent<bool?>
{
}
