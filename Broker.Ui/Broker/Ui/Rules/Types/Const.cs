/*
 * Gathers the fixed strings the rule screens work with: class-filter and object-class names in a
 * prefixed "Vehicle:" form and a bare form, names of rule settings, direction, thermal and audio
 * names and values, and namespace URIs, each followed by the local type names listed under it.
 * AllUnityRules closes the class by pairing each rule class's array of qualified type names with
 * that class's friendly name, so the known rule kinds can be enumerated from one place. Every
 * member except AllUnityRules is const, so its value is fixed at compile time.
 */
using System.Collections.Generic;
using System.Xml;
using UnityRules = Broker.Ui.Rules.Unity;

namespace Broker.Ui.Rules.Types;

internal static class Const
{
    /// <summary>
    /// These two names differ only by the trailing 2, so a lookup made with one never matches the
    /// other.
    /// </summary>
    public const string ClassFilterName = "ClassFilter";
    public const string ClassFilter2Name = "ClassFilter2";
    public const string HumanName = "Human";

    /// <summary>
    /// Each value is "Vehicle:" (eight characters) followed by the matching bare name further down.
    /// For example, VehicleCarName minus that prefix equals CarName.
    /// </summary>
    public const string VehicleBicycleName = "Vehicle:Bicycle";
    public const string VehicleCarName = "Vehicle:Car";
    public const string VehicleMotorcycleName = "Vehicle:Motorcycle";
    public const string VehicleBusName = "Vehicle:Bus";
    public const string VehicleTruckName = "Vehicle:Truck";
    public const string VehiclePickupTruckName = "Vehicle:PickupTruck";
    public const string VehicleVanName = "Vehicle:Van";
    public const string VehicleLargeTruckName = "Vehicle:LargeTruck";

    /// <summary>
    /// Each bare name has a ClassFilters member of the same spelling, so
    /// Enum.Parse&lt;Primitives.ClassFilters&gt;("Car") gives Car, which is 16.
    /// </summary>
    public const string BicycleName = "Bicycle";
    public const string CarName = "Car";
    public const string MotorcycleName = "Motorcycle";
    public const string BusName = "Bus";
    public const string TruckName = "Truck";
    public const string PickupTruckName = "PickupTruck";
    public const string VanName = "Van";
    public const string LargeTruckName = "LargeTruck";

    /// <summary>
    /// In an ordinary == or Equals comparison the casing shown here must match exactly, so "Roi"
    /// does not equal "ROI".
    /// </summary>
    public const string EnabledName = "Enabled";
    public const string ArmedName = "Armed";
    public const string ObjectTypeName = "ObjectType";
    public const string DurationName = "Duration";
    public const string SensitivityName = "Sensitivity";
    public const string TimeoutName = "Timeout";
    public const string RoiName = "Roi";
    public const string BeamName = "Beam";
    public const string MinimumObjectCountName = "MinimumObjectCount";
    public const string MinimumCountName = "MinimumCount";
    public const string RequiredCountName = "RequiredCount";
    public const string SegmentsName = "Segments";
    public const string DirectionName = "Direction";
    public const string AnyName = "Any";
    public const string RightName = "Right";
    public const string MaximumObjectCountName = "MaximumObjectCount";
    public const string ZonesName = "Zones";
    public const string ZoneName = "Zone";
    public const string ExclusionZoneName = "ExclusionZone";
    public const string XSizeName = "XSize";
    public const string YSizeName = "YSize";
    public const string LinesName = "Lines";
    public const string MinimumConfidenceName = "MinimumConfidence";
    public const string PtzPresetName = "PtzPreset";

    /// <summary>
    /// These match the ClassFilters members Person (1) and Vehicle (2) by spelling. VehicleName is
    /// also the text before the colon in the prefixed vehicle names.
    /// </summary>
    public const string PersonName = "Person";
    public const string VehicleName = "Vehicle";

    /// <summary>
    /// These values have a capital D ("UniDirectional"), but the WelneriaDirectionTypes members are
    /// spelled Unidirectional, Bidirectional and Omnidirectional. A case-sensitive Enum.Parse of
    /// these strings therefore fails, while Enum.Parse with ignoreCase set to true accepts them.
    /// </summary>
    public const string UnidirectionalName = "UniDirectional";
    public const string BidirectionalName = "BiDirectional";
    public const string OmnidirectionalName = "OmniDirectional";
    public const string DirectionOfChangeName = "DirectionOfChange";
    public const string TemperatureChangeName = "TemperatureChange";
    public const string MinDurationName = "MinDuration";
    public const string BoxTemperatureTypeName = "BoxTemperatureType";
    public const string MinMaxStartingValueEnabledName = "MinMaxStartingValueEnabled";
    public const string MinMaxStartingValueName = "MinMaxStartingValue";
    public const string MeasurementModeName = "MeasurementMode";
    public const string HysteresisName = "Hysteresis";
    public const string MaxTimeToIgnoreName = "MaxTimeToIgnore";
    public const string MinUpdateThrottleName = "MinUpdateThrottle";
    public const string AoiName = "Aoi";
    public const string SpotPointName = "SpotPoint";
    public const string TemperatureName = "Temperature";
    public const string ThresholdTypeName = "ThresholdType";
    public const string MatchRangeName = "MatchRange";
    public const string SignificantTemperatureChangeName = "SignificantTemperatureChange";
    public const string SignificantTemperatureChangeAbsoluteName = "SignificantTemperatureChangeAbsolute";
    public const string SignificantPixelCountChangeName = "SignificantPixelCountChange";
    public const string SignificantPixelCountChangeAbsoluteName = "SignificantPixelCountChangeAbsolute";
    public const string SoundTypeName = "SoundType";
    public const string ConfidenceLevelName = "ConfidenceLevel";
    public const string MinIntervalBetweenEventsName = "MinIntervalBetweenEvents";
    /// <summary>
    /// Several sound names contain a space, so they differ from the AudioSoundType member names:
    /// AudioSoundType.GlassBreak.ToString() gives "GlassBreak", not "Glass Break". Only Gunshot,
    /// Scream and Ultrasound match their enum member directly, so the others need an explicit
    /// pairing to convert.
    /// </summary>
    public const string GlassBreakName = "Glass Break";
    public const string GunshotName = "Gunshot";
    public const string ScreamName = "Scream";
    public const string FireAlarmName = "Fire Alarm";
    public const string CarAlarmName = "Car Alarm";
    public const string DogBarkName = "Dog Bark";
    public const string TireScreechName = "Tire Screech";
    public const string LoudNoiseName = "Loud Noise";
    public const string UltrasoundName = "Ultrasound";
    /// <summary>
    /// These use the same spelling as the AudioConfidenceLevel members, so ToString on Low, Medium
    /// or High yields exactly these values.
    /// </summary>
    public const string LowName = "Low";
    public const string MediumName = "Medium";
    public const string HighName = "High";

    // Namespaces
    public const string NsPaa = "urn:schemas-dranetia-com:onvif:advanced_analytics:1";
    /// <summary>
    /// PaaObjectInZone and PelravelAnaVidObjectInZone both have the value "ObjectInZone". Only the
    /// namespace URI tells these two types apart, so a comparison on the local name alone treats
    /// them as equal.
    /// </summary>
    public const string PaaObjectInZone = "ObjectInZone";
    public const string PaaWrongWayZone = "WrongWayZone";
    public const string PaaObjectLineCounter = "ObjectLineCounter";

    public const string NsTavg = "http://www.galrarel.com/onvif/ver10/galrarel-types";
    public const string TavgSmartMotion = "SmartMotion";
    public const string TavgObjectCrosses = "ObjectCrosses";
    public const string TavgObjectEnters = "ObjectEnters";
    public const string TavgObjectLeaves = "ObjectLeaves";
    public const string TavgObjectLoitering = "ObjectLoitering";
    public const string TavgObjectNotPresent = "ObjectNotPresent";
    public const string TavgObjectPresentRepeated = "ObjectPresentRepeated";
    public const string TavgObjectPresent = "ObjectPresent";
    public const string TavgObjectStops = "ObjectStops";
    public const string TavgProhibitedDirection = "ProhibitedDirection";
    public const string TavgRadiometricTemperatureChange = "RadiometricTemperatureChange";
    public const string TavgRadiometricTemperatureThreshold = "RadiometricTemperatureThreshold";
    public const string TavgCrowdSizeThreshold = "CrowdSizeThreshold";
    public const string TavgCrowdGrowthAnomaly = "CrowdGrowthAnomaly";
    public const string TavgCrowdSizeAnomaly = "CrowdSizeAnomaly";
    /// <summary>
    /// The value ends in "Autotrack" with a lowercase t, even though the constant's name says
    /// AutoTrack. Any exact comparison sees the value.
    /// </summary>
    public const string TavgObjectsInAreaAutoTrack = "ObjectsInAreaAutotrack";

    /// <summary>
    /// NsPelravelAna and NsPelravelAnaVid are different strings. XmlQualifiedName equality compares
    /// both the name and the namespace, so a local name qualified with one never equals the same
    /// local name qualified with the other.
    /// </summary>
    public const string NsPelravelAna = "http://www.ralromex.com/onvif/ver10/analytics";
    public const string PelravelAnaAudioDetector = "AudioDetector";

    public const string NsPelravelAnaVid = "http://www.ralromex.com/onvif/analytics/video";
    /// <summary>
    /// Singular and plural forms are separate types here, for example ObjectCrossesLine versus
    /// ObjectsCrossLine and ObjectEntersZone versus ObjectsEnterZone.
    /// </summary>
    public const string PelravelAnaVidObjectCrossesLine = "ObjectCrossesLine";
    public const string PelravelAnaVidObjectsCrossLine = "ObjectsCrossLine";
    public const string PelravelAnaVidObjectsInZone = "ObjectsInZone";
    public const string PelravelAnaVidObjectMovingInZone = "ObjectMovingInZone";
    public const string PelravelAnaVidObjectInZone = "ObjectInZone";
    public const string PelravelAnaVidObjectsNotInZone = "ObjectsNotInZone";
    public const string PelravelAnaVidObjectLoiteringInZone = "ObjectLoiteringInZone";
    public const string PelravelAnaVidObjectsEnterZone = "ObjectsEnterZone";
    public const string PelravelAnaVidObjectEntersZone = "ObjectEntersZone";
    public const string PelravelAnaVidObjectLeavesZone = "ObjectLeavesZone";
    public const string PelravelAnaVidObjectsLeaveZone = "ObjectsLeaveZone";
    public const string PelravelAnaVidObjectStopsInZone = "ObjectStopsInZone";
    public const string PelravelAnaVidObjectMovingDirectionInZone = "ObjectMovingDirectionInZone";
    public const string PelravelAnaVidObjectAbandonedInZone = "ObjectAbandonedInZone";
    public const string PelravelAnaVidObjectRemovedFromZone = "ObjectRemovedFromZone";

    /// <summary>
    /// Holds nineteen entries, one per rule class. Each pairs an XmlQualifiedName array, so one
    /// rule can cover several namespace-qualified types, with that rule's FriendlyName. As a static
    /// readonly field it is built once, when Const's type initializer runs, and reads every listed
    /// class's RuleTypes and FriendlyName at that moment. A new rule class needs its own tuple here
    /// before it can be enumerated.
    /// </summary>
    public static readonly IEnumerable<(XmlQualifiedName[], string)> AllUnityRules =
    [
        (UnityRules.AudioDetectorRule.RuleTypes, UnityRules.AudioDetectorRule.FriendlyName),
        (UnityRules.CrowdGrowthAnomalyRule.RuleTypes, UnityRules.CrowdGrowthAnomalyRule.FriendlyName),
        (UnityRules.CrowdSizeAnomalyRule.RuleTypes, UnityRules.CrowdSizeAnomalyRule.FriendlyName),
        (UnityRules.CrowdSizeThresholdRule.RuleTypes, UnityRules.CrowdSizeThresholdRule.FriendlyName),
        (UnityRules.ObjectCrossesRule.RuleTypes, UnityRules.ObjectCrossesRule.FriendlyName),
        (UnityRules.ObjectEntersRule.RuleTypes, UnityRules.ObjectEntersRule.FriendlyName),
        (UnityRules.ObjectLeavesRule.RuleTypes, UnityRules.ObjectLeavesRule.FriendlyName),
        (UnityRules.ObjectLoiteringRule.RuleTypes, UnityRules.ObjectLoiteringRule.FriendlyName),
        (UnityRules.ObjectNotPresentRule.RuleTypes, UnityRules.ObjectNotPresentRule.FriendlyName),
        (UnityRules.ObjectPresentRepeatedRule.RuleTypes, UnityRules.ObjectPresentRepeatedRule.FriendlyName),
        (UnityRules.ObjectPresentRule.RuleTypes, UnityRules.ObjectPresentRule.FriendlyName),
        (UnityRules.ObjectsInAreaAutoTrackRule.RuleTypes, UnityRules.ObjectsInAreaAutoTrackRule.FriendlyName),
        (UnityRules.ObjectStopsRule.RuleTypes, UnityRules.ObjectStopsRule.FriendlyName),
        (UnityRules.ProhibitedDirectionRule.RuleTypes, UnityRules.ProhibitedDirectionRule.FriendlyName),
        (
            UnityRules.RadiometricTemperatureChangeRule.RuleTypes,
            UnityRules.RadiometricTemperatureChangeRule.FriendlyName
        ),
        (
            UnityRules.RadiometricTemperatureThresholdRule.RuleTypes,
            UnityRules.RadiometricTemperatureThresholdRule.FriendlyName
        ),
        (UnityRules.SmartMotionRule.RuleTypes, UnityRules.SmartMotionRule.FriendlyName),
        (UnityRules.ObjectAbandonedRule.RuleTypes, UnityRules.ObjectAbandonedRule.FriendlyName),
        (UnityRules.ObjectRemovedRule.RuleTypes, UnityRules.ObjectRemovedRule.FriendlyName)
    ];
}
