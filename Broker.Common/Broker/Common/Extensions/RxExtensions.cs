/*
 * Merges items that share a key into one value per key, with the accumulate action folding each
 * later item into the first item of its group, which is then emitted. One variant closes a group
 * after a quiet period for that key, the other only when the source completes.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

namespace Broker.Common.Extensions
{
    public static class RxExtensions
    {
        public static IObservable<TValue> GroupByInactivityWindowWithAggregation<TKey, TValue>(this IObservable<TValue> source, Func<TValue, TKey> keySelector, TimeSpan throttleTime, Action<TValue, TValue> accumulate, IScheduler scheduler = null)
        {
            if (scheduler == null)
            {
                scheduler = Scheduler.Default;
            }

            // Throttle fires once throttleTime passes with no new item for the key, which ends
            // that group; e.g. A1, A2, A3 arriving close together run accumulate(A1, A2), then
            // accumulate(A1, A3), then emit A1.
            return from g in source.GroupByUntil(keySelector, g => g.Throttle(throttleTime, scheduler))
                   from g2 in g.Synchronize()
                   .Scan((current, next) =>
                   {
                       accumulate(current, next);
                       return current;
                   })
                   .TakeLast(1)
                   select g2;
        }

        public static IObservable<TValue> GroupByCompletionWithAggregation<TKey, TValue>(this IObservable<TValue> source, Func<TValue, TKey> keySelector, Action<TValue, TValue> accumulate)
        {
            return from g in source.GroupBy(keySelector)
                   from g2 in g.Aggregate((current, next) =>
                   {
                       accumulate(current, next);
                       return current;
                   })
                   select g2;
        }
    }
}
