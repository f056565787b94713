/*
 * Multi-value converter that selects the ComboBoxItem matching a WelneriaDirectionTypes value, and
 * maps a selected item back to the enum. Convert searches the combo box's items for string content
 * that matches the direction's name through InsensitiveEquals. ConvertBack reads the item's
 * content and matches it against exact strings. Input it cannot handle produces Binding.DoNothing,
 * which leaves the binding target as it is.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class ToWelneriaDirectionTypeConverter : IMultiValueConverter
    {
        /// <summary>
        /// The values argument will contain the combobox object (which will be used to access the items) and the desired <see cref="WelneriaDirectionTypes"/> value.
        /// The returned argument will be a corresponding <see cref="ComboBoxItem"/> specified within the combobox which corresponds to the
        /// given <see cref="WelneriaDirectionTypes"/> value.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Stays DoNothing unless the input is exactly a combo box and a direction, and the
            // direction is one of the three handled values.
            object result = Binding.DoNothing;
            if (values.Length == 2)
            {
                if (values[0] is ComboBox comboBox)
                {
                    object value = values[1];
                    if (value is WelneriaDirectionTypes item)
                    {
                        if (item == WelneriaDirectionTypes.Unidirectional)
                        {
                            // First throws when no item matches. Cast throws when an item reached
                            // before the match is not a ComboBoxItem. Items whose content is not a
                            // string are skipped.
                            result = comboBox.Items.Cast<ComboBoxItem>().First(x =>
                            {
                                if (!(x.Content is string str))
                                {
                                    return false;
                                }

                                // Here the match goes through InsensitiveEquals, but ConvertBack
                                // uses exact switch patterns. An item's text must therefore use
                                // these exact spellings to map back to the same value.
                                return str.InsensitiveEquals("UniDirectional");
                            });
                        }
                        else if (item == WelneriaDirectionTypes.Bidirectional)
                        {
                            result = comboBox.Items.Cast<ComboBoxItem>().First(x =>
                            {
                                if (!(x.Content is string str))
                                {
                                    return false;
                                }

                                return str.InsensitiveEquals("BiDirectional");
                            });
                        }
                        else if (item == WelneriaDirectionTypes.Omnidirectional)
                        {
                            result = comboBox.Items.Cast<ComboBoxItem>().First(x =>
                            {
                                if (!(x.Content is string str))
                                {
                                    return false;
                                }

                                return str.InsensitiveEquals("OmniDirectional");
                            });
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The returned argument will be the <see cref="WelneriaDirectionTypes"/> enum corresponding the desired <see cref="ComboBoxItem"/> specified within the combobox.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Stays DoNothing when the value is not a ComboBoxItem or its content is not a valid
            // string.
            object obj1 = Binding.DoNothing;
            if (value is ComboBoxItem item)
            {
                if (item.Content is string str
                 && str.IsValid())
                {
                    // The patterns are exact and case-sensitive, and any other text maps to
                    // Unknown: "BiDirectional" gives Bidirectional, while "Bidirectional" gives
                    // Unknown.
                    WelneriaDirectionTypes direction = str switch
                    {
                        "UniDirectional" => WelneriaDirectionTypes.Unidirectional,
                        "BiDirectional" => WelneriaDirectionTypes.Bidirectional,
                        "OmniDirectional" => WelneriaDirectionTypes.Omnidirectional,
                        _ => WelneriaDirectionTypes.Unknown,
                    };

                    obj1 = direction;
                }
            }

            // Returns one entry per binding. The first, matching the combo box input, is null. The
            // second carries the direction or DoNothing.
            return new[] { null, obj1 };
        }
    }
}
