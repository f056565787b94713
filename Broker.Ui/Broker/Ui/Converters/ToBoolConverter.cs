/*
 * Maps a bound value to a bool: a bool passes through, any other value that passes IsValid becomes
 * true, and anything else becomes false. Invert then flips the result.
 */
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

internal class ToBoolConverter :IValueConverter
{
    /// <summary>
    /// Whether or not the result should be inverted
    /// </summary>
    public bool Invert { get; set; }

    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        bool result = false;

        if (value is bool rVal)
        {
            result = rVal;
        }
        else if (value.IsValid())
        {
            result = true;
        }

        result = Invert ? !result : result;

        return result;
    }

    /// <summary>
    /// Binding.DoNothing leaves the source untouched, so changes on the target are never written
    /// back.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture) =>
        Binding.DoNothing;

    #endregion
}
