/*
 * Shows an element only when the bound value equals the converter parameter, returning Visible on
 * a match and Collapsed otherwise, including when either side fails IsValid().
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class MustBeVisibilityConverter : IValueConverter
    {
        #region Interface IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;
            if (!value.IsValid() || !parameter.IsValid())
            {
                return visibility;
            }

            try
            {
                // XAML parameters often arrive as strings, so the parameter is first converted to
                // the value's type; for example, "3" becomes 3 for an int value. If conversion
                // throws, the original parameter is kept for the Equals comparison.
                object changedType = System.Convert.ChangeType(parameter, value.GetType());
                if (changedType.IsValid())
                {
                    parameter = changedType;
                }
            }
            catch
            {
            }

            if (value.Equals(parameter))
            {
                visibility = Visibility.Visible;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Interface IValueConverter
    }
}
