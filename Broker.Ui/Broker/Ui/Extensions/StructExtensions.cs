/*
 * True when a value differs from its type's default, for example any nonzero int.
 */
using System;

namespace Broker.Ui.Extensions {
    internal static class StructExtensions {
        public static Boolean IsValid<T>(this T self) where T : struct {
            return !self.Equals(default(T));
        }
    }
}
