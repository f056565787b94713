/*
 * WPF value converter that ties one checkbox per class name to a shared ClassFilters flags value.
 * Convert returns true when the bound flags include the class named by the string parameter, and
 * it stores those flags. ConvertBack sets or clears that class's flag on the stored value and
 * returns the new combination. Because the flags persist in an instance field between calls,
 * ConvertBack builds on whatever an earlier call on the same converter instance left there.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Converters
{
    internal class ClassFiltersToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Last flag combination seen. It carries the other classes' bits from Convert to
        /// ConvertBack, so toggling one class keeps the rest.
        /// </summary>
        private ClassFilters _classFilter;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result = false;
            // A value that is not a ClassFilters, an Unknown value, or a missing or invalid string
            // parameter all give false and leave the stored flags untouched.
            if (value is ClassFilters filters)
            {
                if (filters != ClassFilters.Unknown)
                {
                    if (parameter is string key && key.IsValid())
                    {
                        _classFilter = filters;
                        // Each key is tested against its own flag, case-sensitively. With flags
                        // Person|Car, the parameter "Car" gives true and "Bus" gives false. A key
                        // outside the list gives false.
                        result = (_classFilter.HasFlag(ClassFilters.Person) && key == "Person"
                                 || _classFilter.HasFlag(ClassFilters.Vehicle) && key == "Vehicle"
                                 || _classFilter.HasFlag(ClassFilters.Bicycle) && key == "Bicycle"
                                 || _classFilter.HasFlag(ClassFilters.Car) && key == "Car"
                                 || _classFilter.HasFlag(ClassFilters.Motorcycle) && key == "Motorcycle"
                                 || _classFilter.HasFlag(ClassFilters.Bus) && key == "Bus"
                                 || _classFilter.HasFlag(ClassFilters.Truck) && key == "Truck"
                                 || _classFilter.HasFlag(ClassFilters.PickupTruck) && key == "PickupTruck"
                                 || _classFilter.HasFlag(ClassFilters.Van) && key == "Van"
                                 || _classFilter.HasFlag(ClassFilters.LargeTruck) && key == "LargeTruck"
                                      ? true
                                      : false);
                    }
                }
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Starts from the stored flags, so the result is that combination with at most one bit
            // changed. If the value is not a bool or the key is invalid, the stored flags come
            // back unchanged.
            ClassFilters result = _classFilter;
            if (value is bool toggle)
            {
                if (parameter is string key && key.IsValid())
                {
                    // With Person|Car stored, key "Car" and toggle false give Person, while key
                    // "Bus" and toggle true give Person|Car|Bus. An unlisted key returns the
                    // stored flags as they are.
                    if (key == "Person")
                    {
                        result = toggle ? result | ClassFilters.Person : result & ~ClassFilters.Person;
                    }

                    if (key == "Vehicle")
                    {
                        result = toggle ? result | ClassFilters.Vehicle : result & ~ClassFilters.Vehicle;
                    }

                    if (key == "Bicycle")
                    {
                        result = toggle ? result | ClassFilters.Bicycle : result & ~ClassFilters.Bicycle;
                    }

                    if (key == "Car")
                    {
                        result = toggle ? result | ClassFilters.Car : result & ~ClassFilters.Car;
                    }

                    if (key == "Motorcycle")
                    {
                        result = toggle ? result | ClassFilters.Motorcycle : result & ~ClassFilters.Motorcycle;
                    }

                    if (key == "Bus")
                    {
                        result = toggle ? result | ClassFilters.Bus : result & ~ClassFilters.Bus;
                    }

                    if (key == "Truck")
                    {
                        result = toggle ? result | ClassFilters.Truck : result & ~ClassFilters.Truck;
                    }

                    if (key == "PickupTruck")
                    {
                        result = toggle ? result | ClassFilters.PickupTruck : result & ~ClassFilters.PickupTruck;
                    }

                    if (key == "Van")
                    {
                        result = toggle ? result | ClassFilters.Van : result & ~ClassFilters.Van;
                    }

                    if (key == "LargeTruck")
                    {
                        result = toggle ? result | ClassFilters.LargeTruck : result & ~ClassFilters.LargeTruck;
                    }

                    // Stored back so that the next checkbox's toggle builds on this change.
                    _classFilter = result;
                }
            }

            return result;
        }
    }
}
