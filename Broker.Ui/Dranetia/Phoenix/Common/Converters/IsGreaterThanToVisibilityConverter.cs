using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters;

namespace Dranetia.Phoenix.Common.Converters
{
    /// <summary>
    /// <see cref="IValueConverter"/> that returns <see cref="Visibility"/> given a numeric value
    /// <para>
    /// Return <see cref="Visibility.Visible"/> if greater than threshold.
    /// Return <see cref="Visibility.Collapsed"/> if less than or equal to threshold
    /// </para>
    /// </summary>
    public class IsGreaterThanToVisibilityConverter : IsGreaterThanConverter
    {
        /// <inheritdoc/>
        public override object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            bool result = (bool)base.Convert(value, typeof(bool), parameter, culture);
            return result ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
