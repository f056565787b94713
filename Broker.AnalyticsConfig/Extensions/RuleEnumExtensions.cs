/*
 * Translates rule settings between the forms used in rule data (text, API name lists and a ushort
 * mask) and the ClassFilters, ClassTypes and direction enums used by the models. Class and
 * direction names are matched case-insensitively, while API name lists are matched exactly.
 * Unmatched input yields the Unknown member or null. The ushort mask carries only person (bit 0)
 * and vehicle (bit 1), so GetClassFilter(ushort) and GetObjectTypeMask round-trip just those two
 * flags and drop any others.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Extensions
{
    internal static class RuleEnumExtensions
    {
        /// <summary>
        /// Only "Person" and "Vehicle" are recognised; any other text, including a vehicle subtype
        /// name such as "Car", gives Unknown.
        /// </summary>
        public static ClassFilters GetClassFilter(this string classFilterString)
        {
            var classFilters = ClassFilters.Unknown;

            if (classFilterString.InsensitiveEquals("Person"))
            {
                classFilters = ClassFilters.Person;
            }
            else if (classFilterString.InsensitiveEquals("Vehicle"))
            {
                classFilters = ClassFilters.Vehicle;
            }

            return classFilters;
        }

        /// <summary>
        /// Returns a single name even when both flags are set. Person is tested first, so
        /// Person|Vehicle gives "Person". Returns null when neither test passes.
        /// </summary>
        public static string GetObjectType(this ClassFilters classFilter)
        {
            string objectType = null;
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                objectType = "Person";
            }
            else if (classFilter.HasFlag(ClassFilters.Vehicle))
            {
                objectType = "Vehicle";
            }

            return objectType;
        }

        /// <summary>
        /// Inverse of the WelneriaDirectionTypes overload below; any other text maps to Unknown.
        /// </summary>
        public static WelneriaDirectionTypes GetDirectionType(this string directionType)
        {
            var welneriaDirectionType = WelneriaDirectionTypes.Unknown;

            if (directionType.InsensitiveEquals("UniDirectional"))
            {
                welneriaDirectionType = WelneriaDirectionTypes.Unidirectional;
            }
            else if (directionType.InsensitiveEquals("BiDirectional"))
            {
                welneriaDirectionType = WelneriaDirectionTypes.Bidirectional;
            }
            else if (directionType.InsensitiveEquals("OmniDirectional"))
            {
                welneriaDirectionType = WelneriaDirectionTypes.Omnidirectional;
            }

            return welneriaDirectionType;
        }

        /// <summary>
        /// Unknown, or any value outside the three named ones, gives null rather than text.
        /// </summary>
        public static string GetDirectionType(this WelneriaDirectionTypes directionTypes)
        {
            string directionType = null;
            if (directionTypes == WelneriaDirectionTypes.Bidirectional)
            {
                directionType = "BiDirectional";
            }
            else if (directionTypes == WelneriaDirectionTypes.Omnidirectional)
            {
                directionType = "OmniDirectional";
            }
            else if (directionTypes == WelneriaDirectionTypes.Unidirectional)
            {
                directionType = "UniDirectional";
            }

            return directionType;
        }

        /// <summary>
        /// Anything other than Bidirectional or Omnidirectional, Unknown included, falls back to
        /// UniDirectional.
        /// </summary>
        public static BeamDirectionTypes GetBeamDirection(this WelneriaDirectionTypes welneriaDirection)
        {
            switch (welneriaDirection)
            {
                case WelneriaDirectionTypes.Bidirectional:
                    return BeamDirectionTypes.BiDirectional;
                case WelneriaDirectionTypes.Omnidirectional:
                    return BeamDirectionTypes.OmniDirectional;
                default:
                   return BeamDirectionTypes.UniDirectional;
            }
        }

        /// <summary>
        /// Person and vehicle are combined with OR, so Person plus any AnyVehicle bit gives
        /// Person|Vehicle. Temperature, Package and Tamper assign rather than combine, and they are
        /// tested in that order. The last of them that is present therefore wins and discards
        /// Person and Vehicle: a filter holding Person and Tamper yields Tamper alone.
        /// </summary>
        public static ClassTypes GetClassTypes(this ClassFilters classFilter)
        {
            ClassTypes classTypes = ClassTypes.Unknown;
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                classTypes |= ClassTypes.Person;
            }
            // Uses a mask test rather than HasFlag, so any single bit of AnyVehicle is enough and
            // not all of them are needed.
            if ((classFilter & ClassFilters.AnyVehicle) != 0)
            {
                classTypes |= ClassTypes.Vehicle;
            }
            if (classFilter.HasFlag(ClassFilters.Temperature))
            {
                classTypes = ClassTypes.Temperature;
            }
            if (classFilter.HasFlag(ClassFilters.Package))
            {
                classTypes = ClassTypes.Package;
            }
            if (classFilter.HasFlag(ClassFilters.Tamper))
            {
                classTypes = ClassTypes.Tamper;
            }

            return classTypes;
        }

        /// <summary>
        /// Bit 0 maps to Person and bit 1 to Vehicle; higher bits are ignored. Example: 3 gives
        /// Person|Vehicle, while 4 gives Unknown.
        /// </summary>
        public static ClassFilters GetClassFilter(this ushort bitmask)
        {
            ClassFilters classFilter = ClassFilters.Unknown;
            if ((bitmask & (1 << 0)) == (1 << 0))
            {
                classFilter |= ClassFilters.Person;
            }
            if ((bitmask & (1 << 1)) == (1 << 1))
            {
                classFilter |= ClassFilters.Vehicle;
            }

            if (ClassFilters.Unknown.Equals(classFilter))
            {
                return ClassFilters.Unknown;
            }

            return classFilter;
        }

        /// <summary>
        /// Each known name adds its flag. Names must match exactly, including case, so "human" is
        /// skipped. Repeated names add nothing more. Example: ["Human", "Vehicle:Car"] gives
        /// Person|Car.
        /// </summary>
        public static ClassFilters GetClassFilter(this IReadOnlyList<string> apiNames)
        {
            var filters = ClassFilters.Unknown;

            if (apiNames.Any(x => x == "Human"))
            {
                filters |= ClassFilters.Person;
            }
            if (apiNames.Any(x => x == "Vehicle"))
            {
                filters |= ClassFilters.Vehicle;
            }
            if (apiNames.Any(x => x == "Vehicle:Bicycle"))
            {
                filters |= ClassFilters.Bicycle;
            }
            if (apiNames.Any(x => x == "Vehicle:Car"))
            {
                filters |= ClassFilters.Car;
            }
            if (apiNames.Any(x => x == "Vehicle:Motorcycle"))
            {
                filters |= ClassFilters.Motorcycle;
            }
            if (apiNames.Any(x => x == "Vehicle:Bus"))
            {
                filters |= ClassFilters.Bus;
            }
            if (apiNames.Any(x => x == "Vehicle:Truck"))
            {
                filters |= ClassFilters.Truck;
            }
            if (apiNames.Any(x => x == "Vehicle:PickupTruck"))
            {
                filters |= ClassFilters.PickupTruck;
            }
            if (apiNames.Any(x => x == "Vehicle:Van"))
            {
                filters |= ClassFilters.Van;
            }
            if (apiNames.Any(x => x == "Vehicle:LargeTruck"))
            {
                filters |= ClassFilters.LargeTruck;
            }

            return filters;
        }

        /// <summary>
        /// Reverse of the list overload. Each flag that HasFlag reports adds its API name, in a
        /// fixed order with Person first as "Human". The result is an empty list when none of the
        /// listed flags pass.
        /// </summary>
        public static IReadOnlyList<string> GetClassFilterApiNames(this ClassFilters classFilter)
        {
            var apiNames = new List<string>();
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                apiNames.Add("Human");
            }
            if (classFilter.HasFlag(ClassFilters.Vehicle))
            {
                apiNames.Add("Vehicle");
            }
            if (classFilter.HasFlag(ClassFilters.Bicycle))
            {
                apiNames.Add("Vehicle:Bicycle");
            }
            if (classFilter.HasFlag(ClassFilters.Bus))
            {
                apiNames.Add("Vehicle:Bus");
            }
            if (classFilter.HasFlag(ClassFilters.Car))
            {
                apiNames.Add("Vehicle:Car");
            }
            if (classFilter.HasFlag(ClassFilters.Motorcycle))
            {
                apiNames.Add("Vehicle:Motorcycle");
            }
            if (classFilter.HasFlag(ClassFilters.Truck))
            {
                apiNames.Add("Vehicle:Truck");
            }
            if (classFilter.HasFlag(ClassFilters.PickupTruck))
            {
                apiNames.Add("Vehicle:PickupTruck");
            }
            if (classFilter.HasFlag(ClassFilters.Van))
            {
                apiNames.Add("Vehicle:Van");
            }
            if (classFilter.HasFlag(ClassFilters.LargeTruck))
            {
                apiNames.Add("Vehicle:LargeTruck");
            }

            return apiNames;
        }

        /// <summary>
        /// Person sets bit 0 and Vehicle sets bit 1, so Person|Vehicle gives 3. Other flags set no
        /// bit.
        /// </summary>
        public static ushort GetObjectTypeMask(this ClassFilters classFilter)
        {
            ushort objectTypeMask = 0;
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                objectTypeMask |= (1 << 0);
            }

            if (classFilter.HasFlag(ClassFilters.Vehicle))
            {
                objectTypeMask |= (1 << 1);
            }

            return objectTypeMask;
        }

        /// <summary>
        /// True gives UniDirectional and false gives OmniDirectional; this overload never produces
        /// BiDirectional.
        /// </summary>
        public static BeamDirectionTypes GetBeamDirection(this bool isDirectional)
        {
            return isDirectional ? BeamDirectionTypes.UniDirectional : BeamDirectionTypes.OmniDirectional;
        }
    }
}
