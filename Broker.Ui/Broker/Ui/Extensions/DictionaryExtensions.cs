/*
 * Moves entries between string-keyed dictionaries and Prism NavigationParameters, and reads typed
 * values out of dictionaries. Copying into a dictionary goes through Set, so entries whose key or
 * value fails IsValid are skipped, while copying out adds every entry.
 */
using System.Collections.Generic;
using Broker.Common.Extensions;
using Microsoft.Extensions.Logging;
using Prism.Regions;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace Broker.Ui.Extensions
{
    internal static class DictionaryExtensions
    {
        public static bool TryGetObjectValue<T, T2>(this Dictionary<string, T> self, string key, out T2 value)
        {
            var tryPass = false;
            value = default;
            
            if (self.TryGetValue(key, out var dictionarySingleValue))
            {
                try
                {
                    value = (T2)(object)dictionarySingleValue;
                    // A value equal to default(T2), such as 0, false or null, counts as failure
                    // even when the key exists, so a stored zero reads as missing.
                    tryPass = !EqualityComparer<T2>.Default.Equals(value, default);
                }
                catch (System.Exception ex)
                {
                    // A failed cast is logged and reported as false instead of thrown, and value
                    // stays default.
                    Types.Utilities.CreateLogger().LogError(ex, "Threw while TryGetObjectValue: {Key}", key);
                }
            }

            return tryPass;
        }
        
        public static void SetNavParams(this Dictionary<string, object> self, NavigationParameters navParams)
        {
            if (self.IsValid() && navParams.IsValid())
            {
                foreach (var navParam in navParams)
                {
                    self.Set(navParam.Key, navParam.Value);
                }
            }
        }
    
        public static NavigationParameters GetNavParams(this Dictionary<string, object> self)
        {
            var navParams = new NavigationParameters();
        
            if (self.IsValid())
            {
                foreach (var item in self)
                {
                    navParams.Add(item.Key, item.Value);
                }    
            }

            return navParams;
        }

        public static void Set(this Dictionary<string, object> self, string key, object value)
        {
            // An invalid dictionary, key or value makes this a silent no-op; otherwise an existing
            // key is overwritten.
            if (self.IsValid() && key.IsValid() && value.IsValid())
            {
                self[key] = value;
            }
        }
    }
}
