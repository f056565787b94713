/*
 * Holds the fixed strings used to read and write analytics rule configuration: element and
 * parameter names, object class labels, sound types, confidence levels, rule type local names and
 * namespace prefixes. The rule type names are also combined with XML namespace URIs into
 * XmlQualifiedName fields. AllUnityRules then pairs each of those qualified names with a localized
 * display title. The const strings need no initialization order, but the static readonly fields
 * depend on each other, so their declaration order matters.
 */
using System.Collections.Generic;
using System.Xml;

namespace Broker.AnalyticsConfig.Rules.Types;

/// <summary>
/// All members are static, so there is no instance to create or share. C# const values are copied
/// into the calling code when it is compiled, so reading one never runs this type's static
/// initializer. Reading any static readonly field below does run it, and that initializer builds
/// the qualified names and the title list.
/// </summary>
internal static class Const
{
    /// <summary>
    /// String equality in C# is ordinal and case-sensitive by default, so every value here only
    /// matches text with exactly the same spelling and casing. For example, "HardHat" does not
    /// equal "hardhat" under ==.
    /// </summary>
    public const string HardHatName = "HardHat";
    public const string SafetyVestName = "SafetyVest";
    public const string HasBagName = "HasBag";
    public const string AndName = "And";
    public const string OrName = "Or";
    public const string ClassFilterName = "ClassFilter";
    public const string ClassFilter2Name = "ClassFilter2";
    public const string HumanName = "Human";
    /// <summary>
    /// These values put a "Vehicle:" prefix with a colon in front of the same class names that
    /// appear without a prefix further down. For example, VehicleCarName is "Vehicle:Car" and
    /// CarName is "Car". The two forms are different strings and never compare equal.
    /// </summary>
    public const string VehicleBicycleName = "Vehicle:Bicycle";
    public const string VehicleCarName = "Vehicle:Car";
    public const string VehicleMotorcycleName = "Vehicle:Motorcycle";
    public const string VehicleBusName = "Vehicle:Bus";
    public const string VehicleTruckName = "Vehicle:Truck";
    public const string VehiclePickupTruckName = "Vehicle:PickupTruck";
    public const string VehicleVanName = "Vehicle:Van";
    public const string VehicleLargeTruckName = "Vehicle:LargeTruck";
    public const string BicycleName = "Bicycle";
    public const string CarName = "Car";
    public const string MotorcycleName = "Motorcycle";
    public const string BusName = "Bus";
    public const string TruckName = "Truck";
    public const string PickupTruckName = "PickupTruck";
    public const string VanName = "Van";
    public const string LargeTruckName = "LargeTruck";
    /// <summary>
    /// From here the constants are parameter and element names, not class labels. Several values
    /// share a stem but are still distinct strings, such as MinimumCount, MinimumObjectCount and
    /// RequiredCount, or Threshold and ThresholdType, so each name must be matched in full.
    /// </summary>
    public const string EnabledName = "Enabled";
    public const string TrackWithLinkedPtzName = "TrackWithLinkedPtz";
    public const string ArmedName = "Armed";
    public const string HumanAttributesName = "HumanAttributes";
    public const string ObjectTypeName = "ObjectType";
    public const string DurationName = "Duration";
    public const string SensitivityName = "Sensitivity";
    public const string TimeoutName = "Timeout";
    public const string PresetTokenName = "PresetToken";
    public const string RoiName = "Roi";
    public const string BeamName = "Beam";
    public const string MinimumObjectCountName = "MinimumObjectCount";
    public const string DistanceName = "Distance";
    public const string MaximumEventCountName = "MaximumEventCount";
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
    public const string ThresholdName = "Threshold";
    public const string PtzPresetName = "PtzPreset";
    public const string PersonName = "Person";
    public const string VehicleName = "Vehicle";
    public const string PolygonName = "Polygon";
    /// <summary>
    /// The stored values use an upper-case D ("UniDirectional", "BiDirectional",
    /// "OmniDirectional"), while the identifiers use a lower-case d. Code that matches against text
    /// uses the value, so the value's casing is what counts.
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
    /// Unlike the other names in this class, several sound type values contain a space, such as
    /// "Glass Break" and "Dog Bark". Any code that splits on spaces, or that builds identifiers
    /// from these values, has to keep each value as one whole token.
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
    public const string MetalCrashName = "Metal Crash";
    /// <summary>
    /// These are the same three words for every use of the level, so Low, Medium and High can be
    /// compared directly with whatever text the code reads or writes.
    /// </summary>
    public const string LowName = "Low";
    public const string MediumName = "Medium";
    public const string HighName = "High";
    /// <summary>
    /// PaaObjectInZone has the same value, "ObjectInZone", as PelravelAnaVidObjectInZone below. A
    /// bare local name therefore cannot tell the two apart. The Paa names also have no
    /// XmlQualifiedName in this class and no entry in AllUnityRules.
    /// </summary>
    public const string PaaObjectInZone = "ObjectInZone";
    public const string PaaWrongWayZone = "WrongWayZone";
    public const string PaaObjectLineCounter = "ObjectLineCounter";
    /// <summary>
    /// The Tavg local names are paired with one shared namespace URI in the XqnTavg fields below.
    /// Changing a value here also changes the qualified name built from it, and therefore which
    /// rules match.
    /// </summary>
    public const string TavgSmartMotion = "SmartMotion";
    public const string TavgObjectCrosses = "ObjectCrosses";
    public const string TavgObjectEnters = "ObjectEnters";
    public const string TavgObjectsTooClose = "ObjectsTooClose";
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
    /// The stored value spells "Autotrack" with a lower-case t, while the identifier has a capital
    /// T. Under case-sensitive comparison only the value's spelling matches.
    /// </summary>
    public const string TavgObjectsInAreaAutoTrack = "ObjectsInAreaAutotrack";
    public const string TavgCameraTampering = "CameraTampering";
    /// <summary>
    /// The value is just "Tampering", which is a different local name from TavgCameraTampering's
    /// "CameraTampering". The two rule types also sit in different namespaces in the Xqn fields
    /// below.
    /// </summary>
    public const string PelravelAnaVidTampering = "Tampering";
    public const string PelravelAnaAudioDetector = "AudioDetector";
    public const string PelravelAnaVidTrackObjectInZone = "TrackObjectInZone";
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
    public const string PelravelAnaVidObjectsTooCloseInZone = "ObjectsTooCloseInZone";
    /// <summary>
    /// These prefixes are only labels. In XML, two elements are in the same namespace when their
    /// namespace URI matches, whatever prefix each one uses. So the prefixes are kept apart from
    /// the URIs used by the Xqn fields.
    /// </summary>
    public const string NsPrefixPelravelAnaVid = "msianavid";
    public const string NsPrefixPelravelAna = "msiana";
    public const string NsPrefixTavg = "tavg";
    public const string NsPrefixPaa = "paa";

    /// <summary>
    /// XmlQualifiedName equality compares both the local name and the namespace URI. For example,
    /// XqnPelravelAnaVidObjectInZone and a name built from PaaObjectInZone with any other URI would
    /// not be equal, even though both local names are "ObjectInZone". All eighteen XqnTavg fields
    /// share one URI.
    /// </summary>
    public static readonly XmlQualifiedName XqnTavgObjectEnters = new(TavgObjectEnters, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectLeaves = new(TavgObjectLeaves, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectLoitering = new(TavgObjectLoitering, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectNotPresent = new(TavgObjectNotPresent, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectPresentRepeated = new(TavgObjectPresentRepeated, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectPresent = new(TavgObjectPresent, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectStops = new(TavgObjectStops, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgSmartMotion = new(TavgSmartMotion, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectsTooClose = new(TavgObjectsTooClose, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgCrowdSizeAnomaly = new(TavgCrowdSizeAnomaly, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgCrowdGrowthAnomaly = new(TavgCrowdGrowthAnomaly, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgCameraTampering = new(TavgCameraTampering, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgCrowdSizeThreshold = new(TavgCrowdSizeThreshold, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectCrosses = new(TavgObjectCrosses, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgProhibitedDirection = new(TavgProhibitedDirection, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgObjectsInAreaAutoTrack = new(TavgObjectsInAreaAutoTrack, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgRadiometricTemperatureChange = new(TavgRadiometricTemperatureChange, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    public static readonly XmlQualifiedName XqnTavgRadiometricTemperatureThreshold = new(TavgRadiometricTemperatureThreshold, "http://www.galrarel.com/onvif/ver10/galrarel-types");
    /// <summary>
    /// AudioDetector uses a different namespace URI from the eighteen PelravelAnaVid fields that
    /// follow. Its qualified name only matches that URI, not the video one.
    /// </summary>
    public static readonly XmlQualifiedName XqnPelravelAnaAudioDetector = new(PelravelAnaAudioDetector, "http://www.pritatrosolutions.com/onvif/ver10/analytics");
    /// <summary>
    /// The eighteen fields from here to XqnPelravelAnaVidTrackObjectInZone all share the same video
    /// namespace URI. Only their local names differ.
    /// </summary>
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectRemovedFromZone = new(PelravelAnaVidObjectRemovedFromZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectAbandonedInZone = new(PelravelAnaVidObjectAbandonedInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidTampering = new(PelravelAnaVidTampering, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsEnterZone = new(PelravelAnaVidObjectsEnterZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsLeaveZone = new(PelravelAnaVidObjectsLeaveZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectLoiteringInZone = new(PelravelAnaVidObjectLoiteringInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsNotInZone = new(PelravelAnaVidObjectsNotInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectInZone = new(PelravelAnaVidObjectInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsInZone = new(PelravelAnaVidObjectsInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectStopsInZone = new(PelravelAnaVidObjectStopsInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectEntersZone = new(PelravelAnaVidObjectEntersZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectLeavesZone = new(PelravelAnaVidObjectLeavesZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectMovingDirectionInZone = new(PelravelAnaVidObjectMovingDirectionInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectMovingInZone = new(PelravelAnaVidObjectMovingInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsTooCloseInZone = new(PelravelAnaVidObjectsTooCloseInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectsCrossLine = new(PelravelAnaVidObjectsCrossLine, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidObjectCrossesLine = new(PelravelAnaVidObjectCrossesLine, "http://www.pritatrosolutions.com/onvif/analytics/video");
    public static readonly XmlQualifiedName XqnPelravelAnaVidTrackObjectInZone = new(PelravelAnaVidTrackObjectInZone, "http://www.pritatrosolutions.com/onvif/analytics/video");

    /// <summary>
    /// Static field initializers run in the order they are written. This list must therefore stay
    /// below the Xqn fields: moved above them, it would capture null qualified names. The title
    /// properties are read once, when the type is initialized, so each entry keeps the string those
    /// properties returned at that moment. The list has thirty-seven entries: all eighteen Tavg
    /// names followed by all nineteen PelravelAna and PelravelAnaVid names. Each Xqn field appears
    /// exactly once, and entries are enumerated in the order written.
    /// </summary>
    public static readonly IEnumerable<(XmlQualifiedName name, string localizedTitle)> AllUnityRules =
    [
        (XqnTavgObjectCrosses, Resources.Languages.Strings.ObjectsCrossingBeamTitle),
        (XqnTavgObjectEnters, Resources.Languages.Strings.ObjectsEnterAreaTitle),
        (XqnTavgObjectLeaves, Resources.Languages.Strings.ObjectsLeaveAreaTitle),
        (XqnTavgObjectLoitering, Resources.Languages.Strings.ObjectLoiteringTitle),
        (XqnTavgObjectNotPresent, Resources.Languages.Strings.ObjectNotPresentInAreaTitle),
        (XqnTavgObjectPresentRepeated, Resources.Languages.Strings.ObjectAppearsOrEntersAreaTitle),
        (XqnTavgObjectPresent, Resources.Languages.Strings.ObjectsInAreaTitle),
        (XqnTavgObjectStops, Resources.Languages.Strings.ObjectStopsInAreaTitle),
        (XqnTavgSmartMotion, Resources.Languages.Strings.SmartMotionTitle),
        (XqnTavgObjectsTooClose, Resources.Languages.Strings.ObjectsTooCloseTitle),
        (XqnTavgCrowdSizeAnomaly, Resources.Languages.Strings.UnusualCrowdSizeTitle),
        (XqnTavgCrowdGrowthAnomaly, Resources.Languages.Strings.UnusualCrowdGrowthTitle),
        (XqnTavgCameraTampering, Resources.Languages.Strings.CameraTamperingTitle),
        (XqnTavgCrowdSizeThreshold, Resources.Languages.Strings.CrowdSizeTitle),
        (XqnTavgProhibitedDirection, Resources.Languages.Strings.DirectionViolatedTitle),
        (XqnTavgObjectsInAreaAutoTrack, Resources.Languages.Strings.ObjectsInAreaAutoTrackTitle),
        (XqnTavgRadiometricTemperatureChange, Resources.Languages.Strings.RadiometricTemperatureChangeTitle),
        (XqnTavgRadiometricTemperatureThreshold, Resources.Languages.Strings.RadiometricTemperatureThresholdTitle),
        (XqnPelravelAnaAudioDetector, Resources.Languages.Strings.AudioDetectorTitle),
        (XqnPelravelAnaVidObjectRemovedFromZone, Resources.Languages.Strings.ObjectRemovedFromZoneTitle),
        (XqnPelravelAnaVidObjectAbandonedInZone, Resources.Languages.Strings.ObjectAbandonedInZoneTitle),
        (XqnPelravelAnaVidTampering, Resources.Languages.Strings.TamperingTitle),
        (XqnPelravelAnaVidObjectsEnterZone, Resources.Languages.Strings.ObjectsEnterZoneTitle),
        (XqnPelravelAnaVidObjectsLeaveZone, Resources.Languages.Strings.ObjectsLeaveZoneTitle),
        (XqnPelravelAnaVidObjectLoiteringInZone, Resources.Languages.Strings.ObjectLoiteringInZoneTitle),
        (XqnPelravelAnaVidObjectsNotInZone, Resources.Languages.Strings.ObjectsNotInZoneTitle),
        (XqnPelravelAnaVidObjectInZone, Resources.Languages.Strings.ObjectInZoneTitle),
        (XqnPelravelAnaVidObjectsInZone, Resources.Languages.Strings.ObjectsInZoneTitle),
        (XqnPelravelAnaVidObjectStopsInZone, Resources.Languages.Strings.ObjectStopsInZoneTitle),
        (XqnPelravelAnaVidObjectEntersZone, Resources.Languages.Strings.ObjectEntersZoneTitle),
        (XqnPelravelAnaVidObjectLeavesZone, Resources.Languages.Strings.ObjectLeavesZoneTitle),
        (XqnPelravelAnaVidObjectMovingDirectionInZone, Resources.Languages.Strings.ObjectMovingDirectionInZoneTitle),
        (XqnPelravelAnaVidObjectMovingInZone, Resources.Languages.Strings.ObjectMovingInZoneTitle),
        (XqnPelravelAnaVidObjectsTooCloseInZone, Resources.Languages.Strings.ObjectsTooCloseInZoneTitle),
        (XqnPelravelAnaVidObjectsCrossLine, Resources.Languages.Strings.ObjectsCrossLineTitle),
        (XqnPelravelAnaVidObjectCrossesLine, Resources.Languages.Strings.ObjectCrossesLineTitle),
        (XqnPelravelAnaVidTrackObjectInZone, Resources.Languages.Strings.TrackObjectInZoneTitle)
    ];
}
