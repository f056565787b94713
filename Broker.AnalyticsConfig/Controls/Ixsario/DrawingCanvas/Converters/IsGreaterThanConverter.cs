/*
 * Compares a bound value with the converter parameter as doubles and reports whether the value is
 * larger. The answer is a bool, or Visible or Collapsed when the target type or the subclass asks
 * for Visibility.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    /// <summary>
    /// A value converter that determines if the value is greater than the parameter.
    /// </summary>
    public class IsGreaterThanConverter : IValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                double l = System.Convert.ToDouble(value);
                double r = System.Convert.ToDouble(parameter);

                bool result = l > r;
                return targetType == typeof(Visibility) ? result ? Visibility.Visible : Visibility.Collapsed : result;
            }
            catch
            {
            }

            return targetType == typeof(Visibility) ? Visibility.Collapsed : (object)false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// A value converter that determines if the value is greater than the parameter and returns <see cref="Visibility.Visible"/> when it is;
    /// otherwise <see cref="Visibility.Collapsed"/>.
    /// </summary>
    public class IsGreaterThanToVisibilityConverter : IsGreaterThanConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Passing typeof(bool) makes the base return a bool, so a failed conversion maps to
            // Collapsed.
            return (bool)base.Convert(value, typeof(bool), parameter, culture) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
