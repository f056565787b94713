/*
 * Pulls typed values out of WPF converter input, where entries may be null or
 * DependencyProperty.UnsetValue. A value already of type T is returned as is; any other value goes
 * through Convert.ChangeType, so a boxed int 3 requested as double becomes 3.0. ChangeType throws
 * when no conversion exists.
 */
using System;
using System.Windows;

namespace Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions
{
    public static class ConverterExtensions
    {
        /// <summary>
        /// An out-of-range index returns defaultValue. Null and unset entries also return
        /// defaultValue, through the single-value overload.
        /// </summary>
        public static T ExtractValue<T>(this object?[] values, int index, T defaultValue)
        {
            if (index >= 0 && values.Length > 0 && index <= values.Length - 1)
            {
                return ExtractValue(values[index], defaultValue);
            }

            return defaultValue;
        }

#pragma warning disable PH_P020
        /// <summary>
        /// Strict variant: a bad index throws IndexOutOfRangeException and a null or unset entry
        /// throws InvalidCastException, so callers must catch these.
        /// </summary>
        public static T ExtractValue<T>(this object?[] values, int index)
        {
            if (index >= 0 && values.Length > 0 && index <= values.Length - 1)
            {
                object? value = values[index];
                if (value == null || value == DependencyProperty.UnsetValue)
                {
                    throw new InvalidCastException("null or UnsetValue found.");
                }

                if (value is T t)
                {
                    return t;
                }
                else
                {
                    return (T)Convert.ChangeType(value, typeof(T));
                }
            }
            else
            {
                throw new IndexOutOfRangeException("value not found at index.");
            }
        }

        public static T ExtractValue<T>(this object? value, T defaultValue)
        {
            if (value == null || value == DependencyProperty.UnsetValue)
            {
                return defaultValue;
            }

            if (value is T t)
            {
                return t;
            }
            else
            {
                return (T)Convert.ChangeType(value, typeof(T));
            }
        }
#pragma warning restore PH_P020
    }
}
