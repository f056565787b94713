/*
 * Tests an enum value against comma-separated flag names for a WPF binding. It returns true only
 * when the value has at least one flag listed in FlagValues and, if FlagValues2 is also set, at
 * least one flag listed there too. The binding parameter must be the enum Type that the names are
 * parsed against, and ConvertBack is not supported.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class EnumFlagConverter : IValueConverter
    {
        /// <summary>
        /// Comma-separated flag names, trimmed before parsing; if this does not pass IsValid() the
        /// converter returns false, even when FlagValues2 does.
        /// </summary>
        public string FlagValues { get; set; }

        public string FlagValues2 { get; set; }

        private static char[] SplitPattern { get; } = { ',' };

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Enum enumValue && parameter.IsValid())
            {
                // Example: with FlagValues "A, B" and FlagValues2 "C", a value of A|C gives true,
                // while A alone or C alone gives false.
                if (FlagValues.IsValid() && FlagValues2.IsValid())
                {
                    IEnumerable<string> items = FlagValues.Split(SplitPattern, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
                    IEnumerable<string> items2 = FlagValues2.Split(SplitPattern, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
                    foreach (string item in items)
                    {
                        // Enum.Parse throws for a name the enum type does not define, and HasFlag
                        // with a zero-valued flag is always true.
                        object flag = Enum.Parse((Type)parameter, item);
                        if (enumValue.HasFlag((Enum)flag))
                        {
                            foreach (string item2 in items2)
                            {
                                flag = Enum.Parse((Type)parameter, item2);
                                if (enumValue.HasFlag((Enum)flag))
                                {
                                    return true;
                                }
                            }
                            // The FlagValues2 check does not depend on which first-list flag
                            // matched, so one pass is enough and the outer loop stops here.
                            break;
                        }
                    }
                }
                else if (FlagValues.IsValid())
                {
                    IEnumerable<string> items = FlagValues.Split(SplitPattern, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Trim());
                    foreach (string item in items)
                    {
                        object flag = Enum.Parse((Type)parameter, item);
                        if (enumValue.HasFlag((Enum)flag))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
