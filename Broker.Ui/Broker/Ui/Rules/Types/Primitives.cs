/*
 * Holds the rule enums nested in Primitives. ClassFilters is a bit-flag set whose members can be
 * combined. The other enums are plain and numbered from 0, so each defaults to its first member:
 * Decrease, Spot, Minimum, Below, GlassBreak or Low, or Unknown for WelneriaDirectionTypes.
 */
using System.Diagnostics.CodeAnalysis;

namespace Broker.Ui.Rules.Types;

/// <summary> Rule primitives </summary>
[SuppressMessage("StyleCop.CSharp.MaintainabilityRules", "SA1402:File may only contain a single type")]
public class Primitives
{
    [Flags]
    public enum ClassFilters
    {
        Unknown = 0,
        Person = 1 << 0,
        Vehicle = 1 << 1,
        Temperature = 1 << 2,
        Bicycle = 1 << 3,
        Car = 1 << 4,
        Motorcycle = 1 << 5,
        Bus = 1 << 6,
        Truck = 1 << 7,
        PickupTruck = 1 << 8,
        Van = 1 << 9,
        LargeTruck = 1 << 10,
        Audio = 1 << 11,
        Package = 1 << 12,
        /// <summary>
        /// Equals 2042, which is Vehicle (2) plus the eight subtypes worth 8 through 1024. Person,
        /// Temperature, Audio and Package are left out.
        /// </summary>
        AnyVehicle = Vehicle | Bicycle | Car | Motorcycle | Bus | Truck | PickupTruck | Van | LargeTruck
    }

    public enum WelneriaDirectionTypes
    {
        Unknown,
        Unidirectional,
        Bidirectional,
        Omnidirectional
    }

    public enum DirectionsOfChange
    {
        Decrease,
        Increase
    }

    public enum MeasurementModes
    {
        Spot,
        Box
    }

    public enum BoxTemperatureTypes
    {
        Minimum,
        Maximum,
        Average
    }

    public enum ThresholdTypes
    {
        Below,
        Above,
        Match
    }

    public enum AudioSoundType
    {
        GlassBreak,
        Gunshot,
        Scream,
        FireAlarm,
        CarAlarm,
        DogBark,
        TireScreech,
        LoudNoise,
        Ultrasound
    }

    public enum AudioConfidenceLevel
    {
        Low,
        Medium,
        High
    }
}
