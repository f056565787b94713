/*
 * Gives ICloneable types a typed copy by casting Clone's result back.
 */
using System;

namespace Broker.Ui.Extensions
{
    internal static class CloneableExtensions
    {
        public static T Copy<T>(this T self) where T: ICloneable
        {
            return (T)self.Clone();
        }
    }
}
