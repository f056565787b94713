/*
 * Folds several values into one hash code: it starts at 17 and, for each value in order,
 * multiplies by 23 and adds that value's hash.
 */
using Broker.Common.Extensions;
using System.Collections.Generic;

namespace Broker.Common.Types
{
    public static class HashCodeHelper
    {
        public static int Combine(params object?[] values)
        {
            // An empty array, or one failing the IsValid check, yields 0.
            if (values.IsValid() is false || values.Any() is false)
                return 0;

            // unchecked lets the multiply-add wrap on overflow rather than throw; hashes 5 then 2
            // give 17*23+5 = 396, then 396*23+2 = 9110.
            unchecked
            {
                int hash = 17;
                foreach (var v in values)
                    hash = hash * 23 + (v?.GetHashCode() ?? 0);
                return hash;
            }
        }

        public static int Combine<T>(IReadOnlyList<T>? values)
            where T : struct
        {
            if (values.IsValid() is false || values.Any() is false)
                return 0;

            unchecked
            {
                int hash = 17;
                for (int i = 0; i < values.Count; i++)
                    hash = hash * 23 + values[i].GetHashCode();
                return hash;
            }
        }
    }
}
