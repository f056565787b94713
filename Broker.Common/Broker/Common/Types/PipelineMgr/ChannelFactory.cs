/*
 * Builds System.Threading.Channels channels for an element type: unbounded for non-positive
 * capacity, otherwise bounded with drop-oldest. The non-generic Create resolves the generic
 * overload by reflection, so callers holding only a runtime Type get the channel back as object
 * and must cast it.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Channels;

namespace Broker.Common.Types.PipelineMgr
{
    public static class ChannelFactory
    {
        public static object Create(Type type, int capacity)
        {
            // Picks the generic overload taking one int parameter, closes it over the given type
            // and invokes it statically.
            return typeof(ChannelFactory)
                .GetMethods(BindingFlags.Public | BindingFlags.Static)
                .First(x => 
                    x.Name == "Create" &&
                    x.IsGenericMethodDefinition && 
                    x.GetParameters().Length == 1 &&
                    x.GetParameters()[0].ParameterType == typeof(int))
                .MakeGenericMethod(type)
                .Invoke(null, new object[] { capacity });
        }

        /// <summary>
        /// Create channel with explicit back-pressure policy.
        /// - capacity &lt;= 0: unbounded, single reader
        /// - capacity > 0: BoundedChannel with DropOldest (the oldest buffered item is
        ///   discarded when full), single reader and single writer
        /// </summary>
        public static Channel<T> Create<T>(int capacity)
        {
            if (capacity <= 0)
            {
                // The unbounded path still allows many writers, while the bounded path assumes a
                // single writer.
                var options = new UnboundedChannelOptions
                {
                    SingleReader = true,
                    SingleWriter = false
                };
                return Channel.CreateUnbounded<T>(options);
            }
            // With capacity 2, writing A, B, C leaves B and C buffered, so writers never wait.
            var boundedOptions = new BoundedChannelOptions(capacity)
            {
                FullMode = BoundedChannelFullMode.DropOldest,
                SingleReader = true,
                SingleWriter = true,
            };
            return Channel.CreateBounded<T>(boundedOptions);
        }
    }
}
