/*
 * Provides cache-aside helpers for System.Runtime.Caching caches. GetOrCreateEx returns a cached
 * value or runs an async factory, and only one caller at a time per (cache, key) runs the factory
 * while the others wait and then read its result. Coordination uses a static dictionary of
 * ref-counted semaphores, where an entry exists only while callers for that key are in flight. The
 * policy-based overload copies its policy into the CacheEntryOptions of the factory overload, and
 * Clear empties a MemoryCache by removing every key.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Broker.Common.Extensions;

using System.Diagnostics.CodeAnalysis;
using System;

public sealed class CacheEntryOptions
{
    public CacheItemPriority Priority { get; set; }
    public DateTimeOffset AbsoluteExpiration { get; set; } = ObjectCache.InfiniteAbsoluteExpiration;
    public TimeSpan SlidingExpiration { get; set; } = ObjectCache.NoSlidingExpiration;
    public CacheEntryRemovedCallback? RemovedCallback { get; set; }
    internal CacheItemPolicy ToPolicy() => new CacheItemPolicy
    {
        AbsoluteExpiration = AbsoluteExpiration,
        SlidingExpiration = SlidingExpiration,
        Priority = Priority,
        RemovedCallback = RemovedCallback
    };
}

public static class MemoryCacheExtensions
{
    /// <summary>
    /// Built per call, so the five-minute expiry counts from when the factory runs, not from a
    /// fixed start.
    /// </summary>
    static CacheItemPolicy GetDefaultPolicy() => new()
    {
        AbsoluteExpiration = DateTimeOffset.UtcNow.AddMinutes(5)
    };

    public static void Clear(this MemoryCache self)
    {
        foreach (var key in self.ToList())
        {
            self.Remove(key.Key);
        }
    }

    public static Task<T?> GetOrCreateEx<T>(this ObjectCache self, object key, Func<Task<T>> func, Func<CacheItemPolicy>? options = null)
    {
        if (!key.IsValid())
            return Task.FromResult(default(T));
        
        return self.GetOrCreateEx<T>(key, entry =>
        {
            // Runs only on a cache miss while holding the per-key lock, so options is not invoked
            // when a value is already cached.
            var policy = options.IsValid()
                    ? options()
                    : GetDefaultPolicy();

            entry.AbsoluteExpiration = policy.AbsoluteExpiration;
            entry.SlidingExpiration = policy.SlidingExpiration;
            entry.Priority = policy.Priority;
            entry.RemovedCallback = policy.RemovedCallback;

            return func();
        });
    }

    public static async Task<T?> GetOrCreateEx<T>(this ObjectCache cache, object key, Func<CacheEntryOptions, Task<T>> func)
    {
        if (!key.IsValid())
            return default;

        // Keys are compared by their string form, so 1 and "1" share an entry.
        string strKey = key.ToString();

        // 1) Try get
        var cached = cache.Get(strKey);
        // A stored value of another type fails this test and is treated as a miss.
        if (cached is T value)
        {
            return value;
        }

        // 2) Get/create a keyed lock entry with ref counting
        var lockKey = new LockKey(cache, strKey); // key includes cache identity and key string
        LockEntry entry;
        while (true)
        {
            entry = s_locks.GetOrAdd(lockKey, _ => new LockEntry());

            // Mark that we are using it. The entry isn't removed unless RefCount hits 0.
            lock (entry)
            {
                // RefCount -1 marks an entry already removed from s_locks. A caller that fetched
                // it just before removal loops and calls GetOrAdd again, so no caller joins a
                // retired semaphore.
                if (entry.RefCount >= 0)
                {
                    entry.RefCount++;
                    break;
                }
            }
        }

        await entry.Semaphore.WaitAsync().IgnoreContext();
        try
        {
            // 3) Double-check after acquiring the lock
            cached = cache.Get(strKey);
            if (cached is T v)
            {
                return v;
            }

            // 4) Run user factory (as the REAL caller), setting per-entry options deferred to the factory
            var entryOptions = new CacheEntryOptions();
            var result = await func(entryOptions).IgnoreContext();

            // A null result is returned without being cached, so the next call runs the factory
            // again.
            if (result == null)
                return result;

            // 5) Store with the per-entry policy
            cache.Set(strKey, result, entryOptions.ToPolicy());
            return result;
        }
        finally
        {
            entry.Semaphore.Release();

            // 6) only remove when the count is zero
            lock (entry)
            {
                // Example: A and B miss together, so RefCount is 2. A stores the value and drops
                // the count to 1. B then wakes, finds the value and drops the count to 0, and the
                // entry is set to -1 and removed.
                if (--entry.RefCount == 0)
                {
                    entry.RefCount = -1;
                    s_locks.TryRemove(lockKey, out _);
                }
            }
        }
    }

    // One keyed lock per (cache, key), ref-counted so only the owning caller rendezvous on the same semaphore
    private static readonly ConcurrentDictionary<LockKey, LockEntry> s_locks = new();
    private sealed class LockEntry
    {
        public readonly SemaphoreSlim Semaphore = new(1, 1);
        public int RefCount;
    }

    private readonly struct LockKey(ObjectCache cache, string key) : IEquatable<LockKey>
    {
        private readonly ObjectCache _cache = cache;
        private readonly string _key = key;

        public bool Equals(LockKey other)
            => ReferenceEquals(_cache, other._cache) && string.Equals(_key, other._key, StringComparison.Ordinal);

        public override bool Equals(object? obj) => obj is LockKey other && Equals(other);

        /// <summary>
        /// RuntimeHelpers.GetHashCode gives an identity hash, consistent with the ReferenceEquals
        /// test in Equals.
        /// </summary>
        public override int GetHashCode()
            => Types.HashCodeHelper.Combine(RuntimeHelpers.GetHashCode(_cache), _key?.GetHashCode() ?? 0);
    }
}
