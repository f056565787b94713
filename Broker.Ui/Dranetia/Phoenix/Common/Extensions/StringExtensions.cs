/*
 * String helpers for names, addresses and file names: emptiness checks, truncation, quoting, IPv6
 * clean-up, removal of characters not allowed in paths, splitting and joining, brace escaping for
 * String.Format, and numbered unique names. Each method handles null on its own terms, as noted
 * where it matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.IO;
using System.Text.RegularExpressions;

namespace Dranetia.Phoenix.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Determines if the string has any value or not.
        /// </summary>
        /// <param name="str">The calling string.</param>
        /// <returns>false if the string is null or an empty string; otherwise, true.</returns>
        public static bool HasValue(this string str) => !String.IsNullOrEmpty(str);

        /// <summary>
        /// Replicates the Right method in VB, in C#.
        /// </summary>
        /// <param name="str">The calling string.</param>
        /// <param name="length">The number of characters to return from the end of the string.</param>
        /// <returns>The rightmost 'length' characters in the string.</returns>
        public static string Right(this string str, int length)
        {
            // Throws ArgumentOutOfRangeException when length is negative or longer than the
            // string.
            return str.Substring(str.Length - length, length);
        }

        public static string IncludeTrailingBackslash(this string str)
        {
            return str.EndsWith("\\") ? str : str + "\\";
        }

        public static string Truncate(this string value, int numberOfCharactersToKeep)
        {
            // Null and empty come back unchanged; a longer string keeps its first characters plus
            // an ellipsis, so "abcdef".Truncate(3) gives "abc...", six characters.
            if (HasValue(value) && value.Length > numberOfCharactersToKeep)
                return value.Substring(0, numberOfCharactersToKeep) + "...";
            return value;
        }


        public static bool IsNullOrEmpty(this string str) => String.IsNullOrEmpty(str);
        public static bool IsNullOrWhitespace(this string str) => String.IsNullOrWhiteSpace(str);

        public static bool IsIPv6(this string str)
        {
            IPAddress ip;
            return IPAddress.TryParse(str, out ip) && ip.AddressFamily == AddressFamily.InterNetworkV6;
        }
        /// <summary>
        /// Only a string that parses as IPv6 is changed: the zone index after '%' is cut off and
        /// square brackets are removed, so "fe80::1%12" becomes "fe80::1". Null, empty, IPv4 and
        /// unparsable text come back as given.
        /// </summary>
        public static string CleanupIpv6Address(this string source)
        {
            if (!String.IsNullOrEmpty(source))
            {
                if (source.IsIPv6())
                {
                    int scopeSep = source.IndexOf('%');

                    if (scopeSep != -1)
                    {
                        source = source.Substring(0, scopeSep);
                    }
                    source = source.Replace("[", String.Empty);
                    source = source.Replace("]", String.Empty);
                }
            }

            return source;
        }

        /// <summary>
        /// Encloses a string in quotation marks.
        /// </summary>
        /// <param name="value"></param>
        public static string Quote(this string value) => "“" + value + "”";

        /// <summary>
        /// Builds an escaped regex character class of every invalid file-name and path character
        /// and replaces each occurrence, so "cam:1/2" becomes "cam12".
        /// </summary>
        public static string RemoveIllegalPathCharacters(this string value, string replacement = "")
        {
            string regexSearch = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
            var re = new Regex(String.Format("[{0}]", Regex.Escape(regexSearch)));

            return re.Replace(value, replacement);
        }
		
	    public static string GetSafeFilename(this string filename, string replacement = "")
        {
            // Split keeps empty pieces, so every invalid character becomes one replacement: "a//b"
            // with "_" gives "a__b".
            return String.Join(replacement, filename.Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>
        /// Ordinal and case-sensitive; two nulls count as equal.
        /// </summary>
        public static bool IsDifferent(this string s1, string s2) => !String.Equals(s1, s2);

		/// <summary>
        /// Example : "abcdefghi".SplitByIndex(2).Dump() => "ab", cdefghi
        /// Example : "abcdefghi".SplitByIndex(2, 5).Dump() => "ab", "cde", "fghi"
        /// </summary>
        public static List<string> SplitByIndex(this string s, params int[] indexes)
        {
            // Indexes are sorted before cutting, so their order does not matter; a repeated index
            // yields an empty piece, and a negative index or one beyond the string's length
            // throws.
            List<string> lret = new List<string>();
            int prevIndex = 0;
            
            foreach (var i in indexes.OrderBy(i => i))
            {
                lret.Add(s.Substring(prevIndex, i - prevIndex));
                prevIndex = i;
            }
            lret.Add(s.Substring(prevIndex));
            return lret;
        }

        /// <summary>
        /// A delimiter is added only once some text has been written, so leading items that print
        /// empty are dropped without one: null, "a", "b" gives "a,b", while "a", null, "b" gives
        /// "a,,b".
        /// </summary>
        public static string ToDelimitedString(this System.Collections.IEnumerable list, string delimiter = ",")
        {
            var delimitedString = "";

            foreach (var item in list)
            {
                if (delimitedString.Length > 0)
                    delimitedString += delimiter;

                delimitedString += item?.ToString();
            }

            return delimitedString;
        }

        public static string RemoveWhitespace(this string value)
        {
            // A null separator array splits on every whitespace character, so inner whitespace
            // goes too: "a b\tc" becomes "abc".
            return string.Join("", value.Split((string[])null, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>	
        /// Formats the string to double any curly bracket characters. 	
        /// Used to pass strings containing curly brackets to String.Format. 	
        /// </summary>	
        public static string DoubleCurlyBrace(this string value)	
        {	
            value = value.Replace("{", "{{");	
            value = value.Replace("}", "}}");	

            return value;	
        }	

        /// <summary>	
        /// Formats a string to undo any doubling of curly bracket characters. 	
        /// Used to clean up strings after String.Format is called on them. 	
        /// </summary>	
        public static string RollbackDoublingCurlyBrace(this string value)	
        {	
            // Turns output of DoubleCurlyBrace such as "{{{{" back into "{{", and also collapses
            // any doubled braces already in the text.
            value = value.Replace("{{", "{");	
            value = value.Replace("}}", "}");	

            return value;	
        }

        /// <summary>
        /// Returns true if <see cref="toCheck"/> is present in the <see cref="source"/> given a <see cref="StringComparison"/>
        /// </summary>
        /// <param name="source">The source to find <see cref="toCheck"/> in</param>
        /// <param name="toCheck">The value to find in <see cref="source"/></param>
        /// <param name="comparisonType">The type of comparison used to find <see cref="toCheck"/> in <see cref="source"/></param>
        /// <returns>True if <see cref="toCheck"/> is present in the <see cref="source"/></returns>
        public static bool Contains(this string source, string toCheck, StringComparison comparisonType)
        {
            // A null source or null toCheck gives false; an empty toCheck in a non-null string
            // gives true, because IndexOf returns 0.
            return toCheck != null && (source?.IndexOf(toCheck, comparisonType) ?? -1) >= 0;
        }

        /// <summary>
        /// Returns a bool indicating whether the source contains the password value
        /// </summary>
        public static bool ContainsPassword(this string source)
        {
            // Looks for the word password including its double quotes, as a JSON property name
            // appears, with an ordinal, case-sensitive match; a null source throws.
            return source.Contains("\"password\"");
        }

        /// <summary>
        /// Takes a name, and checks for duplicates by appending " (2)", " (2)", " (3)" ect,
        /// until the name does not match an existing name.
        /// </summary>
        public static string GetUniqueName(this string name, IList<string> existingNames)
        {
            // When the name is in the list the counter starts at 1, or at the number in a matched " (n)",
            // and is raised before each try until the candidate is absent from existingNames, so
            // "Cam" with "Cam" and "Cam (2)" present gives "Cam (3)". A name absent from the list
            // comes back unchanged.
            string uniqueName = name;

            if (existingNames != null && existingNames.Contains(name))
            {
                // Check to see if the name already ends in "(x)", where x is a number.
                int num = 1;
                var match = Regex.Match(uniqueName, @"^(.+) \((\d+)\)$");

                if (match.Success)
                {
                    num = int.Parse(match.Groups[2].Value);
                    name = match.Groups[1].Value;
                }

                do
                {
                    num += 1;
                    uniqueName = string.Concat($"{name} ({num})");
                }
                while (existingNames.Contains(uniqueName));
            }

            return uniqueName;
        }

        /// <summary>
        /// Converts a string into a Uri
        /// </summary>
        public static Uri ToUri(this string s)
        {
            // new Uri(string) accepts only absolute URIs, so relative text such as "cam1" lands in
            // the catch and returns null, as null or empty input does.
            if (s.IsNullOrEmpty()) return null;
            try
            {
                return new Uri(s);
            }
            catch (Exception)
            {
                //string didn't translate to a Uri
                return null;
            }
        }

        /// <summary>
        /// Breaks a string into lines by newline characters.
        /// (\r\n)
        /// </summary>
        public static IEnumerable<string> ReadLines(this string str)
        {
            // Lazy: nothing is read until enumeration starts. Lines break at \r\n, \n or \r, and a
            // final newline adds no empty line.
            using (var sr = new StringReader(str))
            {
                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    yield return line;
                }
            }
        }

        /// <summary>
        /// Joins a collection of strings into a single string, seperated by the given seperator.
        /// </summary>
        public static string Join(this IEnumerable<string> strings, string separator)
        {
            return string.Join(separator, strings);
        }

        /// <summary>
        /// Whitespace-only text also falls back; a null fallback throws even when str has a value.
        /// </summary>
        public static string OrElse(this string str, string fallback)
        {
            if (fallback == null)
                throw new ArgumentNullException(nameof(fallback));

            if (string.IsNullOrWhiteSpace(str))
                return fallback;

            return str;
        }
    }
}
