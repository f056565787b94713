using System;
using System.Collections.Generic;
using System.Linq;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Util
{
    public static class HashHelper
    {
        /// <summary>
        /// Each argument implementation must have a GetHashCode implementation!
        /// </summary>
        /// <param name="args">Types that have GetHashCode implementations.</param>
        /// <returns></returns>
        public static int GetHashCode(params object[] args)
        {
            var result = 13;
            foreach (var item in args)
                result = (result * 7) + (item != null ? item.GetHashCode() : result);
            return result;
        }
        /// <summary>
        /// Gets a byte array for the given parameters.
        /// This hash can be used to verify equality between two objects with <see cref="IsEqualityHashEqual"/>
        /// <para>
        /// Each argument implementation must have a GetHashCode implementation!
        /// </para>
        /// </summary>
        /// <param name="args">Types that have GetHashCode implementations.</param>
        /// <returns>Array of bytes.</returns>
        public static byte[] GetEqualityHash(params object[] args)
        {
            return args
                .Select((p) => BitConverter.GetBytes(p != null ? p.GetHashCode() : 0).AsEnumerable())
                .Aggregate(Enumerable.Empty<byte>(), (ag, next) => ag.Concat(next))
                .ToArray();
        }

        /// <summary>
        /// Checks for equality between two byte array hashes.
        /// This hash can be used to verify equality between two objects with <see cref="IsEqualityHashEqual"/>.
        /// </summary>
        /// <param name="equalityHash">Byte array that represents a combination of hashes.</param>
        /// <param name="otherEqualityHash">Second Byte array that represents a combination of hashes.</param>
        /// <returns>whether the given hashes are equal.</returns>
        public static bool IsEqualityHashEqual(this byte[] equalityHash, byte[] otherEqualityHash)
        {
            return equalityHash.SequenceEqual(otherEqualityHash);
        }

        /// <summary>
        /// Combines the current hash's byte array with a hash from the arguments.
        /// Each argument implementation must have a GetHashCode implementation!
        /// </summary>
        /// <param name="equalityHash">Byte array that represents a combination of hashes.</param>
        /// <param name="args">Types that have GetHashCode implementations.</param>
        /// <returns>Combined hash of the current equality hash and the given arguments.</returns>
        public static byte[] AppendToEqualityHash(this byte[] equalityHash, params object[] args)
        {
            var hash2 = GetEqualityHash(args);
            var result = new byte[equalityHash.Length + hash2.Length];

            equalityHash.CopyTo(result, 0);
            hash2.CopyTo(result, equalityHash.Length);

            return result;
        }
    }
}
