using System.Windows.Data;
using Broker.Common.Extensions;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Converters;

/// <summary>
/// Enum converter
/// </summary>
public class EnumConverter : IValueConverter
{
    /// <summary>
    /// All the DirectionsOfChange enum names
    /// </summary>
    public IEnumerable<string> DirectionsOfChangeNames =>
        Enum.GetNames(typeof(DirectionsOfChange));

    /// <summary>
    /// All the BoxTemperatureTypes enum names
    /// </summary>
    public IEnumerable<string> BoxTemperatureTypesNames =>
        Enum.GetNames(typeof(BoxTemperatureTypes));

    /// <summary>
    /// All the MeasurementModes enum names
    /// </summary>
    public IEnumerable<string> MeasurementModesNames =>
        Enum.GetNames(typeof(MeasurementModes));

    /// <summary>
    /// All the ThresholdTypes enum names
    /// </summary>
    public IEnumerable<string> ThresholdTypesNames =>
        Enum.GetNames(typeof(ThresholdTypes));

    #region Implementation of IValueConverter

    /// <inheritdoc />
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value.IsValid() && value.GetType().IsEnum)
        {
            return value.ToString();
        }

        return null;
    }

    /// <inheritdoc />
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        if (value is not string strValue || !targetType.IsEnum)
        {
            return null;
        }

        return Enum.Parse(targetType, strValue);
    }

    #endregion
}
