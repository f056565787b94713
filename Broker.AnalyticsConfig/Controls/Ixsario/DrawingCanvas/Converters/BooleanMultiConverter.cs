/*
 * Combines the values of a multi-binding into one bool, with the converter parameter naming the
 * operation as And, Or, Nand or Nor in any letter case. ParseValue first reduces each value to a
 * bool, then LINQ All or Any folds them, and Nand and Nor negate the result. The result is a boxed
 * bool whatever the target type, and converting back always throws.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Converters
{
    /// <summary>
    /// Combines boolean or visibility values using the operation named by the converter parameter.
    /// </summary>
    public class BooleanMultiConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts source values to a value for the binding target. The Binding engine passes an array of values to this method.
        /// </summary>
        /// <param name="values">The array of values that the Binding engine passes to the Source property.</param>
        /// <param name="targetType">The type of the property on target.</param>
        /// <param name="parameter">The converter parameter to apply.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public virtual object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A string parameter that names none of the four operations makes ParseOperation throw
            // ArgumentException.
            var op = ParseOperation(parameter as string);

            // Values {true, Visibility.Collapsed} give false for And, true for Or, true for Nand
            // and false for Nor. An empty array gives true for And and Nor and false for Or and
            // Nand, because All over nothing is true and Any over nothing is false.
            switch (op)
            {
                case BooleanOperation.And:
                    return values.All(ParseValue);
                case BooleanOperation.Or:
                    return values.Any(ParseValue);
                case BooleanOperation.Nand:
                    return !values.All(ParseValue);
                case BooleanOperation.Nor:
                    return !values.Any(ParseValue);
                default:
                    return values.All(ParseValue);
            }
        }

        /// <summary>
        /// Converting back is not supported.
        /// </summary>
        /// <param name="value">The value that the binding target produces.</param>
        /// <param name="targetTypes">The array of types to convert to. The array length indicates the number and types of values that are suggested for the method to return.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>Never returns.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        private BooleanOperation ParseOperation(string parameter)
        {
            if (parameter.InsensitiveEquals("And")) return BooleanOperation.And;
            if (parameter.InsensitiveEquals("Or")) return BooleanOperation.Or;
            if (parameter.InsensitiveEquals("Nand")) return BooleanOperation.Nand;
            if (parameter.InsensitiveEquals("Nor")) return BooleanOperation.Nor;
            throw new ArgumentException("parameter did not contain a string representation of a BooleanOperation", nameof(parameter));
        }

        /// <summary>
        /// Converts an object to a boolean, if possible
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <returns>True if it was true or visible; otherwise, false</returns>
        private bool ParseValue(object value)
        {
            // Null and UnsetValue, which a multi-binding passes while a source is unresolved,
            // count as false. So does any value that is neither a bool nor a Visibility. Only
            // Visibility.Visible counts as true, so Hidden and Collapsed are false.
            if (value == null || value == DependencyProperty.UnsetValue)
                return false;

            if (value is bool b)
                return b;

            if (value is Visibility v)
                return v == Visibility.Visible;

            return false;
        }

        private enum BooleanOperation
        {
            And,
            Or,
            Nand,
            Nor
        }
    }
}
