/*
 * Copies a line counter's XML event trigger settings into plain settable properties, turning its
 * numeric Enabled value into a bool.
 */
using Broker.Ui.Rules.Dranetia.Types.AnalyticTypes;

namespace Broker.Ui.Rules.Dranetia.Types
{
    internal class EventTrigger
    {
        public bool IsEnabled { get; set; }

        public uint MaximumCountThreshold { get; set; }

        public uint EventWindowSeconds { get; set; }

        public EventTrigger(ObjectLineCounterEventTrigger eventTrigger)
        {
            Init(eventTrigger);
        }

        private void Init(ObjectLineCounterEventTrigger eventTrigger)
        {
            // Only exactly 1 yields true. A value of 0, 2 or anything else gives false.
            IsEnabled = eventTrigger.Enabled == 1;
            MaximumCountThreshold = eventTrigger.MaximumCountThreshold;
            EventWindowSeconds = eventTrigger.EventWindowSeconds;
        }
    }
}
