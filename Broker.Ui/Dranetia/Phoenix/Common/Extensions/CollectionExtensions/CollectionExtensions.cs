namespace Dranetia.Phoenix.Common.Extensions.CollectionExtensions
{
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    /// <summary>
    ///     Provides extensions methods for the common <see cref="ICollection{T}" /> type interfaces.
    /// </summary>
    public static class CollectionExtensions
    {
        public static void AddHead<T>(this IList<T> list, T item)
        {
            list.Insert(0, item);
        }

        public static void Push<T>(this IList<T> list, T item)
        {
            list.Insert(0, item);
        }

        /// <summary>
        ///     Adds the items provided to end of the <paramref name="queue" />.
        /// </summary>
        /// <typeparam name="T">The type to be held in the Collection</typeparam>
        /// <param name="queue">The Queue.</param>
        /// <param name="items">The items to add to the <paramref name="queue" />.</param>
        public static void EnqueueRange<T>(this Queue<T> queue, IEnumerable<T> items)
        {
            items.ForEach(queue.Enqueue);
        }

        /// <summary>
        ///     Checks whether the given index is a valid index for the <see cref="ICollection{T}" />
        /// </summary>
        /// <typeparam name="T">The type of the collection.</typeparam>
        /// <param name="collection">The collection.</param>
        /// <param name="index">The index to be tested.</param>
        /// <returns>true if the index is valid for the collection; otherwise, false.</returns>
        public static bool IsValidIndex<T>(this ICollection<T> collection, int index)
        {
            return index >= 0 && index < collection.Count;
        }

        /// <summary>
        ///     Enumerates all the items in a <see cref="Queue{T}" />, removing the items as it does so.
        /// </summary>
        /// <typeparam name="T">The type contained by the <see cref="Queue{T}" />.</typeparam>
        /// <param name="queue">The <see cref="Queue{T}" />  to be emptied.</param>
        /// <returns>All the items that were contained by the <paramref name="queue" /> in the order released.</returns>
        public static IEnumerable<T> DequeueAll<T>(this Queue<T> queue)
        {
            while (queue.Count > 0)
            {
                yield return queue.Dequeue();
            }
        }

        /// <summary>
        ///     Add all the items in <paramref name="items" /> to the given <paramref name="collection" />.
        /// </summary>
        /// <typeparam name="T">The type contained in the collection.</typeparam>
        /// <param name="collection">The <see cref="ICollection{T}" /> to be enhanced.</param>
        /// <param name="items">The items to be added to the collection.</param>
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            if (collection is List<T> list)
            {
                list.AddRange(items);
            }
            else
            {
                items.ForEach(collection.Add);
            }
        }

        /// <summary>
        ///     Given a map will either find the existing value associated with the <paramref name="key" /> and remove it
        ///     from the <paramref name="map" /> , or return the default value.
        /// </summary>
        /// <typeparam name="TKey">The map key type.</typeparam>
        /// <typeparam name="TValue">The map value type.</typeparam>
        /// <param name="map">Provides a registry of objects that consumers can look up.</param>
        /// <param name="key">The identifier for the desired lookup value.</param>
        /// <returns>The found value or default if the key is missing.</returns>
        public static TValue FindAndRemove<TKey, TValue>(this IDictionary<TKey, TValue> map, TKey key)
        {
            return map.TryGetValue(key, out var value) ? map.Remove(key) ? value : value : default(TValue);
        }

        /// <summary>
        ///     Given a map find the existing value associated with the <paramref name="key" /> or create a new instance using the
        ///     <paramref name="valueFactory" /> if necessary and add to the <paramref name="dictionary" />.
        /// </summary>
        /// <typeparam name="TKey">The map key type.</typeparam>
        /// <typeparam name="TValue">The map value type.</typeparam>
        /// <param name="dictionary">Provides a registry of objects that consumers can look up.</param>
        /// <param name="key">The identifier for the desired lookup value.</param>
        /// <param name="valueFactory">The factory from which to create a value that is missing from the expected dictionary.</param>
        /// <returns>The found or newly created value.</returns>
        public static TValue FindOrCreate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            System.Func<TKey, TValue> valueFactory)
        {
            if (dictionary.TryGetValue(key, out var value))
            {
                return value;
            }

            value = valueFactory(key);
            dictionary.Add(key, value);
            return value;
        }

        /// <summary>
        ///     Finds a value in the <see cref="Dictionary{TKey,TValue}" /> if the key exists; otherwise the provided default value.
        ///     The default of <typeparamref name="TValue" /> if no default provided.
        /// </summary>
        /// <param name="dictionary">The dictionary to search.</param>
        /// <param name="key">The key to look up; a null key yields the default value.</param>
        /// <param name="defaultValue">The value returned when the key is missing.</param>
        /// <returns>The found value or <paramref name="defaultValue" />.</returns>
        public static TValue Find<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key,
            TValue defaultValue = default(TValue))
        {
            if (key == null)
            {
                return defaultValue;
            }

            return dictionary.TryGetValue(key, out var value) ? value : defaultValue;
        }

        /// <summary>
        ///     Provides an array extension that executes the <paramref name="action" /> taking each item as an argument.
        /// </summary>
        /// <typeparam name="T">The type in the array.</typeparam>
        /// <param name="source">The collection to-iterate.</param>
        /// <param name="action">Action which takes each item as an argument.</param>
        public static void ForEach<T>(this IEnumerable<T> source, System.Action<T> action)
        {
            source = source ?? Enumerable.Empty<T>();
            foreach (var item in source)
            {
                action(item);
            }
        }

        /// <summary>
        ///     Provides an array extension that asynchronously executes the <paramref name="action" /> taking each item as an
        ///     argument.
        /// </summary>
        /// <typeparam name="T">The type in the array.</typeparam>
        /// <param name="source">The collection to-iterate.</param>
        /// <param name="action">Action which takes each item as an argument.</param>
        /// <returns>The task awaiting the completion of all actions.</returns>
        public static async Task ForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> action)
        {
            source = source ?? Enumerable.Empty<T>();
            foreach (var item in source)
            {
                await action(item);
            }
        }

        /// <summary>
        ///     Provides an array extension that executes the <paramref name="action" /> taking each item as an argument.
        /// </summary>
        /// <typeparam name="T">The type in the array.</typeparam>
        /// <typeparam name="TArg">The type of the argument.</typeparam>
        /// <param name="source">The collection to-iterate.</param>
        /// <param name="action">Action which takes each item as an argument.</param>
        /// <param name="arg">The argument to be provided to <paramref name="action" />.</param>
        public static void ForEach<T, TArg>(this IEnumerable<T> source, Action<T, TArg> action, TArg arg)
        {
            foreach (var item in source)
            {
                action(item, arg);
            }
        }

        /// <summary>
        ///     Provides an array extension that executes the <paramref name="action" />. Taking each item and its index as
        ///     arguments.
        /// </summary>
        /// <typeparam name="T">The type in the array.</typeparam>
        /// <param name="source">The collection to-iterate.</param>
        /// <param name="action">Action which takes each item and its index as an argument.</param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<int, T> action)
        {
            var index = 0;
            source = source ?? Enumerable.Empty<T>();
            foreach (var item in source)
            {
                action(index++, item);
            }
        }

        /// <summary>
        ///     Provides a list extension that executes the <paramref name="action" /> taking each item as an argument.
        /// </summary>
        /// <typeparam name="T">The type in the list.</typeparam>
        /// <param name="source">The collection to-iterate.</param>
        /// <param name="action">Action which takes each item as an argument.</param>
        public static void ForEach<T>(this IList<T> source, Action<T> action)
        {
            source = source ?? new List<T>();
            foreach (var item in source)
            {
                action(item);
            }
        }

        public static void ForEach<TKey, TValue>(this IEnumerable<Tuple<TKey, TValue>> tuples, Action<TKey, TValue> action)
        {
            tuples.ForEach(kv => action(kv.Item1, kv.Item2));
        }

        public static Task ForEachAsync<TKey, TValue>(this IEnumerable<Tuple<TKey, TValue>> tuples, Func<TKey, TValue, Task> action)
        {
            return tuples.ForEachAsync(async kv => await action(kv.Item1, kv.Item2));
        }

        /// <summary>
        ///     Determines whether a value is a member of a set of values.
        /// </summary>
        /// <typeparam name="T">The set type.</typeparam>
        /// <param name="item">The value to test.</param>
        /// <param name="items">The set of values to check membership in.</param>
        /// <returns>
        ///     true if value is found in items; otherwise, false.
        /// </returns>
        public static bool In<T>(this T item, params T[] items)
        {
            return item.In(items.AsEnumerable());
        }

        /// <summary>
        ///     Determines whether a value is a member of a set of values.
        /// </summary>
        /// <typeparam name="T">The set type.</typeparam>
        /// <param name="item">The value to test.</param>
        /// <param name="items">The set of values to check membership in.</param>
        /// <returns>
        ///     true if value is found in items; otherwise, false.
        /// </returns>
        public static bool In<T>(this T item, IEnumerable<T> items)
        {
            var set = items as ISet<T>;
            return set?.Contains(item) ?? items.Contains(item);
        }

        /// <summary>
        ///     Finds the index for a matching item in the given list; otherwise the default, -1, if not found.
        /// </summary>
        /// <typeparam name="T">The type contained in the collection.</typeparam>
        /// <param name="source">The collection to be searched.</param>
        /// <param name="item">The item to search for.</param>
        /// <param name="defaultIndex">The default to use, -1 if not given.</param>
        /// <returns>The index of the item found, -1 if not found.</returns>
        public static int IndexOf<T>(this IEnumerable<T> source, T item, int defaultIndex = -1)
        {
            if (source is IList<T> list)
            {
                var index = list.IndexOf(item);
                return index >= 0 ? index : defaultIndex;
            }

            return IndexOf(source, n => EqualityComparer<T>.Default.Equals(item, n), defaultIndex);
        }

        /// <summary>
        ///     Finds the index of the first item that satisfies the <paramref name="predicate" />.
        /// </summary>
        /// <typeparam name="T">The type contained in the collection.</typeparam>
        /// <param name="source">The collection to be searched.</param>
        /// <param name="predicate">The test applied to each item.</param>
        /// <param name="defaultIndex">The default to use, -1 if not given.</param>
        /// <returns>The index of the first matching item; otherwise <paramref name="defaultIndex" />.</returns>
        public static int IndexOf<T>(this IEnumerable<T> source, System.Func<T, bool> predicate, int defaultIndex = -1)
        {
            var item = source.Select((n, index) => new Tuple<T, int>(n, index)).FirstOrDefault(tp => predicate(tp.Item1));
            return item?.Item2 ?? defaultIndex;
        }

        /// <summary>
        ///     Clears the <paramref name="collection" /> and adds all the items provided, in effect replacing the items of the
        ///     <paramref name="collection" />.
        /// </summary>
        /// <typeparam name="T">The type to be held in the <see cref="ICollection{T}" />.</typeparam>
        /// <param name="collection">The <see cref="ICollection{T}" />  containing the items.</param>
        /// <param name="items">The items to add to the <paramref name="collection" />.</param>
        public static void Reload<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            collection.Clear();
            collection.AddRange(items);
        }

        /// <summary>
        ///     Reverses the position of two members of an <see cref="IList{T}" />
        /// </summary>
        /// <param name="list">Containing collection.</param>
        /// <param name="indexA">The index of the first item.</param>
        /// <param name="indexB">The index of the second item.</param>
        public static void Swap<T>(this IList<T> list, int indexA, int indexB)
        {
            var tmp = list[indexA];
            list[indexA] = list[indexB];
            list[indexB] = tmp;
        }

        /// <summary>
        ///     Utility method for creating an <see cref="IEnumerable{T}" /> containing <paramref name="item" />.
        /// </summary>
        /// <typeparam name="T">The type</typeparam>
        /// <param name="item">The item to include in the enumerable.</param>
        /// <returns>An empty enumerable if <paramref name="item" /> is null; otherwise, an enumerable containing the item.</returns>
        public static IEnumerable<T> ToEnumerable<T>(this T item)
        {
            return item != null ? new[] { item } : Enumerable.Empty<T>();
        }

        /// <summary>
        ///     Creates an <see cref="ObservableCollection{T}" /> from an <see cref="IEnumerable{T}" />.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> enumerableCollection)
        {
            return new ObservableCollection<T>(enumerableCollection ?? Enumerable.Empty<T>());
        }

        /// <summary>
        ///     Converts the <paramref name="source" /> to a <see cref="HashSet{T}" />
        /// </summary>
        /// <typeparam name="T">Set Type</typeparam>
        /// <param name="source">The source of T.</param>
        /// <returns>A <see cref="HashSet{T}" /> containing all <param name="source" />.</returns>
        public static HashSet<T> ToSet<T>(this IEnumerable<T> source)
        {
            return source as HashSet<T> ?? new HashSet<T>(source);
        }

        /// <summary>
        ///     Converts the <paramref name="source" /> to a <see cref="HashSet{T}" />
        /// </summary>
        /// <typeparam name="T">Set Type</typeparam>
        /// <param name="source">The source of T.</param>
        /// <param name="equalityComparer">The comparer used when a new set is created.</param>
        /// <returns>A <see cref="HashSet{T}" /> containing all <param name="source" />.</returns>
        public static HashSet<T> ToSet<T>(this IEnumerable<T> source, IEqualityComparer<T> equalityComparer)
        {
            return source as HashSet<T> ?? new HashSet<T>(source, equalityComparer);
        }

        /// <summary>
        ///     Converts the <paramref name="source" /> to a <see cref="SortedSet{T}" />
        /// </summary>
        /// <typeparam name="T">Set Type</typeparam>
        /// <param name="source">The source of T.</param>
        /// <returns>A <see cref="SortedSet{T}" /> containing all <param name="source" />.</returns>
        public static SortedSet<T> ToSortedSet<T>(this IEnumerable<T> source)
        {
            return source as SortedSet<T> ?? new SortedSet<T>(source);
        }

        /// <summary>
        ///     Converts the <paramref name="source" /> to a <see cref="SortedSet{T}" />
        /// </summary>
        /// <typeparam name="T">Set Type</typeparam>
        /// <param name="source">The source of T.</param>
        /// <param name="comparer">The comparer to use.</param>
        /// <returns>A <see cref="SortedSet{T}" /> containing all <param name="source" />.</returns>
        public static SortedSet<T> ToSortedSet<T>(this IEnumerable<T> source, IComparer<T> comparer)
        {
            return new SortedSet<T>(source, comparer);
        }

        /// <summary>
        ///     Tries to add the provided value to the dictionary.
        ///     This extension is OK with adding null values to the dictionary; a null key is rejected and returns false.
        ///     This extension does not throw on collisions and returns the add result
        /// </summary>
        /// <typeparam name="TKey">The dictionary key type.</typeparam>
        /// <typeparam name="TValue">The dictionary value type.</typeparam>
        /// <param name="dictionary">The target dictionary.</param>
        /// <param name="key">The key to add.</param>
        /// <param name="value">The value to add.</param>
        /// <returns>
        ///     true if the key/value pair was added; otherwise, false.
        /// </returns>
        public static bool TryAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (key == null)
            {
                return false;
            }

            if (dictionary.ContainsKey(key))
            {
                return false;
            }

            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        ///     Filters a sequence of values of a non-nullable type based on a predicate.
        /// </summary>
        /// <typeparam name="T">The source sequence</typeparam>
        /// <param name="source">A sequence to filter.</param>
        /// <returns>A sequence that contains non-null elements of the original sequence.</returns>
        public static IEnumerable<T> WhereNotNull<T>(this IEnumerable<T> source)
        {
            //ReSharper disable once PossibleNullReferenceException
            return source.Where(item => item != null);
        }

        /// <summary>
        ///     Returns the item that follows <paramref name="currentValue" /> in the list; the first item if
        ///     <paramref name="currentValue" /> is not found. At the end of the list the first item is returned if
        ///     <paramref name="allowLoop" /> is set, otherwise <paramref name="currentValue" />.
        /// </summary>
        public static T Next<T>(this IList<T> list, T currentValue, bool allowLoop = false)
        {
            if (list == null)
            {
                throw new System.ArgumentNullException();
            }

            if (list.Count == 0)
            {
                throw new System.ArgumentException("List cannot be empty");
            }

            var index = list.IndexOf(currentValue);
            if (index < 0)
            {
                return list[0];
            }

            var nextIndex = index + 1;
            if (nextIndex <= list.Count - 1)
            {
                return list[nextIndex];
            }

            return allowLoop ? list[0] : currentValue;
        }

        /// <summary>
        ///     Splits a collection into an enumberable of batch-groups based on the size.
        /// </summary>
        /// <typeparam name="T">The member type of the source Collection</typeparam>
        /// <param name="source">The source collection.</param>
        /// <param name="size">The size of each batch-group.</param>
        /// <returns>An IEnumberable of T batch-grouped collections..</returns>
        public static IEnumerable<IEnumerable<T>> Batch<T>(this IEnumerable<T> source, int size)
        {
            T[] bucket = null;
            var count = 0;

            foreach (var item in source)
            {
                bucket = bucket ?? new T[size];
                bucket[count++] = item;

                if (count != size)
                {
                    continue;
                }

                yield return bucket;

                bucket = null;
                count = 0;
            }

            // Return the last bucket with all remaining elements
            if (bucket != null && count > 0)
            {
                System.Array.Resize(ref bucket, count);
                yield return bucket;
            }
        }


        /// <summary>
        ///     Provides a means to atomically add or update a <see cref="ConcurrentDictionary{TKey,TValue}" /> with a new value.
        /// </summary>
        /// <typeparam name="TKey">The key type.</typeparam>
        /// <typeparam name="TValue">The value type.</typeparam>
        /// <param name="dictionary">The <see cref="ConcurrentDictionary{TKey,TValue}" /> to atomically be added or updated.</param>
        /// <param name="key">The key to be added or updated.</param>
        /// <param name="newValue">The value to be added or updated.</param>
        public static void AddOrUpdate<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key,
            TValue newValue)
        {
            dictionary.AddOrUpdate(key, newValue, (k, oldValue) => newValue);
        }

        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue newValue)
        {
            if (dictionary.ContainsKey(key))
            {
                dictionary[key] = newValue;
            }
            else
            {
                dictionary.Add(key, newValue);
            }
        }

        /// <summary>
        ///     Evaluates each item in the list as an object to the cast.
        /// </summary>
        /// <param name="list">The list to enumerate.</param>
        /// <param name="func">Takes the item as the sole argument.</param>
        /// <returns>The result of the first item to match the value of true for the predicate.</returns>
        public static bool Any(IList list, System.Func<object, bool> func)
        {
            foreach (var obj in list)
            {
                if (func(obj))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        ///     Returns the first object in the given enumerable that is of the give generic type or
        ///     <see cref="default" /> if no matching object can be found.
        /// </summary>
        /// <typeparam name="TSource">The type of the desired object.</typeparam>
        /// <param name="source">The collection to evaluate.</param>
        /// <param name="predicate">The test to supply on each item of the give type.</param>
        /// <returns>An Object of <typeparam name="TSource" /> or <see cref="default" /></returns>
        public static TSource FirstOrDefault<TSource>(this IEnumerable source, Func<TSource, bool> predicate = null)
        {
            foreach (var item in source)
            {
                if (!(item is TSource))
                {
                    continue;
                }

                var castItem = (TSource)item;

                if (predicate == null)
                {
                    return castItem;
                }

                if (predicate(castItem))
                {
                    return castItem;
                }
            }

            return default(TSource);
        }

        /// <summary>
        ///     Executes a for-each operation on an <see cref="IEnumerable{T}" /> in which iterations may run in parallel.
        /// </summary>
        /// <typeparam name="T">The type of the elements of <paramref name="source" />.</typeparam>
        /// <param name="source">An enumerable data source.</param>
        /// <param name="body">An asynchronous delegate that is invoked once per element in the data source.</param>
        /// <param name="maxDegreeOfParallelism">The number of partitions processed concurrently.</param>
        /// <param name="cancelToken">The token that stops each partition after its current item.</param>
        /// <returns>A Task that represents the entire for asynchronous operation.</returns>
        public static Task ParallelForEachAsync<T>(this IEnumerable<T> source, Func<T, Task> body,
            int maxDegreeOfParallelism = 16, CancellationToken? cancelToken = null)
        {
            var tasks = Partitioner.Create(source)
                .GetPartitions(maxDegreeOfParallelism)
                .Select(partition => Task.Run(async () =>
                {
                    using (partition)
                    {
                        var errors = new List<Exception>();
                        while (partition.MoveNext())
                        {
                            try
                            {
                                await body(partition.Current);
                            }
                            catch (System.Exception ex)
                            {
                                errors.Add(ex);
                            }

                            if (cancelToken?.IsCancellationRequested == true)
                            {
                                break;
                            }
                        }

                        if (errors.Count > 0)
                        {
                            throw new AggregateException(errors);
                        }
                    }
                }));

            return Task.WhenAll(tasks);
        }

        /// <summary>
        ///     Gets the selection state of a query. The selection state has three variations:
        ///     1. all elements are selected (true)
        ///     2. some elements in the query are selected and some are unselected (null)
        ///     3. all elements in the query are unselected (false).
        /// </summary>
        /// <typeparam name="T">The query element</typeparam>
        /// <param name="source">An enumerable data source.</param>
        /// <param name="isSelectedFunc">The function used to determine the given item's selection state.</param>
        /// <returns>The selection state of a query.</returns>
        public static bool? GetSelectionState<T>(this IEnumerable<T> source, Func<T, bool> isSelectedFunc)
        {
            var first = source.FirstOrDefault();
            if (first == null)
            {
                return false;
            }

            var state = (bool?)isSelectedFunc(first);

            if (state.HasValue)
            {
                foreach (var item in source.Skip(1))
                {
                    if (item == null || !state.Equals(isSelectedFunc(item)))
                    {
                        state = null;
                        break;
                    }
                }
            }

            return state;
        }
    }
}
