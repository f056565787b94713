/*
 * Binding converter that shows a DateTimeOffset as a local-time DateTime and passes any other
 * value through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Broker.Common.Converters;

public class DateTimeOffsetToLocalConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is DateTimeOffset objDateTimeOffset)
        {
            return objDateTimeOffset.LocalDateTime;
        }
        return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // DoNothing makes the binding skip the source update, so edits never write back.
        return Binding.DoNothing;
    }
}
