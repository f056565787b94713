/*
 * Returns true when a bound enum value has any of the flags named in FlagValues. When FlagValues2
 * is also set, it must additionally have one of the flags named there. Flag names are parsed
 * against the enum Type passed as the converter parameter. ConvertBack is not supported.
 */
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

/// <summary>
/// Converter to handle having multiple flags set such as:
/// RuleType.ConfHeData | DataType.AlarmState
/// </summary>
internal class EnumFlagConverter :IValueConverter
{
    /// <summary>
    /// Gets/sets the ',' delimited flag values
    /// Example:
    /// "RuleType.ConfHeData, DataType.AlarmState"
    /// </summary>
    public string FlagValues { get; set;}

    /// <summary>
    /// Optional second list of ',' flag values
    /// Used primarily for Ldr
    /// </summary>
    public string FlagValues2 { get; set; }

    /// <summary>
    /// Comma separator used for both flag lists; entries are trimmed and empty ones are dropped, so
    /// "A, ,B" yields "A" and "B".
    /// </summary>
    private static char[] SplitPattern { get; } = [','];

    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // The parameter must be the enum Type itself, because it is cast to Type for Enum.Parse; a
        // name that is not defined in that enum makes Enum.Parse throw.
        if (value is Enum enumVal && parameter.IsValid())
        {
            if (FlagValues.IsValid() && FlagValues2.IsValid())
            {
                var flags = FlagValues.Split(SplitPattern, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Trim());

                var flags2 = FlagValues2.Split(SplitPattern, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Trim());

                foreach (string flag in flags)
                {
                    var parsedEnum1 = Enum.Parse((Type) parameter, flag);

                    if (enumVal.HasFlag((Enum)parsedEnum1))
                    {
                        foreach (string flag2 in flags2)
                        {
                            parsedEnum1 = Enum.Parse((Type) parameter, flag2);

                            if (enumVal.HasFlag((Enum) parsedEnum1))
                            {
                                return true;
                            }
                        }

                        // After the first matching first-list flag, the second list is checked
                        // once and the loop stops, so the result is true only when at least one
                        // flag from each list is set.
                        break;
                    }
                }
            }
            else if (FlagValues.IsValid())
            {
                var flags = FlagValues.Split(SplitPattern, System.StringSplitOptions.RemoveEmptyEntries)
                    .Select(x => x.Trim());

                foreach (string flag in flags)
                {
                    var parsedEnum1 = Enum.Parse((Type) parameter, flag);

                    if (enumVal.HasFlag((Enum) parsedEnum1))
                    {
                        return true;
                    }
                }
            }
        }

        // This is also the result when only FlagValues2 is set, since that list is never checked
        // on its own.
        return false;
    }

    public object ConvertBack(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture) =>
        throw new NotSupportedException();

    #endregion
}
