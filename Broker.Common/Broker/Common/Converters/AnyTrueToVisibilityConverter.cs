/*
 * Multi-binding converter that makes an element Visible when at least one bound value counts as
 * true, and Collapsed otherwise. A bool counts as itself, UnsetValue or a value that IsValid
 * rejects counts as false, and anything else counts as true.
 */
using Broker.Common.Extensions;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Broker.Common.Converters;

public sealed class AnyTrueToVisibilityConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // An empty array, or one that IsValid rejects, gives Collapsed.
        if (!values.IsValid() || !values.Any())
        {
            return Visibility.Collapsed;
        }

        // For example, {false, UnsetValue} gives Collapsed, while {false, true} gives Visible.
        return values.Any(IsTrue) ? Visibility.Visible : Visibility.Collapsed;
    }

    private static bool IsTrue(object value)
    {
        if (value is bool asBool)
        {
            return asBool;
        }
        else if (value == DependencyProperty.UnsetValue || !value.IsValid())
        {
            return false;
        }

        return true;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
