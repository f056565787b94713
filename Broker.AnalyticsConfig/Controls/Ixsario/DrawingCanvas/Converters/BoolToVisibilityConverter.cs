/*
 * Maps a bool to Visibility for bindings. True always becomes Visible, and false becomes Collapsed
 * unless the converter parameter supplies another Visibility. ConvertBack reverses this, treating
 * only Visible as true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    /// <summary>
    /// A converter that takes in a boolean and returns its equivalent Visibility.
    /// </summary>
    public class BoolToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified bool to the corresponding <see cref="Visibility"/>.
        /// </summary>
        /// <param name="value">The value to convert.</param>
        /// <param name="targetType">The type to convert the value to.</param>
        /// <param name="parameter">
        /// An optional parameter that can be used to influence the conversion process.
        /// Currently only used when the bool is false, the value can be used as the <see cref="Visibility"/> instead of using <see cref="Visibility.Collapsed"/>
        /// </param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns>When successful, a <see cref="Visibility"/> of the value; otherwise, <c>null</c>.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value passes through as null. Any other non-bool value throws
            // InvalidCastException at the cast below.
            if (value == null)
            {
                return null;
            }

            if (!(bool)value)
            {
                // The parameter must be an actual Visibility instance. Visibility.Hidden given
                // through x:Static makes false map to Hidden, but a plain string "Hidden" written
                // as ConverterParameter is not a Visibility, so false maps to Collapsed.
                if (parameter == null || !(parameter is Visibility))
                {
                    return Visibility.Collapsed;
                }

                return (Visibility)parameter;
            }

            return Visibility.Visible;
        }

        /// <summary>
        /// Converts the specified <see cref="Visibility"/> instance back to a bool value.
        /// </summary>
        /// <param name="value">The <see cref="Visibility"/> value to convert back.</param>
        /// <param name="targetType">The type to convert the value back to.</param>
        /// <param name="parameter">An optional additional parameter that can be used to influence the conversion process.</param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns>When successful, a <see cref="bool"/> of the value; otherwise, <c>false</c>.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool isVisible = false;
            // Hidden, Collapsed, null and values of any other type all convert back to false, and
            // only Visible gives true.
            if (value is Visibility)
            {
                isVisible = (Visibility)value == Visibility.Visible;
            }

            return isVisible;
        }
    }
}
