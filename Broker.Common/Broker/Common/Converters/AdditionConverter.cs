/*
 * Binding converter that converts the bound value and the binding parameter to doubles and returns
 * their sum. It works one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Broker.Common.Converters;

public class AdditionConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        try
        {
            var dValue = System.Convert.ToDouble(value);
            var dParam = System.Convert.ToDouble(parameter);
            return dValue + dParam;
        }
        catch
        {
            // Any conversion failure, such as non-numeric text or overflow, makes the binding
            // receive null instead of an exception.
            return null;
        }
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
