/*
 * String helpers for the drawing canvas: null and length checks, shortening, IPv6 cleanup,
 * sanitising of file names and paths, brace escaping for format strings, building a unique name
 * and parsing into a Uri. Each helper returns a new string or value rather than changing its
 * input, and several leave null input to the framework call they wrap.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;

public static class StringExtensions
{
    /// <summary>
    /// Determines if a <see cref="string" /> has a value beyond an empty string.
    /// </summary>
    /// <param name="str">The <see cref="string"/> instance.</param>
    /// <returns></returns>
    public static bool HasValue(this string str) => !string.IsNullOrEmpty(str);

    /// <summary>
    /// Returns the right side of a <see cref="string" />.
    /// </summary>
    /// <param name="str">The <see cref="string"/> instance.</param>
    /// <param name="length">The number of characters to get from the right side.</param>
    /// <returns></returns>
    public static string Right(this string str, int length)
    {
        // Substring throws when length is negative or longer than the string; "abcdef" with 2
        // gives "ef".
        return str.Substring(str.Length - length, length);
    }

    /// <summary>
    /// Includes the trailing backslash if not included already.
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string IncludeTrailingBackslash(this string str)
    {
        return str.EndsWith(@"\") ? str : str + @"\";
    }

    /// <summary>
    /// The ellipsis is added after the kept characters, so the result is three characters longer:
    /// "abcdef" with 3 gives "abc...".
    /// </summary>
    public static string Truncate(this string value, int numberOfCharactersToKeep)
    {
        if (!value.HasValue())
            return value;

        if (value.Length <= numberOfCharactersToKeep)
            return value;

        return value.Substring(0, numberOfCharactersToKeep) + "...";
    }

    public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

    public static bool IsNullOrWhitespace(this string str) => string.IsNullOrWhiteSpace(str);

    public static bool IsIPv6(this string str) => IPAddress.TryParse(str, out var address) && address.AddressFamily == AddressFamily.InterNetworkV6;

    /// <summary>
    /// Only a string that parses as IPv6 is changed: everything from '%' on is cut, then any
    /// brackets are removed, so "fe80::1%12" becomes "fe80::1".
    /// </summary>
    public static string CleanupIpv6Address(this string source)
    {
        if (!string.IsNullOrEmpty(source) && source.IsIPv6())
        {
            var index = source.IndexOf('%');

            if (index != -1)
            {
                source = source.Substring(0, index);
            }

            source = source.Replace("[", string.Empty);
            source = source.Replace("]", string.Empty);
        }

        return source;
    }

    public static string Quote(this string value)
    {
        return $"“{value}”";
    }

    public static string RemoveIllegalPathCharacters(this string value, string replacement = "")
    {
        var invalid = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
        var regEx = new Regex($"[{Regex.Escape(invalid)}]");
        return regEx.Replace(value, replacement);
    }

    public static string GetSafeFilename(this string filename, string replacement = "")
    {
        // Split keeps empty pieces, so each invalid character becomes one replacement, even when
        // several are adjacent.
        return string.Join(replacement, filename.Split(Path.GetInvalidFileNameChars()));
    }

    public static bool IsDifferent(this string s1, string s2) => !string.Equals(s1, s2);

    /// <summary>
    /// Indexes are sorted first and each piece runs from the previous index; "abcdef" with 4 and 2
    /// gives "ab", "cd", "ef". A repeated index yields an empty piece, and an index past the end
    /// throws.
    /// </summary>
    public static List<string> SplitByIndex(this string s, params int[] indexes)
    {
        var substrings = new List<string>();
        var prev = 0;

        foreach (var i in indexes.OrderBy(i => i))
        {
            substrings.Add(s.Substring(prev, i - prev));
            prev = i;
        }

        substrings.Add(s.Substring(prev, s.Length - prev));
        return substrings;
    }

    public static string ToDelimitedString(this System.Collections.IEnumerable list, string delimiter = ",")
    {
        string result = "";

        foreach (object obj in list)
        {
            if (result.Length > 0) result += delimiter;
            result += obj?.ToString();
        }

        return result;
    }

    public static string RemoveWhitespace(this string value)
    {
        // A null separator array splits on whitespace characters, and dropping the empty entries
        // before joining gives "abc" for "a b\tc".
        return string.Join("", value.Split((string[])null, StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Doubling braces lets the text pass through string.Format as literal text;
    /// RollbackDoublingCurlyBrace reverses it.
    /// </summary>
    public static string DoubleCurlyBrace(this string value)
    {
        value = value.Replace("{", "{{");
        value = value.Replace("}", "}}");
        return value;
    }

    public static string RollbackDoublingCurlyBrace(this string value)
    {
        value = value.Replace("{{", "{");
        value = value.Replace("}}", "}");
        return value;
    }

    public static bool Contains(
        this string source,
        string? toCheck,
        StringComparison comparisonType)
    {
        // A null source makes the null-conditional yield null, and null >= 0 is false, so the
        // result is false rather than an exception.
        return toCheck != null && source?.IndexOf(toCheck, comparisonType) >= 0;
    }

    public static bool ContainsPassword(this string source) => source.Contains("\"password\"");

    /// <summary>
    /// When name is taken, a trailing " (n)" is split off and counting continues from n + 1 until a
    /// free name is found; with "Box" and "Box (2)" taken, both "Box" and "Box (2)" give "Box (3)".
    /// A null list returns name unchanged.
    /// </summary>
    public static string GetUniqueName(this string name,
                                       IList<string> existingNames)
    {
        string? result = name;
        if (existingNames != null && existingNames.Contains(name))
        {
            var count = 1;
            var baseName = name;
            var match = Regex.Match(result, @"^(.+) \((\d+)\)$");

            if (match.Success)
            {
                count = int.Parse(match.Groups[2].Value);
                baseName = match.Groups[1].Value;
            }

            do
            {
                count++;

                result = $@"{string.Format("{0} ({1})", baseName, count)}";
            } while (existingNames.Contains(result));
        }

        return result;
    }

    /// <summary>
    /// The one-argument Uri constructor accepts only absolute URIs, so a relative or malformed
    /// string returns null.
    /// </summary>
    public static Uri? ToUri(this string s)
    {
        if (s.IsNullOrEmpty())
        {
            return null;
        }

        try
        {
            return new Uri(s);
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Runs lazily: the reader is created on first enumeration and disposed when the loop ends or
    /// the enumerator is disposed.
    /// </summary>
    public static IEnumerable<string> ReadLines(this string str)
    {
        using var reader = new StringReader(str);
        string? line;
        while ((line = reader.ReadLine()) != null)
        {
            yield return line;
        }
    }

    public static string Join(
        this IEnumerable<string> strings,
        string separator) =>
        string.Join(separator, strings);

    /// <summary>
    /// A null fallback throws even when str has text; a null, empty or whitespace str gives
    /// fallback.
    /// </summary>
    public static string OrElse(this string str, string fallback) =>
        fallback != null
            ? !string.IsNullOrWhiteSpace(str)
                ? str
                : fallback
            : throw new ArgumentNullException(nameof(fallback));
}
