/*
 * Static string helpers: random short ids, cleanup and comparison helpers, FNV-1a and MD5 hashes,
 * line appending and an indented exception dump. The cleanup, comparison and hash helpers all test
 * input with IsValid and return null, false or 0 for null, empty or whitespace-only strings
 * instead of throwing.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Broker.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Each thread gets its own Random, created lazily in GenerateId, so no locking is needed;
        /// a ThreadStatic field starts out null on every thread.
        /// </summary>
        [ThreadStatic]
        private static Random s_random;
        /// <summary>
        /// The shared seed counter is incremented atomically, so Randoms created on different
        /// threads in the same tick still get distinct seeds.
        /// </summary>
        private static int s_idSeed = Environment.TickCount;

        private static readonly char[] s_idChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".ToCharArray();
        private const int IdLength = 11;
        /// <summary>
        /// A 6-bit chunk can take 64 values, but only 62 of them map to a character; GenerateId
        /// skips chunks of 62 and 63.
        /// </summary>
        private const int IdCharsLen = 62;
        private const int IdMask = 63;

        public static string GenerateId()
        {
            var random = s_random ?? (s_random = new Random(Interlocked.Increment(ref s_idSeed)));

            var result = new char[IdLength];
            var resultIndex = 0;

            while (resultIndex < IdLength)
            {
                int next = random.Next();

                // Each draw is cut into 6-bit chunks, low bits first. For example, if the low 12
                // bits are 111110000101, the first chunk is 5 and gives 'F', and the next chunk,
                // 62, is skipped. A draw can therefore fill fewer slots, and the outer loop draws
                // again until all 11 are set.
                for (int i = 0; i < 31 && resultIndex < IdLength; i += 6)
                {
                    int mask = next & IdMask;

                    next >>= 6;

                    if (mask >= IdCharsLen)
                    {
                        continue;
                    }

                    result[resultIndex++] = s_idChars[mask];
                }
            }

            return new string(result);
        }

        /// <summary>
        /// Only ASCII spaces are removed, not tabs; whitespace-only input gives null rather than an
        /// empty string.
        /// </summary>
        public static string RemoveSpaces(this string input)
        {
            if (!input.IsValid())
            {
                return null;
            }

            return input.Replace(" ", string.Empty).Trim();
        }

        public static string RemoveNewLines(this string input)
        {
            if (!input.IsValid())
            {
                return null;
            }

            // The pattern matches CRLF, a lone CR or a lone LF, so mixed line endings all
            // disappear and the lines run together with no separator.
            return Regex.Replace(input, @"\r\n?|\n", string.Empty).Trim();
        }

        public static string RemoveHyphens(this string input)
        {
            if (!input.IsValid())
            {
                return null;
            }

            return input.Replace("-", string.Empty).Trim();
        }

        public static string ToValidFileName(this string input)
        {
            if (!input.IsValid())
            {
                return null;
            }

            var invalidChars = new string(Path.GetInvalidFileNameChars());
            // This builds a character class from the platform's invalid file name characters,
            // escaped with Regex.Escape, and deletes every match.
            var output = Regex.Replace(input, $"[{Regex.Escape(invalidChars)}]", string.Empty);

            output = output.Trim();

            // The name is capped at 100 characters, and the cut can leave trailing spaces, hence
            // the final Trim. Input made only of invalid characters ends up empty and gives null.
            if (output.Length > 100)
            {
                output = output.Substring(0, 100);
            }

            if (!output.IsValid())
            {
                return null;
            }

            return output.Trim();
        }

        public static bool InsensitiveContains(this string self, string other)
        {
            var result = false;

            // Both sides must be non-whitespace, so two empty strings are not equal and not
            // contained in each other. Every comparison here is ordinal, ignoring case without
            // culture rules.
            if (self.IsValid() && other.IsValid())
            {
                result = self.IndexOf(other, StringComparison.OrdinalIgnoreCase) >= 0;
            }

            return result;
        }

        public static bool InsensitiveEquals(this string self, string other)
        {
            var result = false;

            if (self.IsValid() && other.IsValid())
            {
                result = string.Equals(self, other, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        public static bool InsensitiveStartsWith(this string self, string other)
        {
            var result = false;

            if (self.IsValid() && other.IsValid())
            {
                result = self.StartsWith(other, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        public static bool InsensitiveEndsWith(this string self, string other)
        {
            var result = false;

            if (self.IsValid() && other.IsValid())
            {
                result = self.EndsWith(other, StringComparison.OrdinalIgnoreCase);
            }

            return result;
        }

        public static bool SensitiveEquals(this string self, string other)
        {
            var result = false;

            if (self.IsValid() && other.IsValid())
            {
                result = string.Equals(self, other, StringComparison.Ordinal);
            }

            return result;
        }

        public static bool IsValid([NotNullWhen(true)] this string self)
        {
            return !string.IsNullOrWhiteSpace(self);
        }

        public static ulong Fnv1a64(this string self, int maxChars = int.MaxValue)
        {
            if (!self.IsValid())
            {
                return 0;
            }

            // This is the FNV-1a 64-bit offset basis. Each char's UTF-16 value is XORed in and
            // then multiplied by the FNV prime, wrapping modulo 2^64 in the default unchecked
            // context.
            ulong hash = 0xcbf29ce484222325;

            // Only the first maxChars characters are hashed: zero or a negative count hashes none
            // and returns the basis, and a count past the end is clamped to Length.
            var count = ((maxChars <= 0) ? 0 : (maxChars > self.Length ? self.Length : maxChars));

            for (var i = 0; i < count; i++)
            {
                hash ^= self[i];
                hash *= 0x100000001b3;
            }

            return hash;
        }

        public static string Md5(this string self)
        {
            if (!self.IsValid())
            {
                return null;
            }

            using (var hash = MD5.Create())
            {
                return string.Concat(hash.ComputeHash(Encoding.UTF8.GetBytes(self)).Select(x => x.ToString("x2")));
            }
        }

        public static string AppendLine(this string self, string line)
        {
            if (self == null)
            {
                self = string.Empty;
            }

            // Ensuring empty lines don't show up in the middle of a doc with our logging
            // every line should end with a Cr+Lf
            if (self.IsValid() && !self.EndsWith(Environment.NewLine))
            {
                self += Environment.NewLine;
            }

            // For example, AppendLine("a", "b") gives "a", NewLine, "b", NewLine. A null start
            // becomes empty and gets no separator, so the result is "b" and NewLine.
            return self + line + Environment.NewLine;
        }

        public static string ToDetailedString(this Exception ex)
        {
            var sb = new StringBuilder(1024);

            AppendException(sb, ex, 0);

            // TrimEnd drops the newline left by the last AppendLine; a null exception gives an
            // empty string.
            return sb.ToString().TrimEnd('\r', '\n');
        }

        private static void AppendException(StringBuilder sb, Exception ex, int level)
        {
            if (ex == null)
            {
                return;
            }

            // Produce a user-friendly dump with indentation
            string indent = new string(' ', level * 2);

            sb.AppendLine(indent + $"Exception: {ex.GetType().FullName}");
            sb.AppendLine(indent + $"Message: {ex.Message}");

            if (ex.StackTrace.IsValid())
            {
                sb.AppendLine(indent + "StackTrace:");
                sb.AppendLine(indent + ex.StackTrace);
            }

            // An AggregateException lists every inner exception with its index, whereas
            // InnerException would show only the first one. Each nesting level indents two more
            // spaces.
            if (ex is AggregateException agg && agg.InnerExceptions.Count > 0)
            {
                int idx = 0;

                foreach (var inner in agg.InnerExceptions)
                {
                    sb.AppendLine($"{indent}Inner[{idx}]:");
                    AppendException(sb, inner, level + 1);
                    idx++;
                }
            }
            else if (ex.InnerException != null)
            {
                sb.AppendLine(indent + $"Inner:");
                AppendException(sb, ex.InnerException, level + 1);
            }
        }
    }
}
