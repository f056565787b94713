/*
 * Multi-value converter that formats the first bound value, used as a composite format string,
 * with the remaining values as its arguments. Null values are dropped first. Missing arguments are
 * padded with empty strings. Arguments beyond the highest placeholder index are appended after the
 * formatted text, each preceded by two line breaks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class StringFormatterConverter : IMultiValueConverter
    {
        #region Interface IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Nulls are removed before indexing, so a null in the middle shifts the later
            // arguments down one position.
            values = values.OrEmpty()
                           .Where(x => x != null)
                           .ToArray();

            if (values.Length < 2 || !(values[0] is string format))
            {
                return null;
            }

            string result = null;
            try
            {
                // Gives one more than the highest {n} index, or 0 when there is none: "{0} of {2}"
                // gives 3. Placeholders carrying alignment or a format, such as {1:N2}, are not
                // matched.
                int formatIndexCountMax = Regex.Matches(format, @"\{([\d]+)\}")
                                               .Cast<Match>()
                                               .Select(m => int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture))
                                               .DefaultIfEmpty(-1)
                                               .Max() + 1;

                List<string> additionalStrings = values.Skip(1)
                                     .Select(x => x.ToString())
                                     .ToList();

                // Padding lets string.Format succeed when fewer arguments are bound than
                // placeholders.
                while (formatIndexCountMax > additionalStrings.Count)
                {
                    additionalStrings.Add(string.Empty);
                }

                result = string.Format(format, additionalStrings.ToArray());

                // With format "{0}" and arguments "a", "b" and "c", the result is "a", then "b"
                // and "c", each after two newlines.
                int countLeft = additionalStrings.Count - formatIndexCountMax;
                for (int i = 0; i < countLeft; i++)
                {
                    string item = additionalStrings.ElementAt(formatIndexCountMax + i);
                    result += Environment.NewLine;
                    result += Environment.NewLine;
                    result += item;
                }
            }
            catch
            {
                // On any exception, such as one from a malformed format, the raw format string is
                // returned.
                result = format;
            }

            return result;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Interface IMultiValueConverter
    }
}
