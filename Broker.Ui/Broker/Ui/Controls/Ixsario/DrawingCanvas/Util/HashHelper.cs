using System.Collections.Generic;
using System.Linq;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Util
{
    public static class HashHelper
    {
        /// <summary>
        /// Gets a hash for the <see cref="args"/> passed.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static int GetHashCode(params object[] args)
        {
            int hash = 13;

            foreach (var p in args)
                hash = (hash * 7) + (p?.GetHashCode() ?? hash);

            return hash;
        }

        /// <summary>
        /// Gets a byte hash for a list of objects that can be compared for equality.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static byte[] GetEqualityHash(params object[] args)
        {
            return args.Select(p => System.BitConverter.GetBytes(p?.GetHashCode() ?? 0).AsEnumerable()).Aggregate((ag, next) => ag.Concat(next)).ToArray();
        }

        /// <summary>
        /// Determines whether the <see cref="equalityHash"/> byte array is equal to another <see cref="otherEqualityHash"/>.
        /// </summary>
        /// <param name="equalityHash"></param>
        /// <param name="otherEqualityHash"></param>
        /// <returns></returns>
        public static bool IsEqualityHashEqual(this byte[] equalityHash, byte[] otherEqualityHash)
        {
            return equalityHash.SequenceEqual(otherEqualityHash);
        }

        /// <summary>
        /// Appends the <see cref="args"/> instance to the <see cref="equalityHash"/>.
        /// </summary>
        /// <param name="equalityHash"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public static byte[] AppendToEqualityHash(this byte[] equalityHash, params object[] args)
        {
            var hash = GetEqualityHash(args);
            var newHash = new byte[equalityHash.Length + hash.Length];
            equalityHash.CopyTo(newHash, 0);
            hash.CopyTo(newHash, equalityHash.Length);
            return newHash;
        }
    }
}
