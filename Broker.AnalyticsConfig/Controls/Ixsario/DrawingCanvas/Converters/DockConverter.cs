/*
 * Abstract base for converters that map a Dock side onto one of five configurable values of type
 * T. Subclasses fix T, and XAML sets the per-side properties. Convert picks the property that
 * matches the incoming Dock, and ConvertBack always throws NotSupportedException. A property left
 * unset returns default(T), for example null for a reference type or 0 for a number.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    /// <summary>
    /// A converter that takes a <see cref="Dock"/> value and converts it to the value configured for that side.
    /// </summary>
    public abstract class DockConverter<T> : IValueConverter
    {
        /// <summary>
        /// Gets or sets the left value.
        /// </summary>
        public T LeftValue { get; set; }

        /// <summary>
        /// Gets or sets the top value.
        /// </summary>
        public T TopValue { get; set; }

        /// <summary>
        /// Gets or sets the right value.
        /// </summary>
        public T RightValue { get; set; }

        /// <summary>
        /// Gets or sets the bottom value.
        /// </summary>
        public T BottomValue { get; set; }

        /// <summary>
        /// Gets or sets the fill value.
        /// </summary>
        public T FillValue { get; set; }

        /// <summary>
        /// Converts the specified dock to the corresponding configured value.
        /// </summary>
        /// <param name="value">The dock value to convert.</param>
        /// <param name="targetType">The type to convert the value to.</param>
        /// <param name="parameter">An optional additional parameter that can be used to influence the conversion process.</param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns>When successful, the value configured for the dock; otherwise, <c>null</c>.</returns>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The pattern match accepts only a boxed Dock. Null, or a value of another type such
            // as a Dock name given as a string, skips the switch and returns null.
            if (value is Dock dock)
            {
                // Each named side returns its own property, so Dock.Right returns RightValue. Any
                // other Dock value reaches the default branch and returns FillValue.
                switch (dock)
                {
                    case Dock.Left:
                        return LeftValue;
                    case Dock.Top:
                        return TopValue;
                    case Dock.Right:
                        return RightValue;
                    case Dock.Bottom:
                        return BottomValue;
                    default:
                        return FillValue;
                }
            }

            return null;
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The type to convert the value back to.</param>
        /// <param name="parameter">An optional additional parameter that can be used to influence the conversion process.</param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns>Never returns.</returns>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
