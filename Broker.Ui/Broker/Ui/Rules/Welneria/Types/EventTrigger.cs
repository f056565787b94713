/*
 * Copies an ObjectLineCounterEventTrigger's settings into read-only properties at construction,
 * turning its numeric Enabled field into a bool.
 */
using Broker.Ui.Rules.Welneria.Types.AnalyticTypes;

namespace Broker.Ui.Rules.Welneria.Types
{
    internal class EventTrigger
    {
        public EventTrigger(ObjectLineCounterEventTrigger eventTrigger)
        {
            Init(eventTrigger);
        }

        private void Init(ObjectLineCounterEventTrigger eventTrigger)
        {
            // Only the exact value 1 counts as enabled, so zero or any other number leaves the
            // trigger disabled.
            IsEnabled = eventTrigger.Enabled == 1;
            MaximumCountThreshold = eventTrigger.MaximumCountThreshold;
            EventWindowSeconds = eventTrigger.EventWindowSeconds;
            // The flag is copied as-is, and EventWindowSeconds is kept even when this flag is
            // false.
            EventWindowSecondsSpecified = eventTrigger.EventWindowSecondsSpecified;
        }

        public bool IsEnabled { get; private set; }

        public uint MaximumCountThreshold { get; private set; }

        public uint EventWindowSeconds { get; private set; }

        public bool EventWindowSecondsSpecified { get; private set; }
    }
}
