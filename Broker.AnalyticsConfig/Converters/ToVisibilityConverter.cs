/*
 * Maps a bound value to Visible or Collapsed according to its type: a bool is used as is, a string
 * is compared with a string parameter, an int shows when positive, a collection or sequence shows
 * when non-empty, and any other value shows when it passes IsValid(). Invert swaps the result in
 * both directions, and ConvertBack turns a Visibility back into a bool.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class ToVisibilityConverter : IValueConverter
    {
        #region Public Properties

        public bool Invert { get; set; }

        #endregion Public Properties

        #region Interface IValueConverter

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Collapsed;

            bool toShow = false;
            // Branch order matters here: a string without a string parameter is not compared but
            // falls through to the IEnumerable branch, so "" is Collapsed and "x" is Visible.
            if (value is bool toggle)
            {
                toShow = toggle;
            }
            else if (value is string str
                  && parameter is string param)
            {
                toShow = str == param;
            }
            else if (value is int i)
            {
                // Zero and negative values are hidden.
                toShow = i > 0;
            }
            else if (value is ICollection collection)
            {
                toShow = collection.Count > 0;
            }
            else if (value is IEnumerable enumerable)
            {
                toShow = enumerable.Cast<object>().Any();
            }
            else if (value.IsValid())
            {
                toShow = true;
            }

            if (toShow)
            {
                visibility = Visibility.Visible;
            }

            if (Invert)
            {
                visibility = visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
            }

            return visibility;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool toggle = false;
            if (value is Visibility visibility)
            {
                // Hidden and Collapsed both map to false, as does any value that is not a
                // Visibility.
                toggle = visibility == Visibility.Visible;
            }

            if (Invert)
            {
                toggle = !toggle;
            }

            return toggle;
        }

        #endregion Interface IValueConverter
    }
}
