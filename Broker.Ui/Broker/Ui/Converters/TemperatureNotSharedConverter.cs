/*
 * Converts a bound integer temperature for display according to a bound Fahrenheit flag, and
 * remembers the unit last shown in _isFahrenheitTemp. ConvertBack stores the typed number in
 * _lastValue and returns it converted to Celsius while Fahrenheit is shown. The next Convert
 * returns that stored number once, unchanged, so the edit is not converted a second time. Both
 * fields live on the instance and are shared by every binding that uses it.
 */
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

/// <summary>
/// Converts temperatures leveraging a shared not-bound value to convert and update temp values
/// </summary>
internal class TemperatureNotSharedConverter :IMultiValueConverter
{
    #region Private fields

    private bool _isFahrenheitTemp;
    private object _lastValue;

    #endregion
    #region Implementation of IMultiValueConverter

    public object Convert(object[] value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        object result = null;

        if (!value.IsValid())
        {
            return result;
        }

        if (value.Length != 2)
        {
            return result;
        }

        int newTemp;

        if (!int.TryParse(value[0].ToString(), out newTemp))
        {
            return result;
        }

        result = System.Convert.ChangeType(newTemp, targetType);

        // A value stored by ConvertBack takes priority over the bound source value and is then
        // cleared, so it is used for exactly one Convert call.
        if (_lastValue.IsValid())
        {
            result = System.Convert.ChangeType(_lastValue, targetType);
            _lastValue = null;

            return result;
        }

        bool isTempFahrenheit;

        if (value[1] is bool b)
        {
            isTempFahrenheit = b;
        }
        else
        {
            return result;
        }

        // Because the flag is cleared first, a switch from Fahrenheit to Celsius reaches
        // PotentiallyConvert as Celsius to Celsius, and the number comes back unchanged.
        if (_isFahrenheitTemp && !isTempFahrenheit)
        {
            _isFahrenheitTemp = false;
        }

        newTemp = PotentiallyConvert(newTemp, isTempFahrenheit);

        _isFahrenheitTemp = isTempFahrenheit;

        result = System.Convert.ChangeType(newTemp, targetType);

        return result;
    }

    public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        object result = null;

        if (!value.IsValid())
        {
            return new[] { result };
        }

        if (targetType.Length != 2)
        {
            return new[] { result };
        }

        int newTemp;

        if (!int.TryParse(value.ToString(), out newTemp))
        {
            return new[] { result };
        }

        _lastValue = newTemp;

        // Passing false converts to Celsius only while Fahrenheit is shown, so 68 becomes 20. The
        // result fills a single-element array meant for the first target only.
        result = PotentiallyConvert(newTemp, false);
        result = System.Convert.ChangeType(result, targetType[0]);

        return [result];
    }

    #endregion
    #region Private methods

    private int PotentiallyConvert(int currentValue, bool toFahrenheit)
    {
        if (_isFahrenheitTemp)
        {
            // Previous temp was F

            if (!toFahrenheit)
            {
                // New temp is C
                // Convert back to C
                currentValue = ToCelsius(currentValue);
            }
        }
        else
        {
            if (toFahrenheit)
            {
                // Convert to F
                currentValue = ToFahrenheit(currentValue);
            }
        }

        return currentValue;
    }

    private static int ToFahrenheit(int temp)
    {
        // The result is rounded to the nearest integer: 20 gives 36 + 32 = 68, and 21 gives 37.8 +
        // 32 = 69.8, which rounds to 70.
        return (int) Math.Round((temp * 9.0 / 5.0) + 32);
    }

    private static int ToCelsius(int temp)
    {
        return (int) Math.Round((temp - 32) * 5.0 / 9.0);
    }

    #endregion
}
