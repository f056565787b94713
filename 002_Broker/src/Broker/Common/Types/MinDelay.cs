using System;
using System.Threading.Tasks;

namespace Broker.Common.Types
{
    /// <summary>
    /// Makes a step last at least a given time: Start notes the end time, Delay waits for what is left of it.
    /// </summary>
    public class MinDelay
    {
        private DateTime _endTime;

        private int TimeLeftMs => Math.Max(0, (int)(_endTime - DateTime.Now).TotalMilliseconds);

        /// <summary>
        /// Without a start time, Delay() completes immediately
        /// </summary>
        public MinDelay() {}

        public MinDelay(TimeSpan timeSpan)
        {
            Start(timeSpan);
        }

        public void Start(TimeSpan timeSpan)
        {
            _endTime = DateTime.Now.Add(timeSpan);
        }

        public Task Start(TimeSpan timeSpan, Action action)
        {
            Start(timeSpan);
            action.Invoke();
            return Delay();
        }

        public async Task Start(TimeSpan timeSpan, Func<Task> func)
        {
            Start(timeSpan);
            await func.Invoke();
            await Delay();
        }

        public Task Delay()
        {
            return Task.Delay(TimeLeftMs);
        }
    }
}
