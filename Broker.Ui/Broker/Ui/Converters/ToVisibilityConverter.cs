/*
 * Turns a bound value into Visible or Collapsed and back again. Hidden is never produced, and
 * Invert swaps the two states in both directions.
 */
using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

/// <summary>
/// Converts a bool into a WPF Visibility value
/// </summary>
/// <inheritdoc />
internal class ToVisibilityConverter :IValueConverter
{
    /// <summary>
    /// Whether or not the result should be inverted
    /// </summary>
    public bool Invert { get; set; }

    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        Visibility visibility = Visibility.Collapsed;

        bool result = false;

        if (value is bool rVal)
        {
            result = rVal;
        }
        else
        {
            // With a string value and a string parameter, the result depends on exact,
            // case-sensitive equality, so "Auto" compared with "auto" gives Collapsed.
            if (value is string str && parameter is string param)
            {
                result = str == param;
            }
            else if (value.IsValid())
            {
                result = true;
            }
        }

        if (result)
        {
            visibility = Visibility.Visible;
        }

        if (Invert)
        {
            visibility = visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        return visibility;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        bool result = false;

        // Only Visible maps to true; Hidden, Collapsed or a non-Visibility value give false before
        // Invert is applied.
        if (value is Visibility vis)
        {
            result = vis == Visibility.Visible;
        }

        if (Invert)
        {
            result = !result;
        }

        return result;
    }

    #endregion
}
