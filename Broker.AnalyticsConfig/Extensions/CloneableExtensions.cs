/*
 * Clones an ICloneable and casts the clone to T.
 */
using System;

namespace Broker.AnalyticsConfig.Extensions;

internal static class CloneableExtensions
{
    public static T Copy<T>(this ICloneable self)
        where T : ICloneable => (T)self.Clone();
}
