/*
 * Decides whether a rule parameter field is visible from a multi-binding. values[0] is the rule
 * item and values[1] is the parameter description, while optional values[2] and values[3] are an
 * item index and the selected index. The field is hidden when the item's ONVIF rule capability
 * reports the description as unsupported, or when the two indices match.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Broker.AnalyticsConfig.Rules;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class SupportedRuleToVisibilityConverter : IMultiValueConverter
    {
        #region Public Properties

        /// <summary>
        /// Applies only to the capability result; the early Visible return for missing values and
        /// the Collapsed return for a matching index are never inverted.
        /// </summary>
        public bool Invert { get; set; }

        #endregion Public Properties

        #region Interface IMultiValueConverter

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            Visibility visibility = Visibility.Visible;
            bool toShow = true;

            bool isValidValues = values.IsValid() && values.Length >= 2 && values[0].IsValid() && values[1].IsValid();
            bool toExclude = false;
            if (values.Length == 4)
            {
                int index = values[2] as int? ?? 0;
                int selectedIndex = values[3] as int? ?? 0;
                // A selected index of 0 never excludes. For example, index 2 with selected index 2
                // collapses the field, but index 1 with selected index 2 does not.
                if (selectedIndex != 0
                 && selectedIndex == index)
                {
                    toExclude = true;
                }
            }

            if (!isValidValues)
            {
                return visibility;
            }

            if (toExclude)
            {
                return Visibility.Collapsed;
            }

            // Items without an ONVIF rule capability, or values of other types, leave the field
            // shown.
            if (values[0] is IRuleItem item
             && values[1] is string description)
            {
                if (item.Capabilities.HasOnvifRuleCapability)
                {
                    toShow = item.Capabilities.OnvifRuleCapability.IsParameterSupported(description);
                }
            }

            if (!toShow)
            {
                visibility = Visibility.Collapsed;
            }

            if (Invert)
            {
                visibility = visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
            }

            return visibility;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion Interface IMultiValueConverter
    }
}
