using System.Windows;
using System.Windows.Data;
using Broker.Common.Extensions;

namespace Broker.Ui.Converters;

/// <summary>
/// Simply converts the value into a Visibility enum.
/// Opposed to the Visibility converter which mostly
/// inverts the visibility
/// </summary>
internal class MustBeVisibilityConverter :IValueConverter
{
    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        Visibility visibility = Visibility.Collapsed;

        if (value.IsValid() && parameter.IsValid())
        {
            if (value.Equals(parameter))
            {
                visibility = Visibility.Visible;
            }
        }

        return visibility;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) =>
        throw new NotSupportedException();

    #endregion
}
