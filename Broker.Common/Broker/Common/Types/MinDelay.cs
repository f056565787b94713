using System;
using System.Threading.Tasks;

namespace Broker.Common.Types
{
    /// <summary>
    /// Class intended to rate-limit actions (where only the lastest action matters), where an action.Invoke() will call queue up the next
    /// action if the specified delay has elapsed, otherwise it will wait until then
    /// 
    /// Our use-case is basically where we can't block on UI thread while we wait for onvif calls to complete regarding updating
    /// the ptz motor position for perimeter security rules
    /// </summary>
    public class MinDelay
    {
        DateTime _endTime;
        private int TimeLeftMs => Math.Max(0, (int)(_endTime - DateTime.Now).TotalMilliseconds);

        /// <summary>
        /// Without a start time, Delay() completes immediately
        /// </summary>
        public MinDelay() {}

        /// <param name="timeSpan">The length of time to wait before performing the action</param>
        public MinDelay(TimeSpan timeSpan)
        {
            Start(timeSpan);
        }

        /// <param name="timeSpan">The length of time to wait before performing the action</param>
        public void Start(TimeSpan timeSpan)
        {
            _endTime = DateTime.Now.Add(timeSpan);
        }

        public Task Start(TimeSpan timeSpan, Action action)
        {
            _endTime = DateTime.Now.Add(timeSpan);
            action.Invoke();
            return Delay();
        }

        public async Task Start(TimeSpan timeSpan, Func<Task> func)
        {
            _endTime = DateTime.Now.Add(timeSpan);
            await func.Invoke();
            await Delay();
        }

        public Task Delay()
        {
            // Task.Delay completes immediately once the end time has passed
            return Task.Delay(TimeLeftMs);
        }
    }
}
