using System;

namespace Broker.AnalyticsConfig.Extensions;

internal static class ArrayExtensions
{
    /// <summary>
    /// A copy of the array, or of an empty one when it is null, with the item appended.
    /// </summary>
    public static T[] AddToArray<T>(this T[]? self, T item)
    {
        var result = new T[(self?.Length ?? 0) + 1];
        self?.CopyTo(result, 0);
        result[result.Length - 1] = item;
        return result;
    }
}
