using Prism.Events;

namespace Broker.Ui.Events;

/// <summary>
/// Indicates that the rule item name has changed
/// </summary>
internal class RuleItemNameChangedEvent : PubSubEvent<string>;
