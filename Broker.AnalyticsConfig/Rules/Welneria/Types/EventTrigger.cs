/*
 * Copies a line-counter event trigger's settings once, at construction, into properties that
 * outside code cannot change.
 */
namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
	class EventTrigger
	{
		public EventTrigger(global::Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes.ObjectLineCounterEventTrigger eventTrigger)
		{
			Init(eventTrigger);

		}

		void Init(global::Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes.ObjectLineCounterEventTrigger eventTrigger)
		{
			// Only exactly 1 counts as enabled; 0, 2 or any other value gives false.
			IsEnabled = eventTrigger.Enabled == 1; 
			MaximumCountThreshold = eventTrigger.MaximumCountThreshold;
			EventWindowSeconds = eventTrigger.EventWindowSeconds;
			// The window above is copied even when this flag is false.
			EventWindowSecondsSpecified = eventTrigger.EventWindowSecondsSpecified;
		}

		public bool IsEnabled { get; private set; }
		public uint MaximumCountThreshold { get; private set; }
		public uint EventWindowSeconds { get; private set; }
		public bool EventWindowSecondsSpecified { get; private set; }
	}
}
