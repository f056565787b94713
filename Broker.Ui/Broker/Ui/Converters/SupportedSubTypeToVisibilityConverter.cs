using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;
using Broker.Ui.Rules;

namespace Broker.Ui.Converters;

/// <summary>
/// Converts an onvif SubType into a bool for visibility
/// </summary>
internal class SupportedSubTypeToVisibilityConverter :IMultiValueConverter
{
    /// <summary>
    /// Whether or not the result should be inverted
    /// </summary>
    public bool Invert { get; set; }

    #region Implementation of IMultiValueConverter

    public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        Visibility visibility = Visibility.Visible;

        bool isSupported = true;

        if (values.IsValid() &&
            values.Length == 2 &&
            values[0].IsValid() &&
            values[1].IsValid())
        {
            // First value should always be the owning rule/binding type
            if (values[0] is IRuleItem rule)
            {
                // 2nd value should always be the property name/requested item
                if (values[1] is string subType && rule.Capabilities.HasOnvifRule)
                {
                    isSupported = rule.Capabilities.OnvifRule.IsSubTypeSupported(subType);
                }
            }
        }

        if (!isSupported)
        {
            visibility = Visibility.Collapsed;
        }

        if (Invert)
        {
            visibility = visibility == Visibility.Collapsed ? Visibility.Visible : Visibility.Collapsed;
        }

        return visibility;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) =>
        throw new NotSupportedException();

    #endregion
}
