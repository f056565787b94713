/*
 * Reads and writes individual rule settings through typed getter and setter pairs, so callers can
 * edit settings without knowing how they are stored. Every setter returns an Outcome, so a caller
 * can check whether a value was accepted. Geometry accessors cover a beam, zones with exclusion
 * zones, an area of interest and a spot point.
 */
using Broker.Common.Types;
using static Broker.Ui.Rules.Types.Primitives;
using System;
using System.Collections.Generic;
using System.Windows;

namespace Broker.Ui.Rules.Unity.Types.Interpreter
{
  internal interface IPropertyInterpreter
  {
    bool GetIsEnabled();

    Outcome SetIsEnabled(bool isEnabled);

    bool GetIsMinMaxStartingValueEnabled();

    Outcome SetIsMinMaxStartingValueEnabled(bool isEnabled);

    /// <summary>
    /// The starting value is a signed short while most counts and timings are ushort, so it can
    /// hold negative values.
    /// </summary>
    short GetMinMaxStartingValue();

    Outcome SetMinMaxStartingValue(short startingValue);

    /// <summary>
    /// Temperature and prohibited angle are also signed short; this interface fixes neither their
    /// unit nor their range.
    /// </summary>
    short GetTemperature();

    Outcome SetTemperature(short temp);

    short GetProhibitedAngle();

    Outcome SetProhibitedAngle(short angle);

    ushort GetDuration();

    Outcome SetDuration(ushort duration);

    ushort GetSensitivity();

    Outcome SetSensitivity(ushort sensitivity);

    ushort GetTimeout();

    Outcome SetTimeout(ushort timeout);

    ushort GetMinimumObjectCount();

    Outcome SetMinimumObjectCount(ushort minObjectCount);

    ushort GetMaximumObjectCount();

    Outcome SetMaximumObjectCount(ushort maxObjectCount);

    ushort GetTemperatureChange();

    Outcome SetTemperatureChange(ushort tempChange);

    ushort GetMinDuration();

    Outcome SetMinDuration(ushort minDuration);

    ushort GetHysteresis();

    Outcome SetHysteresis(ushort hysteresis);

    ushort GetMaxTimeToIgnore();

    Outcome SetMaxTimeToIgnore(ushort timeToIgnore);

    ushort GetMinUpdateThrottle();

    Outcome SetMinUpdateThrottle(ushort minUpdateThrottle);

    ushort GetMatchRange();

    Outcome SetMatchRange(ushort matchRange);

    ushort GetSignificantTemperatureChangeAbsolute();

    Outcome SetSignificantTemperatureChangeAbsolute(ushort tempChange);

    ushort GetSignificantPixelCountChangeAbsolute();

    Outcome SetSignificantPixelCountChangeAbsolute(ushort pixelCount);

    /// <summary>
    /// These double variants sit beside the ushort Absolute variants above. Which one applies is
    /// left to the implementation.
    /// </summary>
    double GetSignificantTemperatureChange();

    Outcome SetSignificantTemperatureChange(double tempChange);

    double GetSignificantPixelCountChange();

    Outcome SetSignificantPixelCountChange(double pixelCount);

    string GetBeamId();

    bool GetIsBeamDirectional();

    /// <summary>
    /// The beam is read and written as a point list; its Id has a getter but no setter.
    /// </summary>
    IReadOnlyList<Point> GetBeamPoints();

    Outcome SetBeamPoints(IReadOnlyList<Point> points);

    Outcome SetIsBeamDirectional(bool isDirectional);

    string GetZonesId();

    IReadOnlyList<IReadOnlyList<Point>> GetZones();

    /// <summary>
    /// Zones and exclusion zones are set in one call, so both lists must be passed even when only
    /// one changed. Each inner list is one polygon.
    /// </summary>
    Outcome SetZones(IReadOnlyList<IReadOnlyList<Point>> zones, IReadOnlyList<IReadOnlyList<Point>> exclusionZones);

    IReadOnlyList<IReadOnlyList<Point>> GetExclusionZones();

    IReadOnlyList<Point> GetAoi();

    Outcome SetAoi(IReadOnlyList<Point> aoi);

    Point GetSpotPoint();

    Outcome SetSpotPoint(Point spotPoint);

    /// <summary>
    /// This interval is a TimeSpan, unlike the other timings, which are plain ushort values.
    /// </summary>
    TimeSpan GetMinIntervalBetweenEvents();

    Outcome SetMinIntervalBetweenEvents(TimeSpan minInterval);

    AudioSoundType GetSoundType();

    Outcome SetSoundType(AudioSoundType soundType);

    AudioConfidenceLevel GetAudioConfidenceLevel();

    Outcome SetAudioConfidenceLevel(AudioConfidenceLevel confidence);

    DirectionsOfChange GetDirectionOfChange();

    Outcome SetDirectionOfChange(DirectionsOfChange directionsOfChange);

    BoxTemperatureTypes GetBoxTemperatureType();

    Outcome SetBoxTemperatureType(BoxTemperatureTypes boxTempType);

    MeasurementModes GetMeasurementMode();

    Outcome SetMeasurementMode(MeasurementModes measurementMode);

    ThresholdTypes GetThresholdType();

    Outcome SetThresholdType(ThresholdTypes thresholdType);

    ClassFilters GetClassFilter();

    Outcome SetClassFilter(ClassFilters classFilter);
  }
}
