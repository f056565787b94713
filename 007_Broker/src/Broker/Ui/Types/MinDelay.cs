using System;
using System.Threading.Tasks;

using Broker.Ui.Extensions;

namespace Broker.Ui.Types
{
    /// <summary>
    /// Wraps a value that could be shared between threads so callers can check it through HasValue
    /// </summary>
    internal static class ShallowCopier
    {
        public static ShallowCopy<T> Create<T>(T result) where T : class
        {
            return new ShallowCopy<T>(result);
        }

        internal class ShallowCopy<T2> where T2 : class
        {
            public T2 Value { get; }
            public bool HasValue => Value.IsValid();

            public ShallowCopy(T2 value)
            {
                Value = value;
            }
        }
    }

    /// <summary>
    /// Class intended to rate-limit actions (where only the lastest action matters), where an action.Invoke() will call queue up the next
    /// action if the specified delay has elapsed, otherwise it will wait until then
    /// 
    /// Our use-case is basically where we can't block on UI thread while we wait for onvif calls to complete regarding updating
    /// the ptz motor position for perimeter security rules
    /// </summary>
    internal class MinDelay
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
