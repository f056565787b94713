/*
 * Helpers for string-keyed dictionaries: a typed lookup that logs failed casts, and copying of
 * entries to and from Prism NavigationParameters. SetNavParams writes each entry through Set, so
 * any entry that fails the IsValid checks is skipped without notice.
 */
using System;
using System.Collections.Generic;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Prism.Regions;

namespace Broker.AnalyticsConfig.Extensions;

internal static class DictionaryExtensions
{
    public static bool TryGetObjectValue<T, T2>(this Dictionary<string, T> self, string key, out T2 value)
    {
        var result = false;

        value = default;

        if (self.TryGetValue(key, out var obj))
            try
            {
                // Casting through object lets any stored T be cast or unboxed to T2; a type
                // mismatch throws InvalidCastException, which is caught below.
                value = (T2)(object)obj;
                // A stored value equal to default(T2), such as 0 or null, reports false even
                // though value still holds it.
                result = !EqualityComparer<T2>.Default.Equals(value, default);
            }
            catch (Exception e)
            {
                // The null-conditional call skips logging when CreateLogger returns null, so the
                // method still returns false.
                Utilities.CreateLogger()?.LogError(e, "Threw while TryGetObjectValue: " + key);
            }

        return result;
    }

    public static void SetNavParams(this Dictionary<string, object> self, NavigationParameters navParams)
    {
        if (!self.IsValid() || !navParams.IsValid())
            return;

        foreach (var param in navParams)
            self.Set(param.Key, param.Value);
    }

    public static NavigationParameters GetNavParams(this Dictionary<string, object> self)
    {
        var navParams = new NavigationParameters();

        if (!self.IsValid())
            return navParams;

        foreach (var keyValuePair in self)
            navParams.Add(keyValuePair.Key, keyValuePair.Value);

        return navParams;
    }

    public static void Set(this Dictionary<string, object> self, string key, object value)
    {
        if (!self.IsValid() || !key.IsValid() || !value.IsValid())
            return;

        // The indexer replaces an existing entry with the same key instead of throwing.
        self[key] = value;
    }
}
