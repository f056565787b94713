/*
 * Two-way converter that binds one check box per class to a single ClassFilters flag, with the
 * binding parameter naming the flag. Convert remembers the last flags value it saw. ConvertBack
 * sets or clears the named flag on that remembered value, so each ConvertBack depends on an
 * earlier Convert through the same converter instance.
 */
using System.Windows.Data;
using Broker.Common.Extensions;
using static Broker.Ui.Rules.Types.Primitives;
using static Broker.Ui.Rules.Types.Primitives.ClassFilters;

namespace Broker.Ui.Converters;

/// <summary>
/// Converts an object detected flags - <see cref="ClassFilters"/>
/// </summary>
internal class ClassFiltersToBoolConverter :IValueConverter
{
    /// <summary>
    /// Shared by every binding that uses this instance; it holds the value from the latest Convert
    /// or ConvertBack.
    /// </summary>
    private ClassFilters _classFilter;

    #region Implementation of IValueConverter

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        object result = false;

        if (value is ClassFilters filter)
        {
            // Remembered even when the value is Unknown, so a later ConvertBack starts from it.
            _classFilter = filter;

            if (filter != Unknown)
            {
                if (parameter is string p && p.IsValid())
                {
                    // True only when the parameter text, compared case-sensitively, names a flag
                    // that is set: for Person|Car, parameter "Car" gives true and "Bus" gives
                    // false.
                    result = (_classFilter.HasFlag(Person) && p == "Person") ||
                             (_classFilter.HasFlag(Vehicle) && p == "Vehicle") ||
                             (_classFilter.HasFlag(Bicycle) && p == "Bicycle") ||
                             (_classFilter.HasFlag(Car) && p == "Car") ||
                             (_classFilter.HasFlag(Motorcycle) && p == "Motorcycle") ||
                             (_classFilter.HasFlag(Bus) && p == "Bus") ||
                             (_classFilter.HasFlag(Truck) && p == "Truck") ||
                             (_classFilter.HasFlag(PickupTruck) && p == "PickupTruck") ||
                             (_classFilter.HasFlag(Van) && p == "Van") ||
                             (_classFilter.HasFlag(LargeTruck) && p == "LargeTruck");
                }
            }
        }

        return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
        // Starts from the remembered flags; a non-bool value or a missing parameter returns them
        // unchanged.
        ClassFilters newValue = _classFilter;

        if (value is bool tf)
        {
            if (parameter is string p && p.IsValid())
            {
                if (p == "Person")
                {
                    newValue = tf ? (newValue | Person) : (newValue & ~Person);
                }

                if (p == "Vehicle")
                {
                    newValue = tf ? (newValue | Vehicle) : (newValue & ~Vehicle);
                }

                if (p == "Bicycle")
                {
                    newValue = tf ? (newValue | Bicycle) : (newValue & ~Bicycle);
                }

                if (p == "Car")
                {
                    // Example: with Person remembered, true gives Person|Car; false clears Car and
                    // leaves Person.
                    newValue = tf ? (newValue | Car) : (newValue & ~Car);
                }

                if (p == "Motorcycle")
                {
                    newValue = tf ? (newValue | Motorcycle) : (newValue & ~Motorcycle);
                }

                if (p == "Bus")
                {
                    newValue = tf ? (newValue | Bus) : (newValue & ~Bus);
                }

                if (p == "Truck")
                {
                    newValue = tf ? (newValue| Truck) : (newValue & ~Truck);
                }

                if (p == "PickupTruck")
                {
                    newValue = tf ? (newValue | PickupTruck) : (newValue & ~PickupTruck);
                }

                if (p == "Van")
                {
                    newValue = tf ? (newValue | Van) : (newValue & ~Van);
                }

                if (p == "LargeTruck")
                {
                    newValue = tf ? (newValue | LargeTruck) : (newValue & ~LargeTruck);
                }

                // A parameter that names no flag leaves the value as it was, and that value is
                // still stored back.
                _classFilter = newValue;
            }
        }

        return newValue;
    }

    #endregion
}
