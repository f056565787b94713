/*
 * Compares two values of one type piece by piece, through selectors whose results are matched with
 * object.Equals or through comparer delegates, and returns false at the first mismatch.
 */
using System;

namespace Broker.Common.Types
{
    public static class EqualityHelper
    {
        public static bool EqualsAll<T>(T? a, T? b, params Func<T, object?>[] selectors)
        {
            // The same reference, including both null, counts as equal before any selector runs.
            if (ReferenceEquals(a, b))
                return true;
            if (a == null || b == null)
                return false;

            foreach (var selector in selectors)
            {
                var av = selector(a);
                var bv = selector(b);

                if (!Equals(av, bv))
                    return false;
            }

            return true;
        }

        public static bool EqualsAll<T>(T? a, T? b, params Func<T, T, bool>[] comparers)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (a == null || b == null)
                return false;

            // With no comparers passed, two distinct non-null values count as equal.
            foreach (var cmp in comparers)
            {
                if (!cmp(a, b))
                    return false;
            }

            return true;
        }
    }
}
