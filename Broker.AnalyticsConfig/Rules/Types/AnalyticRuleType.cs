using System;
using System.Diagnostics.CodeAnalysis;

namespace Broker.AnalyticsConfig.Rules.Types
{
    /// <summary>
    ///   Analytic type unique identifiers.
    /// </summary>
    /// <remarks>
    ///   Note!!! Changes to the fields, most notably reorder, may effect the ClassFilterCfg firmware rule!
    ///   These fields are used for firmware xml generation.
    /// </remarks>
    public static class Primitives
    {
        /// <remarks>
        /// Some reference on AnalyticRuleType/rule firmware xml:
        ///   ObjectEnters only results in 'ObjectEnters' rule.
        ///   ObjectsEnterZone only results in 'ObjectsEnterZone' rule.
        ///   ObjectsTooClose only results in 'ObjectsTooClose' rule.
        ///   ObjectsTooCloseInZone only results in 'ObjectsTooCloseInZone' rule.
        ///   
        ///   /// Person
        ///   ObjectLoitering results in ObjectLoitering rule (type="min_time").
        ///   
        ///   /// Vehicle
        ///   ObjectLoitering results in ObjectStops rule (type="stopped_object").
        /// </remarks>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "IdentifierTypo")]
        [SuppressMessage("ReSharper", "RedundantExtendsListEntry")]
        [SuppressMessage("ReSharper", "CheckNamespace")]
        [Flags]
        public enum AnalyticRuleType : ulong
        {
            /// <summary>
            /// The object enters proscribed zone rule type.
            /// </summary>
            ObjectEnters = 1 << 0,

            /// <summary>
            /// The object leaves proscribed zone rule type.
            /// </summary>
            ObjectLeaves = 1 << 1,

            /// <summary>
            /// The object loitering rule type.
            /// </summary>
            ObjectLoitering = 1 << 2,

            /// <summary>
            /// The object not present rule type.
            /// </summary>
            ObjectNotPresent = 1 << 3,

            /// <summary>
            /// The object present rule type (repeating).
            /// </summary>
            ObjectPresentRepeated = 1 << 4,

            /// <summary>
            /// The object present rule type.
            /// </summary>
            ObjectPresent = 1 << 5,

            /// <summary>
            /// The object stops in proscribed zone rule type.
            /// </summary>
            ObjectStops = 1 << 6,

            /// <summary>
            /// The motion detection area rule type.
            /// </summary>
            SmartMotion = 1 << 7,

            /// <summary>
            /// The mutual radius rule type.
            /// </summary>
            ObjectsTooClose = 1 << 8,

            /// <summary>
            /// The region crowd monitor rule type.
            /// </summary>
            CrowdSizeAnomaly = 1 << 9,

            /// <summary>
            /// The region queue monitor rule type.
            /// </summary>
            CrowdGrowthAnomaly = 1 << 10,

            /// <summary>
            /// The camera tampering rule type.
            /// </summary>
            CameraTampering = 1 << 11,

            /// <summary>
            /// The region crowd density alarm rule type.
            /// </summary>
            CrowdSizeThreshold = 1 << 12,

            /// <summary>
            /// The object crosses line rule type.
            /// </summary>
            ObjectCrosses = 1 << 13,

            /// <summary>
            /// The region counterflow rule type.
            /// </summary>
            ProhibitedDirection = 1 << 14,

            /// <summary>
            /// The object removed from proscribed zone rule type.
            /// </summary>
            ObjectRemovedFromZone = 1 << 15,

            /// <summary>
            /// The object abandoned in proscribed zone rule type.
            /// </summary>
            ObjectAbandonedInZone = 1 << 16,
            AudioDetector = 1 << 17,
            Tampering = 1 << 18,

            /// <summary>
            /// The object enter zone rule type.
            /// </summary>
            ObjectsEnterZone = 1 << 19,

            ObjectsLeaveZone = 1 << 20,
            ObjectLoiteringInZone = 1 << 21,
            ObjectsNotInZone = 1 << 22,
            ObjectInZone = 1 << 23,
            ObjectsInZone = 1 << 24,
            ObjectStopsInZone = 1 << 25,

            /// <summary>
            /// The object enters zone rule type.
            /// </summary>
            ObjectEntersZone = 1 << 26,
            ObjectLeavesZone = 1 << 27,
            ObjectMovingDirectionInZone = 1 << 28,
            ObjectMovingInZone = 1 << 29,

            /// <summary>
            /// The object/group of objects in proscribed zone rule type.
            /// </summary>
            ObjectsTooCloseInZone = 1 << 30,

            /// <summary>
            /// The objects cross line rule type.
            /// </summary>
            ObjectsCrossLine = 1ul << 31,

            /// <summary>
            /// The object crosses line rule type.
            /// </summary>
            ObjectCrossesLine = 1ul << 32,

            ObjectsInAreaAutotrack = 1ul << 33,
            RadiometricTemperatureChange = 1ul << 34,
            RadiometricTemperatureThreshold = 1ul << 35,
            TrackObjectInZone = 1ul << 36,

            /// <summary>
            /// Represents a PELRAVEL9000 object detection type.
            /// </summary>
            PelravelAna = 1ul << 61,

            /// <summary>
            /// Represents a PELRAVEL6000 object detection type.
            /// </summary>
            PelravelAnaVid = 1ul << 62,

            /// <summary>
            /// Represents a PELRAVEL500 object detection type.
            /// </summary>
            Tavg = 1ul << 63,

            /// <summary>
            /// The unknown rule type.
            /// </summary>
            Unknown = 0
        }

        /// <summary>
        /// Audo analytic sound types.
        /// </summary>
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
            Ultrasound,
            MetalCrash
        }

        /// <summary>
        /// Audio confidence levels.
        /// </summary>
        public enum AudioConfidenceLevel
        {
            Low,
            Medium,
            High
        }

        /// <summary>
        /// Unique identifiers for an analytic rule type.
        /// </summary>
        [SuppressMessage("ReSharper", "InconsistentNaming")]
        [SuppressMessage("ReSharper", "IdentifierTypo")]
        [Flags]
        [SuppressMessage("ReSharper", "CheckNamespace")]
        public enum ClassFilters
        {
            /// <summary>
            /// The any object detection type.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// The person object detection type.
            /// </summary>
            Person = 1 << 0,

            /// <summary>
            /// The vehicle object detection type.
            /// </summary>
            Vehicle = 1 << 1,

            /// <summary>
            /// The temperature object detection type.
            /// </summary>
            Temperature = 1 << 2,

            /// <summary>
            /// The bicycle object detection type.
            /// </summary>
            Bicycle = 1 << 3,

            /// <summary>
            /// The car object detection type.
            /// </summary>
            Car = 1 << 4,

            /// <summary>
            /// The motor cycle object detection type.
            /// </summary>
            Motorcycle = 1 << 5,

            /// <summary>
            /// The bus object detection type.
            /// </summary>
            Bus = 1 << 6,

            /// <summary>
            /// The truck object detection type.
            /// </summary>
            Truck = 1 << 7,

            /// <summary>
            /// The pickup truck object detection type.
            /// </summary>
            PickupTruck = 1 << 8,

            /// <summary>
            /// The van object detection type.
            /// </summary>
            Van = 1 << 9,

            /// <summary>
            /// The large truck object detection type.
            /// </summary>
            LargeTruck = 1 << 10,

            /// <summary>
            /// The audio object detection type.
            /// </summary>
            Audio = 1 << 11,
            Package = 1 << 12,
            Tamper = 1 << 13,
            AnyVehicle = Vehicle | Bicycle | Car | Motorcycle | Bus | Truck | PickupTruck | Van | LargeTruck
        }

        /// <summary>
        /// Direction of change values.
        /// </summary>
        public enum DirectionsOfChange
        {
            /// <summary>
            /// Direction of change is decreasing.
            /// </summary>
            Decrease,

            /// <summary>
            /// Direction of change is increasing.
            /// </summary>
            Increase
        }

        /// <summary>
        /// Represents a measurement mode.
        /// </summary>
        public enum MeasurementModes
        {
            /// <summary>
            /// Measurement mode is selected to 'Spot'.
            /// </summary>
            Spot,

            /// <summary>
            /// Measurement mode is selected to 'Box'.
            /// </summary>
            Box
        }

        /// <summary>
        /// Represents a type of temperature unit.
        /// </summary>
        public enum TemperatureUnits
        {
            /// <summary>
            /// The temperature unit is Celsius.
            /// </summary>
            Celsius,

            /// <summary>
            /// The temperature unit is Fahrenheit.
            /// </summary>
            Fahrenheit
        }

        /// <summary>
        /// Represents a type of threshold.
        /// </summary>
        public enum ThresholdTypes
        {
            /// <summary>
            /// The type of threshold is Below.
            /// </summary>
            Below,

            /// <summary>
            /// The type of threshold is Above
            /// </summary>
            Above,

            /// <summary>
            /// The type of threshold is Match.
            /// </summary>
            Match
        }

        /// <summary>
        /// Represents a type of box temperature.
        /// </summary>
        public enum BoxTemperatureTypes
        {
            /// <summary>
            /// The type is Minimum temperature.
            /// </summary>
            Minimum,

            /// <summary>
            /// The type is Maximum temperature.
            /// </summary>
            Maximum,

            /// <summary>
            /// The type is Average temperature.
            /// </summary>
            Average
        }

        /// <summary>
        /// The WelneRia direction types.
        /// </summary>
        public enum WelneriaDirectionTypes
        {
            Unknown,

            /// <summary>
            /// The 'Unidirectional' direction type.
            /// </summary>
            Unidirectional,

            /// <summary>
            /// The 'Bidirectional' direction type.
            /// </summary>
            Bidirectional,

            /// <summary>
            /// The 'Omnidirectional' direction type.
            /// </summary>
            Omnidirectional
        }
    }
}
