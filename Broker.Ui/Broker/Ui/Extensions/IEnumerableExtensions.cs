/*
 * List helpers that skip null inputs, null-to-empty substitutes for sequences and arrays, and an
 * asynchronous filter that runs an async predicate over every item concurrently.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;
using System;

namespace Broker.Ui.Extensions {
    internal static class IEnumerableExtensions {

        public static void AddRange<T>(this IList<T> self, IEnumerable<T> items) {
            if (self.IsValid() && items.IsValid()) {
                foreach (T item in items)
                    self.Add(item);
            }
        }

        /// <summary>
        /// If items is null, the list is left as it is and is not cleared.
        /// </summary>
        public static void ClearAndAddRange<T>(this IList<T> self, IEnumerable<T> items) {
            if (self.IsValid() && items.IsValid()) {
                self.Clear();
                foreach (T item in items)
                    self.Add(item);
            }
        }

        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> self) {
            IEnumerable<T> result = Enumerable.Empty<T>();
            if (self.IsValid())
                result = self;
            return result;
        }

        /// <summary>
        /// For null, the array overload returns a new zero-length array, so callers still get an
        /// array type.
        /// </summary>
        public static T[] OrEmpty<T>(this T[] self) {
            T[] result = new T[0];
            if (self.IsValid())
                result = self;
            return result;
        }

        /// <summary>
        /// All predicates start at once and are awaited together. Matches go into a thread-safe
        /// queue in the order they complete, which can differ from the source order. Any predicate
        /// failure faults the returned task.
        /// </summary>
        public static async Task<IEnumerable<T>> Where<T>(this IEnumerable<T> source, Func<T, Task<bool>> predicate) {
            var results = new ConcurrentQueue<T>();
            await Task.WhenAll(source.Select(async x => {
                if (await predicate(x))
                    results.Enqueue(x);
            }));
            return results;
        }

    }

}
