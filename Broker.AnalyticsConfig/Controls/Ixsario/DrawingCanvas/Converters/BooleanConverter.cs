/*
 * Abstract base for converters that map a bool onto one of two configurable values of type T.
 * Subclasses fix T, and callers set True and False either in XAML or through the two-argument
 * constructor. Convert and ConvertBack are virtual, so a subclass can change either direction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    /// <summary>
    /// A converter that takes in a boolean and returns a custom value based on the boolean's value.
    /// </summary>
    public abstract class BooleanConverter<T> : IValueConverter
    {
        /// <summary>
        /// Initialises a new instance of the <see cref="BooleanConverter{T}"/> class.
        /// </summary>
        public BooleanConverter()
        {
        }

        /// <summary>
        /// Initialises a new instance of the <see cref="BooleanConverter{T}"/> class.
        /// </summary>
        /// <param name="trueValue">The value to return when the value is true when converted.</param>
        /// <param name="falseValue">The value to return when the value is false when converted.</param>
        public BooleanConverter(T trueValue, T falseValue)
        {
            True = trueValue;
            False = falseValue;
        }

        /// <summary>
        /// Gets or sets the value to return when the value is true when converted.
        /// </summary>
        public T True { get; set; }

        /// <summary>
        /// Gets or sets the value to return when the value is false when converted.
        /// </summary>
        public T False { get; set; }

        /// <summary>
        /// Converts the bool to the corresponding value.
        /// </summary>
        /// <param name="value">The bool to be converted.</param>
        /// <param name="targetType">The type to convert the bool to.</param>
        /// <param name="parameter">An optional additional parameter that can be used to influence the conversion process.</param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns><see cref="True"/> when the value is a true bool; otherwise, <see cref="False"/>.</returns>
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything other than a boxed true gives False, including null,
            // DependencyProperty.UnsetValue and non-bool values. If True or False was never set,
            // the result is default(T), such as null for a reference type.
            return value is bool && (bool)value ? True : False;
        }

        /// <summary>
        /// Converts the boolean back to the corresponding value.
        /// </summary>
        /// <param name="value">The value to convert back.</param>
        /// <param name="targetType">The type to convert the value back to.</param>
        /// <param name="parameter">An optional additional parameter that can be used to influence the conversion process.</param>
        /// <param name="culture">
        /// The <see cref="CultureInfo"/> that can be passed to the custom type converter as it's attempting
        /// to convert to the destination type, if any.
        /// </param>
        /// <returns><c>true</c> when the value equals <see cref="True"/>; otherwise, <c>false</c>.</returns>
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // EqualityComparer<T>.Default lets T's own Equals decide. With T = Visibility, True =
            // Visible and False = Collapsed, a Hidden value converts back to false. A null or a
            // value of another type also gives false, because the is-check fails.
            return value is T && EqualityComparer<T>.Default.Equals((T)value, True);
        }
    }
}
