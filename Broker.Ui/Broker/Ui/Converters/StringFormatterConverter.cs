/*
 * Multi-value converter that formats the first bound value, a format string, with the remaining
 * values; it pads missing arguments and appends surplus ones below the text.
 */
using System.Windows.Data;
using System.Text.RegularExpressions;

namespace Broker.Ui.Converters;

/// <summary>
/// Performs over 3 parameter string.Format expansion for WPF binding values
/// </summary>
internal class StringFormatterConverter :IMultiValueConverter
{
    #region Implementation of IMultiValueConverter

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (values.Length >= 2 && values[0] is string formatItem)
        {
            string result = null;

            try
            {
                // Highest {n} index plus one, or 0 when there are no placeholders: "A {0} B {2}"
                // gives 3.
                var matchCount = Regex.Matches(formatItem, @"\{([\d]+)\}").Cast<Match>().Select(m => int.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture)).DefaultIfEmpty(-1).Max() + 1;

                List<string> replaceItems = [];

                replaceItems.AddRange(values.Skip(1).Select(x => x?.ToString() ?? string.Empty));

                while (matchCount > replaceItems.Count)
                {
                    // Pads with empty strings so string.Format never lacks an argument: one value
                    // x for that format becomes [x, "", ""] and yields "A x B ".
                    replaceItems.Add(string.Empty);
                }

                result = string.Format(formatItem, [.. replaceItems]);

                int counter = replaceItems.Count - matchCount;

                for (int i = 0; i < counter; i++)
                {
                    string item = replaceItems.ElementAt(matchCount + i);
                    result += Environment.NewLine;
                    result += Environment.NewLine;
                    // Each surplus value follows two newlines; with three placeholders and four
                    // values, the fourth is appended this way.
                    result += item;
                }
            }
            catch
            {
                // Any failure, such as a malformed format, returns the format string as it is.
                result = formatItem;
            }

            return result;
        }

        return null;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) =>
        throw new NotSupportedException();

    #endregion
}
