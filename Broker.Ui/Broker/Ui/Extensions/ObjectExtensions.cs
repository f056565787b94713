/*
 * Null check for reference types; value types use the struct overload.
 */
using System;

namespace Broker.Ui.Extensions {
    internal static class ObjectExtensions {
        public static Boolean IsValid<T>(this T self) where T : class {
            return self != null;
        }
    }
}
