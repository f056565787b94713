/*
 * Reads and writes named parameters on a single rule held behind a lazily created NamedPolyRule.
 * Every getter goes through TryGetPolyRule. It scans the rule's Parameters for the first entry
 * with an exact name and casts it to the expected parameter class, yielding null when the rule,
 * the name or the type does not match. Each single-value setter calls its matching getter and
 * assigns Value on the returned object, so the change lands directly in the rule's own parameter
 * list; an absent parameter is not created. Exclusion zones are the one repeated parameter,
 * replaced as a set rather than edited in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using static Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types.Const;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Services.RuleParser;

/// <summary>
/// Service for reading and writing rule parameters.
/// </summary>
class RuleParserService : IRuleParserService
{
    /// <summary>
    /// Source of the rule being edited. It is read afresh on every call through TryGetPolyRule, so
    /// assigning a different Lazy redirects all later gets and sets to another rule. While it is
    /// null, the single-value getters return null, GetExZones returns an empty list, SetExZones
    /// returns at once and HasParameter returns false.
    /// </summary>
    public Lazy<NamedPolyRule>? PolyRule { get; set; }

    #region Default Rule Parameters

    /// <summary>
    /// Pattern shared by every single-value getter below: return null when no rule is available,
    /// otherwise return the parameter object held in the rule itself, not a copy, so callers may
    /// read or change its Value directly.
    /// </summary>
    public BooleanParameter? GetEnabled()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        // FirstOrDefault stops at the first parameter named Enabled, and the as cast then turns a
        // type mismatch into null. If a rule held a StringParameter named Enabled ahead of a
        // BooleanParameter of the same name, this would return null even though a boolean entry
        // exists further on. The name comparison is exact and case-sensitive.
        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Enabled") as BooleanParameter;
    }

    /// <summary>
    /// Pattern shared by every single-value setter: look the parameter up through its getter and
    /// write Value only when the IsValid check passes. A missing parameter is not added, so the
    /// call does not write anything on rules that do not define it. HasParameter tells whether the
    /// name exists, though not whether its type matches.
    /// </summary>
    public void SetEnabled(bool isEnabled)
    {
        BooleanParameter? parameter = GetEnabled();
        // The setter returns nothing, so a caller cannot tell from the call itself whether the
        // value was written.
        if (parameter.IsValid())
        {
            parameter.Value = isEnabled;
        }
    }

    public BooleanParameter? GetTrackWithLinkedPtz()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "TrackWithLinkedPtz") as BooleanParameter;
    }

    public void SetTrackWithLinkedPtz(bool trackWithLinkedPtz)
    {
        BooleanParameter? parameter = GetTrackWithLinkedPtz();
        if (parameter.IsValid())
        {
            parameter.Value = trackWithLinkedPtz;
        }
    }

    public HumanAttributesParameter? GetHumanAttributes()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "HumanAttributes") as HumanAttributesParameter;
    }

    /// <summary>
    /// Assigns the whole HumanAttributes value at once; individual attributes are not merged with
    /// what the rule already held.
    /// </summary>
    public void SetHumanAttributes(HumanAttributes humanAttributes)
    {
        HumanAttributesParameter? parameter = GetHumanAttributes();
        if (parameter.IsValid())
        {
            parameter.Value = humanAttributes;
        }
    }

    public BooleanParameter? GetArmed()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Armed") as BooleanParameter;
    }

    public void SetArmed(bool isArmed)
    {
        BooleanParameter? parameter = GetArmed();
        if (parameter.IsValid())
        {
            parameter.Value = isArmed;
        }
    }

    public IntParameter? GetSensitivity()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Sensitivity") as IntParameter;
    }

    /// <summary>
    /// No range or sign check happens in this service; whatever integer the caller passes is stored
    /// as the parameter value, and limits, if any, are not applied here.
    /// </summary>
    public void SetSensitivity(int sensitivity)
    {
        IntParameter? parameter = GetSensitivity();
        if (parameter.IsValid())
        {
            parameter.Value = sensitivity;
        }
    }

    public IntParameter? GetMinimumObjectCount()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinimumObjectCount") as IntParameter;
    }

    public void SetMinimumObjectCount(int minimumObjectCount)
    {
        IntParameter? parameter = GetMinimumObjectCount();
        if (parameter.IsValid())
        {
            parameter.Value = minimumObjectCount;
        }
    }

    /// <summary>
    /// Looks up MinimumCount, a separate name from MinimumObjectCount above; because names are
    /// matched exactly, each getter sees only its own entry.
    /// </summary>
    public IntParameter? GetMinimumCount()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinimumCount") as IntParameter;
    }

    public void SetMinimumCount(int minimumCount)
    {
        IntParameter? parameter = GetMinimumCount();
        if (parameter.IsValid())
        {
            parameter.Value = minimumCount;
        }
    }

    public IntParameter? GetRequiredCount()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "RequiredCount") as IntParameter;
    }

    public void SetRequiredCount(int requiredCount)
    {
        IntParameter? parameter = GetRequiredCount();
        if (parameter.IsValid())
        {
            parameter.Value = requiredCount;
        }
    }

    /// <summary>
    /// Reads Direction as an IntParameter. GetDirection2 reads the same name as a
    /// DirectionParameter, and both take the first entry named Direction, so at most one of the two
    /// returns non-null for a given rule. For example, if that entry is a DirectionParameter, this
    /// returns null and GetDirection2 returns it.
    /// </summary>
    public IntParameter? GetDirection()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Direction") as IntParameter;
    }

    /// <summary>
    /// Integer overload, picked by the compiler for an int argument; a SegmentDirection argument
    /// selects the overload below that writes through GetDirection2. Calling the overload that does
    /// not match the stored type leaves the value unwritten.
    /// </summary>
    public void SetDirection(int direction)
    {
        IntParameter? parameter = GetDirection();
        if (parameter.IsValid())
        {
            parameter.Value = direction;
        }
    }

    public DirectionParameter? GetDirection2()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Direction") as DirectionParameter;
    }

    /// <summary>
    /// Selected by overload resolution when a SegmentDirection is passed; pairs with GetDirection2,
    /// so it writes only when the Direction entry is a DirectionParameter.
    /// </summary>
    public void SetDirection(SegmentDirection direction)
    {
        DirectionParameter? parameter = GetDirection2();
        if (parameter.IsValid())
        {
            parameter.Value = direction;
        }
    }

    /// <summary>
    /// Duration, like Direction and Timeout, has two accessors over one name: this one for an
    /// IntParameter and GetDuration2 for a DurationParameter holding a TimeSpan. The first entry
    /// named Duration decides which one succeeds.
    /// </summary>
    public IntParameter? GetDuration()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Duration") as IntParameter;
    }

    public void SetDuration(int duration)
    {
        IntParameter? parameter = GetDuration();
        if (parameter.IsValid())
        {
            parameter.Value = duration;
        }
    }

    public DurationParameter? GetDuration2()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Duration") as DurationParameter;
    }

    /// <summary>
    /// TimeSpan counterpart of SetDuration: an int passed to SetDuration never reaches a
    /// DurationParameter, and this method never reaches an IntParameter.
    /// </summary>
    public void SetDuration2(TimeSpan duration)
    {
        DurationParameter? parameter = GetDuration2();
        if (parameter.IsValid())
        {
            parameter.Value = duration;
        }
    }

    public IntParameter? GetTimeout()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Timeout") as IntParameter;
    }

    public void SetTimeout(int timeout)
    {
        IntParameter? parameter = GetTimeout();
        if (parameter.IsValid())
        {
            parameter.Value = timeout;
        }
    }

    public ReferenceTokenParameter? GetPresetToken()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "PresetToken") as ReferenceTokenParameter;
    }

    /// <summary>
    /// Stores the token string as given; nothing in this method checks that it refers to an
    /// existing preset.
    /// </summary>
    public void SetPresetToken(string presetToken)
    {
        ReferenceTokenParameter? parameter = GetPresetToken();
        if (parameter.IsValid())
        {
            parameter.Value = presetToken;
        }
    }

    /// <summary>
    /// Reads Timeout as a DurationParameter. GetTimeout reads the same name as an IntParameter, so
    /// only the accessor matching the stored type returns the entry.
    /// </summary>
    public DurationParameter? GetTimeout2()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Timeout") as DurationParameter;
    }

    public void SetTimeout2(TimeSpan timeout)
    {
        DurationParameter? parameter = GetTimeout2();
        if (parameter.IsValid())
        {
            parameter.Value = timeout;
        }
    }

    public FloatParameter? GetThreshold()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Threshold") as FloatParameter;
    }

    public void SetThreshold(float threshold)
    {
        FloatParameter? parameter = GetThreshold();
        if (parameter.IsValid())
        {
            parameter.Value = threshold;
        }
    }
    public DurationParameter? GetMinIntervalBetweenEvents()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinIntervalBetweenEvents") as DurationParameter;
    }

    public void SetMinIntervalBetweenEvents(TimeSpan minIntervalBetweenEvents)
    {
        DurationParameter? parameter = GetMinIntervalBetweenEvents();
        if (parameter.IsValid())
        {
            parameter.Value = minIntervalBetweenEvents;
        }
    }

    /// <summary>
    /// SoundType is kept as free text: any string is written unchanged, with no check against a set
    /// of allowed values.
    /// </summary>
    public StringParameter? GetSoundType()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SoundType") as StringParameter;
    }

    public void SetSoundType(string soundType)
    {
        StringParameter? parameter = GetSoundType();
        if (parameter.IsValid())
        {
            parameter.Value = soundType;
        }
    }
    /// <summary>
    /// ConfidenceLevel is a StringParameter, distinct from the float MinimumConfidence further
    /// down; each is found only by its own name.
    /// </summary>
    public StringParameter? GetConfidenceLevel()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "ConfidenceLevel") as StringParameter;
    }

    public void SetConfidenceLevel(string confidenceLevel)
    {
        StringParameter? parameter = GetConfidenceLevel();
        if (parameter.IsValid())
        {
            parameter.Value = confidenceLevel;
        }
    }

    public IntParameter? GetObjectType()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "ObjectType") as IntParameter;
    }

    public void SetObjectType(int objectType)
    {
        IntParameter? parameter = GetObjectType();
        if (parameter.IsValid())
        {
            parameter.Value = objectType;
        }
    }

    public StringListParameter? GetClassFilter()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "ClassFilter") as StringListParameter;
    }

    /// <summary>
    /// Replaces the whole filter value with the list supplied; entries are not merged with the
    /// previous value.
    /// </summary>
    public void SetClassFilter(IReadOnlyList<string> classFilter)
    {
        StringListParameter? parameter = GetClassFilter();
        if (parameter.IsValid())
        {
            parameter.Value = classFilter;
        }
    }

    public BeamParameter? GetBeam()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Beam") as BeamParameter;
    }

    public void SetBeam(OnvifBeam beam)
    {
        BeamParameter? parameter = GetBeam();
        if (parameter.IsValid())
        {
            parameter.Value = beam;
        }
    }

    public IntParameter? GetMaximumObjectCount()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MaximumObjectCount") as IntParameter;
    }

    public void SetMaximumObjectCount(int maximumObjectCount)
    {
        IntParameter? parameter = GetMaximumObjectCount();
        if (parameter.IsValid())
        {
            parameter.Value = maximumObjectCount;
        }
    }

    public FloatParameter? GetDistance()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Distance") as FloatParameter;
    }

    public void SetDistance(float distance)
    {
        FloatParameter? parameter = GetDistance();
        if (parameter.IsValid())
        {
            parameter.Value = distance;
        }
    }
    public FloatParameter? GetMinimumConfidence()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinimumConfidence") as FloatParameter;
    }

    public void SetMinimumConfidence(float minimumConfidence)
    {
        FloatParameter? parameter = GetMinimumConfidence();
        if (parameter.IsValid())
        {
            parameter.Value = minimumConfidence;
        }
    }

    public IntParameter? GetMaximumEventCount()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MaximumEventCount") as IntParameter;
    }

    public void SetMaximumEventCount(int maximumEventCount)
    {
        IntParameter? parameter = GetMaximumEventCount();
        if (parameter.IsValid())
        {
            parameter.Value = maximumEventCount;
        }
    }

    public IntParameter? GetDirectionOfChange()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "DirectionOfChange") as IntParameter;
    }

    public void SetDirectionOfChange(int directionOfChange)
    {
        IntParameter? parameter = GetDirectionOfChange();
        if (parameter.IsValid())
        {
            parameter.Value = directionOfChange;
        }
    }

    public IntParameter? GetTemperatureChange()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "TemperatureChange") as IntParameter;
    }

    public void SetTemperatureChange(int temperatureChange)
    {
        IntParameter? parameter = GetTemperatureChange();
        if (parameter.IsValid())
        {
            parameter.Value = temperatureChange;
        }
    }

    /// <summary>
    /// MinDuration is its own integer parameter, unrelated to Duration; exact name matching keeps
    /// the two apart.
    /// </summary>
    public IntParameter? GetMinDuration()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinDuration") as IntParameter;
    }

    public void SetMinDuration(int minDuration)
    {
        IntParameter? parameter = GetMinDuration();
        if (parameter.IsValid())
        {
            parameter.Value = minDuration;
        }
    }

    public IntParameter? GetBoxTemperatureType()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "BoxTemperatureType") as IntParameter;
    }

    public void SetBoxTemperatureType(int temperatureType)
    {
        IntParameter? parameter = GetBoxTemperatureType();
        if (parameter.IsValid())
        {
            parameter.Value = temperatureType;
        }
    }

    /// <summary>
    /// MinMaxStartingValueEnabled and MinMaxStartingValue are separate parameters. Setting one
    /// leaves the other unchanged, so a caller that switches the flag on must also write the value
    /// if it should change.
    /// </summary>
    public BooleanParameter? GetMinMaxStartingValueEnabled()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinMaxStartingValueEnabled") as BooleanParameter;
    }

    public void SetMinMaxStartingValueEnabled(bool isEnabled)
    {
        BooleanParameter? parameter = GetMinMaxStartingValueEnabled();
        if (parameter.IsValid())
        {
            parameter.Value = isEnabled;
        }
    }

    public IntParameter? GetMinMaxStartingValue()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinMaxStartingValue") as IntParameter;
    }

    public void SetMinMaxStartingValue(int temperatureType)
    {
        IntParameter? parameter = GetMinMaxStartingValue();
        if (parameter.IsValid())
        {
            parameter.Value = temperatureType;
        }
    }

    public IntParameter? GetMeasurementMode()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MeasurementMode") as IntParameter;
    }

    public void SetMeasurementMode(int measurementMode)
    {
        IntParameter? parameter = GetMeasurementMode();
        if (parameter.IsValid())
        {
            parameter.Value = measurementMode;
        }
    }
    public IntParameter? GetHysteresis()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Hysteresis") as IntParameter;
    }

    public void SetHysteresis(int hysteresis)
    {
        IntParameter? parameter = GetHysteresis();
        if (parameter.IsValid())
        {
            parameter.Value = hysteresis;
        }
    }

    public IntParameter? GetMaxTimeToIgnore()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MaxTimeToIgnore") as IntParameter;
    }

    public void SetMaxTimeToIgnore(int maxTimeToIgnore)
    {
        IntParameter? parameter = GetMaxTimeToIgnore();
        if (parameter.IsValid())
        {
            parameter.Value = maxTimeToIgnore;
        }
    }

    public IntParameter? GetMinUpdateThrottle()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MinUpdateThrottle") as IntParameter;
    }

    public void SetMinUpdateThrottle(int minUpdateThrottle)
    {
        IntParameter? parameter = GetMinUpdateThrottle();
        if (parameter.IsValid())
        {
            parameter.Value = minUpdateThrottle;
        }
    }

    public IntParameter? GetTemperature()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Temperature") as IntParameter;
    }

    public void SetTemperature(int temperature)
    {
        IntParameter? parameter = GetTemperature();
        if (parameter.IsValid())
        {
            parameter.Value = temperature;
        }
    }

    public IntParameter? GetThresholdType()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "ThresholdType") as IntParameter;
    }

    public void SetThresholdType(int thresholdType)
    {
        IntParameter? parameter = GetThresholdType();
        if (parameter.IsValid())
        {
            parameter.Value = thresholdType;
        }
    }

    public IntParameter? GetMatchRange()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "MatchRange") as IntParameter;
    }

    public void SetMatchRange(int matchRange)
    {
        IntParameter? parameter = GetMatchRange();
        if (parameter.IsValid())
        {
            parameter.Value = matchRange;
        }
    }

    /// <summary>
    /// The Absolute variants are integer parameters, while SignificantTemperatureChange and
    /// SignificantPixelCountChange below are floats under different names. Each getter finds only
    /// the entry whose name and type both match.
    /// </summary>
    public IntParameter? GetSignificantTemperatureChangeAbsolute()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SignificantTemperatureChangeAbsolute") as IntParameter;
    }

    public void SetSignificantTemperatureChangeAbsolute(int significantTemperatureChangeAbsolute)
    {
        IntParameter? parameter = GetSignificantTemperatureChangeAbsolute();
        if (parameter.IsValid())
        {
            parameter.Value = significantTemperatureChangeAbsolute;
        }
    }

    public IntParameter? GetSignificantPixelCountChangeAbsolute()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SignificantPixelCountChangeAbsolute") as IntParameter;
    }

    public void SetSignificantPixelCountChangeAbsolute(int significantPixelCountChangeAbsolute)
    {
        IntParameter? parameter = GetSignificantPixelCountChangeAbsolute();
        if (parameter.IsValid())
        {
            parameter.Value = significantPixelCountChangeAbsolute;
        }
    }

    public FloatParameter? GetSignificantTemperatureChange()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SignificantTemperatureChange") as FloatParameter;
    }

    public void SetSignificantTemperatureChange(float significantTemperatureChange)
    {
        FloatParameter? parameter = GetSignificantTemperatureChange();
        if (parameter.IsValid())
        {
            parameter.Value = significantTemperatureChange;
        }
    }

    public FloatParameter? GetSignificantPixelCountChange()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SignificantPixelCountChange") as FloatParameter;
    }

    public void SetSignificantPixelCountChange(float significantPixelCountChange)
    {
        FloatParameter? parameter = GetSignificantPixelCountChange();
        if (parameter.IsValid())
        {
            parameter.Value = significantPixelCountChange;
        }
    }

    /// <summary>
    /// Aoi and Zone are both PolygonParameter entries, told apart only by name, and each setter
    /// edits only its own polygon.
    /// </summary>
    public PolygonParameter? GetAoi()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Aoi") as PolygonParameter;
    }

    public void SetAoi(OnvifPolygon aoi)
    {
        PolygonParameter? parameter = GetAoi();
        if (parameter.IsValid())
        {
            parameter.Value = aoi;
        }
    }

    public PolyLineParameter? GetSegments()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Segments") as PolyLineParameter;
    }

    public void SetSegments(OnvifPolyline segments)
    {
        PolyLineParameter? parameter = GetSegments();
        if (parameter.IsValid())
        {
            parameter.Value = segments;
        }
    }

    public PolygonParameter? GetZone()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Zone") as PolygonParameter;
    }

    public void SetZone(OnvifPolygon zone)
    {
        PolygonParameter? parameter = GetZone();
        if (parameter.IsValid())
        {
            parameter.Value = zone;
        }
    }

    /// <summary>
    /// Collects every entry named ExclusionZone, unlike the single-value getters that stop at the
    /// first match. Entries with that name but another type are dropped by OfType, and order
    /// follows the rule's parameter list. With no rule available it returns an empty list rather
    /// than null.
    /// </summary>
    public IReadOnlyList<PolygonParameter> GetExZones()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return Array.Empty<PolygonParameter>();
        }

        var result = new List<PolygonParameter>();
        result.AddRange(polyRule.Parameters.Where(x => x.Name == "ExclusionZone").OfType<PolygonParameter>());

        // Wraps a fresh list, so callers cannot add or remove zones through the result. The
        // PolygonParameter objects inside are still the rule's own, and changing their Value edits
        // the rule.
        return new ReadOnlyCollection<PolygonParameter>(result);
    }

    /// <summary>
    /// Replaces the exclusion zones as a set: first removal, then one new PolygonParameter per
    /// input polygon. An empty list therefore clears all zones, and passing three polygons yields
    /// exactly three ExclusionZone entries whatever existed before.
    /// </summary>
    public void SetExZones(IReadOnlyList<OnvifPolygon> exZones)
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return;
        }

        // Removes every ExclusionZone entry regardless of its parameter type, including any that
        // GetExZones would have skipped. This runs before the input is enumerated, so a null
        // exZones throws only after the old zones are already gone.
        polyRule.Parameters.RemoveAll(x => x.Name == "ExclusionZone");

        foreach (OnvifPolygon exZone in exZones)
        {
            // Builds each entry from scratch with no Default or Option. FQVTN names the Polygon
            // element type in the ONVIF schema namespace, and ParameterType marks the parameter as
            // an element.
            var parameter = new PolygonParameter
            {
                Default = null,
                FQVTN = new System.Xml.XmlQualifiedName("Polygon", "http://www.onvif.org/ver10/schema"),
                Option = null,
                ParameterType = PolyParameter.PolyParameterType.Element,
                Name = "ExclusionZone",
                Value = exZone
            };

            // New zones are appended at the end of the parameter list, so after a call they follow
            // all other parameters rather than sitting where the removed ones were.
            polyRule.Parameters.Add(parameter);
        }
    }

    public VectorParameter? GetSpotPoint()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "SpotPoint") as VectorParameter;
    }

    /// <summary>
    /// Overload of SetAoi chosen when an OnvifPoint is passed; it writes through GetSpotPoint, so
    /// it changes the SpotPoint vector and leaves the Aoi polygon as it was.
    /// </summary>
    public void SetAoi(OnvifPoint spotPoint)
    {
        VectorParameter? parameter = GetSpotPoint();
        if (parameter.IsValid())
        {
            parameter.Value = spotPoint;
        }
    }

    public RoiParameter? GetRoi()
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return null;
        }

        return polyRule.Parameters.FirstOrDefault(x => x.Name == "Roi") as RoiParameter;
    }

    public void SetRoi(OnvifRoi roi)
    {
        RoiParameter? parameter = GetRoi();
        if (parameter.IsValid())
        {
            parameter.Value = roi;
        }
    }

    #endregion

    /// <summary>
    /// Checks only the name, not the parameter class, so it can return true while a typed getter
    /// returns null. For example, this happens when Direction is stored as a DirectionParameter and
    /// GetDirection is called.
    /// </summary>
    public bool HasParameter(string name)
    {
        if (!TryGetPolyRule(out NamedPolyRule? polyRule))
        {
            return false;
        }

        return polyRule.Parameters.Any(x => x.Name == name);
    }

    /// <summary>
    /// Single gateway to the rule for every accessor. NotNullWhen(true) tells the compiler that
    /// polyRule is non-null whenever this returns true, which is why callers use it without a
    /// further null check.
    /// </summary>
    private bool TryGetPolyRule([NotNullWhen(true)] out NamedPolyRule? polyRule)
    {
        // Reading Value runs the Lazy's factory only on the first call; later calls reuse the same
        // NamedPolyRule instance, so all edits accumulate on one object until PolyRule itself is
        // replaced. An exception from the factory surfaces here, inside whichever accessor ran
        // first.
        polyRule = PolyRule?.Value;
        return polyRule.IsValid();
    }
}
