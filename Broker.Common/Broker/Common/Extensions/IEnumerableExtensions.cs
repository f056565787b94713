/*
 * Null-tolerant collection helpers: most methods first ask IsValid of their inputs and fall back
 * to default, an empty sequence or doing nothing. The 2D array helpers share one row-major walk:
 * FirstOrDefaultSmallestAndModify drives the Action<int,int> ForEach to find the matching cell
 * with the least distance, then edits that cell in place. The async Where runs every predicate at
 * once and gathers matches as they finish.
 */
using System.Linq;

namespace Broker.Common.Extensions
{
    using Broker.Common.Types;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Threading.Tasks;

    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Returns default both for an invalid list and for an empty one, so a default result does
        /// not tell the two apart.
        /// </summary>
        public static T FirstOrDefault<T>(this IReadOnlyList<T> items)
        {
            if (!items.IsValid())
                return default;
            return items.Count > 0 ? items[0] : default;
        }

        public static void AddRange<T>(this IList<T> self, IEnumerable<T> items)
        {
            if (self.IsValid() && items.IsValid())
                foreach (var instance in items)
                    self.Add(instance);
        }

        /// <summary>
        /// The list is cleared only when both arguments pass IsValid; otherwise it is left as it
        /// was, not emptied.
        /// </summary>
        public static void ClearAndAddRange<T>(this IList<T> self, IEnumerable<T> items)
        {
            if (self.IsValid() && items.IsValid())
            {
                self.Clear();

                foreach (var instance in items)
                    self.Add(instance);
            }
        }

        [return: NotNull]
        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> self)
        {
            if (!self.IsValid())
                return Array.Empty<T>();

            return self;
        }

        /// <summary>
        /// A separate array overload, so an array caller gets an array back rather than an
        /// IEnumerable.
        /// </summary>
        public static T[] OrEmpty<T>(this T[] self)
        {
            if (!self.IsValid())
                return Array.Empty<T>();

            return self;
        }

        /// <summary>
        /// Only the sequence is checked, through OrEmpty; the action is called as given.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> self, Action<T> action)
        {
            foreach (var item in self.OrEmpty())
                action(item);
        }

        /// <summary>
        /// All predicates start at once through Task.WhenAll, so results come in the order the
        /// tasks finish, not in source order. A null predicate is swapped for one that returns
        /// false, giving an empty result.
        /// </summary>
        public static async Task<IEnumerable<T>> Where<T>(this IEnumerable<T> source, Func<T, Task<bool>> predicate)
        {
            var results = new ConcurrentQueue<T>();

            predicate = predicate ?? new Func<T, Task<bool>>((x) => Task.FromResult(false));

            await Task.WhenAll(source.OrEmpty().Select(async x =>
            {
                if (await predicate(x))
                {
                    results.Enqueue(x);
                }
            }));

            return results;
        }
        /// <summary>
        /// Strict less-than keeps the first of equal distances: for distances 4, 2, 2 the second
        /// item wins. An item whose distance is long.MaxValue is never picked, so if every item has
        /// that distance, default is returned.
        /// </summary>
        public static T FindSmallest<T>(this IEnumerable<T> items, Func<T, long> distanceFunc)
        {
            if (!items.IsValid())
                return default;

            if (!distanceFunc.IsValid())
                return default;

            T result = default; // Holds the instance with the smallest cachedDistance

            long minDistance = long.MaxValue; // Initialize with the maximum possible cachedDistance

            foreach (var instance in items)
            {
                var instanceDistance = distanceFunc(instance); // Calculate the cachedDistance

                if (instanceDistance < minDistance)
                {
                    minDistance = instanceDistance;
                    result = instance;
                }
            }

            return result; // Return the smallest instance
        }

        public static T FirstOrDefaultSmallestAndModify<T>(this T[,] items, Func<T, bool> predicate, Func<T, long> distanceFunc, RefAction<T> action)
        {
            if (!items.IsValid())
                return default;

            if (!predicate.IsValid())
                return default;

            if (!distanceFunc.IsValid())
                return default;

            if (!action.IsValid())
                return default;

            // int.MinValue marks that no cell was found, since real indices start at 0.
            long minDistance = long.MaxValue;
            int foundRow = int.MinValue;
            int foundCol = int.MinValue;

#pragma warning disable CA1062 // Validate arguments of public methods
            items.ForEach((row, col) =>
#pragma warning restore CA1062 // Validate arguments of public methods
            {
                var item = items[row, col];

                if (!predicate(item))
                    return;

                var distance = distanceFunc(item);
                if (distance < minDistance)
                {
                    minDistance = distance;
                    foundRow = row;
                    foundCol = col;
                }
            });

            if (foundRow == int.MinValue || foundCol == int.MinValue) return default;

            // The action gets the array slot by reference, so it can change or replace the
            // element; the return reads the slot afterwards and gives the updated value.
            action(ref items[foundRow, foundCol]);

            return items[foundRow, foundCol];
        }

        public static T FirstOrDefault<T>(this T[,] items, Func<T, bool> predicate)
        {
            if (!items.IsValid())
                return default;

            if (!predicate.IsValid())
                return default;

            int rows = items.GetLength(0);
            int cols = items.GetLength(1);

            // An array with no rows or no columns yields default without calling the predicate.
            if (rows <= 0 || cols <= 0)
                return default;

            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    var item = items[row, col];
                    if (predicate(item))
                    {
                        return item;
                    }
                }
            }

            return default;
        }
        public static void ForEach<T>(this T[,] items, Action<int, int> action)
        {
            if (!items.IsValid())
                return;

            if (!action.IsValid())
                return;

            int rows = items.GetLength(0);
            int cols = items.GetLength(1);

            if (rows <= 0 || cols <= 0)
                return;

            for (int row = 0; row < rows; row++)
            {
                for (int col = 0; col < cols; col++)
                {
                    action(row, col);
                }
            }
        }
    }
}
