/*
 * Ordinal case-insensitive comparisons, a blank-string check and an MD5 hex digest. Null or
 * whitespace input goes through IsValid instead of throwing.
 */
using System.Security.Cryptography;
using System.Text;

namespace Broker.Ui.Extensions {
    internal static class StringExtensions {

        /// <summary>
        /// If either argument is null or whitespace the result is false, so two blank strings never
        /// match.
        /// </summary>
        public static bool InsensitiveContains(this string self, string other) {
            var result = false;
            if (self.IsValid() && other.IsValid()) {
                result = self.IndexOf(other, System.StringComparison.OrdinalIgnoreCase) >= 0;
            }
            return result;
        }

        public static bool InsensitiveEquals(this string self, string other) {
            var result = false;
            if (self.IsValid() && other.IsValid()) {
                result = string.Equals(self, other, System.StringComparison.OrdinalIgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// Non-generic, so for strings it wins over the generic class overload and also treats
        /// whitespace-only text as invalid.
        /// </summary>
        public static bool IsValid(this string self) {
            return !string.IsNullOrWhiteSpace(self);
        }

        /// <summary>
        /// Returns null for blank input. Otherwise it hashes the UTF-8 bytes and writes each of the
        /// 16 bytes as two lowercase hex digits, giving 32 characters.
        /// </summary>
        public static string Md5(this string self) {
            if (!self.IsValid())
                return null;
            using (var md5 = MD5.Create()) {
                var bytes = md5.ComputeHash(new UTF8Encoding().GetBytes(self));
                var sb = new StringBuilder();
                for (int i = 0; i < bytes.Length; i++) {
                    sb.Append(bytes[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
