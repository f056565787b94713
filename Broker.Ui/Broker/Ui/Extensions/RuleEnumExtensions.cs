/*
 * Translates rule settings between text names, ushort bitmasks and enum values. Each conversion is
 * a short chain of checks with a fallback. Unmatched text becomes Unknown, and unmatched enums
 * become null or zero. Direction values fall back to UniDirectional. The text and mask pairs can
 * round-trip only Person and Vehicle, because every other flag is dropped on the way to text or a
 * mask.
 */
using Broker.Common.Extensions;
using static Broker.Ui.Controls.Ixsario.Types.Primitives;
using static Broker.Ui.Rules.Types.Primitives;

namespace Broker.Ui.Extensions
{
    internal static class RuleEnumExtensions
    {
        public static ClassFilters GetClassFilter(this string classFilterString)
        {
            var classFilter = ClassFilters.Unknown;

            // Text that matches neither name keeps the starting Unknown value.
            if (classFilterString.InsensitiveEquals("Person"))
            {
                classFilter = ClassFilters.Person;
            }
            else if (classFilterString.InsensitiveEquals("Vehicle"))
            {
                classFilter = ClassFilters.Vehicle;
            }

            return classFilter;
        }

        public static string GetObjectType(this ClassFilters classFilter)
        {
            string value = null;
            
            // Person is tested first, so a filter holding both Person and Vehicle yields "Person"
            // alone. A filter with neither flag returns null.
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                value = "Person";
            }
            else if (classFilter.HasFlag(ClassFilters.Vehicle))
            {
                value = "Vehicle";
            }

            return value;
        }

        
        public static WelneriaDirectionTypes GetDirectionType(this string directionType)
        {
            var welneriaDirectionType = WelneriaDirectionTypes.Unknown;
            
            // Text matching none of the three names leaves the result as Unknown.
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
        /// Unknown, or any value not listed here, matches no branch and returns null.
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

        public static BeamDirectionTypes GetBeamDirection(this WelneriaDirectionTypes welneriaDirection)
        {
            // Unknown and any unlisted value fall to the discard arm and give UniDirectional.
            return welneriaDirection switch
            {
                WelneriaDirectionTypes.Bidirectional => BeamDirectionTypes.BiDirectional,
                WelneriaDirectionTypes.Omnidirectional => BeamDirectionTypes.OmniDirectional,
                _ => BeamDirectionTypes.UniDirectional
            };
        }

        public static ClassTypes GetClassTypes(this ClassFilters classFilter)
        {
            var value = ClassTypes.Unknown;
            
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                value |= ClassTypes.Person;
            }

            // AnyVehicle is tested by mask rather than HasFlag, so any single bit of it is enough
            // to add Vehicle.
            if ((classFilter & ClassFilters.AnyVehicle) != 0)
            {
                value |= ClassTypes.Vehicle;
            }

            // Temperature and Package are assigned rather than OR-ed, replacing what came before.
            // Package is checked last, so Person|Package gives just Package.
            if (classFilter.HasFlag(ClassFilters.Temperature))
            {
                value = ClassTypes.Temperature;
            }

            if (classFilter.HasFlag(ClassFilters.Package))
            {
                value = ClassTypes.Package;
            }

            return value;
        }
        
        public static ClassFilters GetClassFilter(this ushort bitmask)
        {
            var value = ClassFilters.Unknown;
            
            // Only bits 0x1 and 0x2 are read. For example, 0x7 gives Person|Vehicle and its 0x4
            // bit is ignored.
            if ((bitmask & 0x1) == 0x1)
            {
                value |= ClassFilters.Person;
            }

            if ((bitmask & 0x2) == 0x2)
            {
                value |= ClassFilters.Vehicle;
            }

            return value;
        }
        
        /// <summary>
        /// This is the inverse of the ushort overload above. Person|Vehicle gives 0x3, and any
        /// other flag adds nothing to the mask.
        /// </summary>
        public static ushort GetObjectTypeMask(this ClassFilters classFilter)
        {
            ushort value = 0;
            
            if (classFilter.HasFlag(ClassFilters.Person))
            {
                value |= 0x1;
            }

            if (classFilter.HasFlag(ClassFilters.Vehicle))
            {
                value |= 0x2;
            }

            return value;
        }

        public static BeamDirectionTypes GetBeamDirection(this bool isDirectional)
        {
            // true gives UniDirectional and false gives OmniDirectional, so Bidirectional is never
            // produced from a bool.
            return isDirectional ? BeamDirectionTypes.UniDirectional : BeamDirectionTypes.OmniDirectional;
        }
    }
}
