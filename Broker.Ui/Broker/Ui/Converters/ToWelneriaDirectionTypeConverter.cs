/*
 * Maps a WelneriaDirectionTypes value to the matching item of a combo box and back, so a
 * selected-item binding can show and edit the direction. Convert needs the ComboBox as its first
 * value and the direction as its second. ConvertBack reads the chosen item's text.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Broker.Common.Extensions;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Converters;

internal class ToWelneriaDirectionTypeConverter : IMultiValueConverter
{
    #region Implementation of IMultiValueConverter

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Unexpected input, or a direction other than the three handled, leaves the target as it
        // is.
        object result = Binding.DoNothing;

        if (values.Length == 2)
        {
            if (values[0] is ComboBox cb)
            {
                if (values[1] is WelneriaDirectionTypes dirType)
                {
                    if (dirType == WelneriaDirectionTypes.Unidirectional)
                    {
                        // Every item must be a ComboBoxItem and one must carry the matching text,
                        // because Cast and First throw otherwise.
                        result = cb.Items.Cast<ComboBoxItem>()
                            .First(x => x.Content is string item && Broker.Common.Extensions.StringExtensions.InsensitiveEquals(item, "UniDirectional"));
                    }
                    else if (dirType == WelneriaDirectionTypes.Bidirectional)
                    {
                        result = cb.Items.Cast<ComboBoxItem>()
                            .First(x => x.Content is string item && item.InsensitiveEquals("BiDirectional"));
                    }
                    else if (dirType == WelneriaDirectionTypes.Omnidirectional)
                    {
                        result = cb.Items.Cast<ComboBoxItem>()
                            .First(x => x.Content is string item && item.InsensitiveEquals("OmniDirectional"));
                    }
                }
            }
        }

        return result;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
        object dirType = Binding.DoNothing;

        if (value is ComboBoxItem cb)
        {
            if (cb.Content is string strValue && strValue.IsValid())
            {
                // Text is matched exactly here, unlike the InsensitiveEquals lookup in Convert,
                // and any other text maps to Unknown.
                dirType = strValue switch
                {
                    "UniDirectional" => WelneriaDirectionTypes.Unidirectional,
                    "BiDirectional" => WelneriaDirectionTypes.Bidirectional,
                    "OmniDirectional" => WelneriaDirectionTypes.Omnidirectional,
                    _ => WelneriaDirectionTypes.Unknown,
                };
            }
        }

        // The first slot, for the ComboBox input, is null; only the direction is written back.
        return [null, dirType];
    }

    #endregion
}
