using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

/// <summary>
/// Converts a TimeSpan object to total seconds or back again if TwoWay binding
/// </summary>
internal class TimespanToSecondsConverter : IValueConverter
{
    /// <summary>
    /// Whether or not the result should be inverted
    /// </summary>
    public bool Invert { get; set; }

    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is TimeSpan tValue)
        {
            return tValue.TotalSeconds.ToString();
        }

        return "0";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value.IsValid())
        {
            if (value is string strValue && double.TryParse(strValue, out double lResult))
            {
                return TimeSpan.FromSeconds(lResult);
            }
        }

        return new TimeSpan();
    }

    #endregion
}
