/*
 * Combines several bound values into one bool, using the operation named by the converter
 * parameter. Each value is reduced to a bool by ParseValue, and then All or Any is applied,
 * negated for Nand and Nor. For example, values {true, Visibility.Collapsed} with "Nand" give All
 * = false, so the result is true.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Dranetia.Phoenix.Common.Converters
{
    /// <summary>
    /// Applies the multiple and/or/nand/nor boolean operators on multiple values.
    /// </summary>
    /// <remarks>
    /// This operator only supports boolean values and visibility values. It will not convert other
    /// basic values to true/false.

    /// </remarks>
    public class BooleanMultiConverter : IMultiValueConverter
    {
        private enum BooleanOperation
        {
            And,
            Or,
            Nand,
            Nor
        }

        /// <inheritdoc/>
        public virtual object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture)
        {
            BooleanOperation op = ParseOperation(parameter as string);
            // The false start value is never returned as is, because ParseOperation throws for any
            // name it does not know.
            bool result = false;
            switch (op)
            {
                case BooleanOperation.And:
                    // An empty values array gives true for And and false for Nand, because All is
                    // true on an empty sequence.
                    result = values.All(value => ParseValue(value));
                    break;
                case BooleanOperation.Or:
                    // An empty values array gives false for Or and true for Nor, because Any is
                    // false on an empty sequence.
                    result = values.Any(value => ParseValue(value));
                    break;
                case BooleanOperation.Nand:
                    result = !values.All(value => ParseValue(value));
                    break;
                case BooleanOperation.Nor:
                    result = !values.Any(value => ParseValue(value));
                    break;
            }
            return result;
        }

        /// <inheritdoc/>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Matching ignores case, so "AND" and "and" both work. A null or non-string parameter
        /// matches nothing and throws.
        /// </summary>
        private BooleanOperation ParseOperation(string parameter)
        {
            if (string.Equals(parameter, "And", StringComparison.OrdinalIgnoreCase))
            {
                return BooleanOperation.And;
            }
            else if (string.Equals(parameter, "Or", StringComparison.OrdinalIgnoreCase))
            {
                return BooleanOperation.Or;
            }
            else if (string.Equals(parameter, "Nand", StringComparison.OrdinalIgnoreCase))
            {
                return BooleanOperation.Nand;
            }
            else if (string.Equals(parameter, "Nor", StringComparison.OrdinalIgnoreCase))
            {
                return BooleanOperation.Nor;
            }

            throw new ArgumentException("parameter did not contain a string representation of a" +
                " BooleanOperation", "parameter");
        }

        /// <summary>
        /// Null, UnsetValue and any type other than bool or Visibility count as false. For example,
        /// the int 1 gives false, and Visibility.Hidden also gives false.
        /// </summary>
        private bool ParseValue(object value)
        {
            if (value != null && value != DependencyProperty.UnsetValue)
            {
                if (value is bool)
                {
                    return (bool)value;
                }
                else if (value is Visibility)
                {
                    return (Visibility)value == Visibility.Visible;
                }
            }
            return false;
        }
    }
}
