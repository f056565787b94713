/*
 * Get-or-create helpers over MemoryCache. Each one looks up the key, and on a miss awaits the
 * supplied factory through EatExceptions. The result is stored only if it is non-null, or
 * non-default for GetOrCreateValue, so empty results are not cached and are computed again on the
 * next call. Synchronous factories run on the thread pool through Task.Run. Entries expire ten
 * minutes after they are set unless the caller passes options. Concurrent misses on one key each
 * run the factory, and the last Set wins.
 */
using Microsoft.Extensions.Caching.Memory;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Broker.Ui.Extensions {
    internal static class MemoryCacheExtensions {

        /// <summary>
        /// Caller options are used unchanged; only a null argument gets the default of a ten-minute
        /// absolute expiration, counted from the Set.
        /// </summary>
        private static MemoryCacheEntryOptions GetOptions(MemoryCacheEntryOptions options = null) {
            if (!options.IsValid()) {
                options = new MemoryCacheEntryOptions {
                    AbsoluteExpirationRelativeToNow = TimeSpan.FromMinutes(10)
                };
            }
            return options;
        }

        public static void Clear(this MemoryCache self) {
            // Compacting by 1.0 asks the cache to remove 100 percent of its entries, which empties
            // it.
            self.Compact(1.0);
        }

        /// <summary>
        /// A result equal to default(O), such as 0 for int or null for a class, is returned but not
        /// cached. A real zero is therefore recomputed on every call.
        /// </summary>
        public static async Task<O> GetOrCreateValue<O>(this MemoryCache self, String key, Func<Task<O>> func, MemoryCacheEntryOptions options = null) {
            if (!self.TryGetValue(key, out O result)) {
                result = await func().EatExceptions();
                if (!EqualityComparer<O>.Default.Equals(result, default(O))) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// For class results, IsValid only checks for null, so any non-null object is cached, an
        /// empty collection included.
        /// </summary>
        public static async Task<O> GetOrCreateEx<O>(this MemoryCache self, String key, Func<Task<O>> func, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await func().EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// The arguments are passed through to func only on a miss, so callers need no closure. On
        /// a hit, p1 is ignored.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, O>(this MemoryCache self, String key, Func<I1, Task<O>> func, I1 p1, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await func(p1).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the one-argument form, passing p1 and p2 to func.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, I2, O>(this MemoryCache self, String key, Func<I1, I2, Task<O>> func, I1 p1, I2 p2, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await func(p1, p2).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the one-argument form, passing p1 to p3 to func.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, I2, I3, O>(this MemoryCache self, String key, Func<I1, I2, I3, Task<O>> func, I1 p1, I2 p2, I3 p3, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await func(p1, p2, p3).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// The synchronous factory runs on the thread pool, so the caller awaits it instead of
        /// blocking its own thread.
        /// </summary>
        public static async Task<O> GetOrCreateEx<O>(this MemoryCache self, String key, Func<O> func, MemoryCacheEntryOptions options = null)
         where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await Task.Run(func).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// Wraps func(p1) in a lambda so that Task.Run can take it as a parameterless factory.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, O>(this MemoryCache self, String key, Func<I1, O> func, I1 p1, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await Task.Run(() => {
                    return func(p1);
                }).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the one-argument synchronous form, with two arguments.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, I2, O>(this MemoryCache self, String key, Func<I1, I2, O> func, I1 p1, I2 p2, MemoryCacheEntryOptions options = null)
                  where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await Task.Run(() => {
                    return func(p1, p2);
                }).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

        /// <summary>
        /// Same as the one-argument synchronous form, with three arguments.
        /// </summary>
        public static async Task<O> GetOrCreateEx<I1, I2, I3, O>(this MemoryCache self, String key, Func<I1, I2, I3, O> func, I1 p1, I2 p2, I3 p3, MemoryCacheEntryOptions options = null)
                   where O : class {
            if (!self.TryGetValue(key, out O result)) {
                result = await Task.Run(() => {
                    return func(p1, p2, p3);
                }).EatExceptions();
                if (result.IsValid()) {
                    self.Set(key, result, GetOptions(options));
                }
            }
            return result;
        }

    }
}
