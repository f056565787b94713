using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Microsoft.Extensions.Caching.Memory;

namespace Broker.Common.Helpers
{
    public static class MemoryCacheHelper
    {
        private static readonly ConcurrentDictionary<(IMemoryCache, object), SemaphoreSlim> s_locks = new();

        /// <summary>
        /// The cached value, or the factory's, created once at a time per key. The factory sets the
        /// entry's options; a null result is cached too, for as long as the factory's options say.
        /// </summary>
        public static async Task<T?> GetOrCreateEx<T>(this IMemoryCache self, object key, Func<MemoryCacheEntryOptions, Task<T>> factory)
        {
            if (self.TryGetValue(key, out T? value))
            {
                return value;
            }

            var semaphore = s_locks.GetOrAdd((self, key), _ => new SemaphoreSlim(1, 1));
            await semaphore.WaitAsync().IgnoreContext();
            try
            {
                if (self.TryGetValue(key, out value))
                {
                    return value;
                }

                var options = new MemoryCacheEntryOptions();
                value = await factory(options).IgnoreContext();
                self.Set(key, value, options);

                return value;
            }
            finally
            {
                semaphore.Release();
            }
        }
    }
}
