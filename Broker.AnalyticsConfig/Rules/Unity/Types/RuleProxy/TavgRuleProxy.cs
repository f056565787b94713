/*
 * Translates typed settings into named values on one RuleInfo, so a caller can edit an analytics
 * rule without knowing its key strings. Scalar settings go through SetSimpleValue, with booleans
 * written as 1 or 0 and enums as their int values; structured settings such as Roi, Beam, Aoi,
 * SpotPoint and ClassFilter go through SetElementValue as Onvif objects. Roi and Beam each hold
 * several parts, so a setter that changes one part first reads the others back through the getters
 * and then writes a rebuilt whole object. Every setter returns the Outcome from RuleInfo, except
 * SetZones when its input check fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Broker.AnalyticsConfig.Extensions;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.RuleProxy;

internal class TavgRuleProxy
{
    #region Properties & Fields - Non-Public

    /// <summary>
    /// The single rule all getters and setters read from and write to.
    /// </summary>
    private readonly RuleInfo _ruleInfo;

    #endregion

    #region Constructors

    public TavgRuleProxy(RuleInfo ruleInfo)
    {
        _ruleInfo = ruleInfo;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Writes the filter twice: as a numeric mask under ObjectType and as a ClassFilter element
    /// listing API names. SetObjectType, by contrast, writes only the mask.
    /// </summary>
    public virtual Outcome SetClassFilter(ClassFilters classFilter)
    {
        _ruleInfo.SetSimpleValue("ObjectType", classFilter.GetObjectTypeMask());

        var onvifClassFilter = new OnvifClassFilter();
        var apiNames         = classFilter.GetClassFilterApiNames();
        onvifClassFilter.Items.AddRange(apiNames);

        // Only the ClassFilter result is returned; the Outcome of the ObjectType write is not
        // passed back.
        return _ruleInfo.SetElementValue("ClassFilter", onvifClassFilter);
    }

    /// <summary>
    /// Like the other scalar setters, this hands the value straight to RuleInfo under a fixed key,
    /// with no range check here.
    /// </summary>
    public virtual Outcome SetDuration(int duration)
    {
        return _ruleInfo.SetSimpleValue("Duration", duration);
    }

    /// <summary>
    /// Returns one point list per Rods entry of the stored Roi, each point copied in order; the
    /// result is empty when IsValid rejects the Roi.
    /// </summary>
    public virtual IReadOnlyList<IReadOnlyList<Point>> GetExclusionZones()
    {
        var roiValue = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
        if (!roiValue.IsValid())
        {
            return [];
        }

        var rods = new List<List<Point>>();
        foreach (var roi in roiValue.Rods.OrEmpty())
        {
            var points = new List<Point>();
            foreach (var roiPoint in roi.Point)
            {
                points.Add(new Point(roiPoint.X, roiPoint.Y));
            }

            rods.Add(points);
        }

        return rods;
    }

    public virtual Outcome SetEnabled(bool isEnabled)
    {
        // Booleans are stored as 1 or 0, the same mapping used for TrackWithLinkedPtz and
        // MinMaxStartingValueEnabled.
        return _ruleInfo.SetSimpleValue("Enabled", isEnabled ? 1 : 0);
    }

    public virtual Outcome SetTrackWithLinkedPtz(bool trackWithLinkedPtz)
    {
        return _ruleInfo.SetSimpleValue("TrackWithLinkedPtz", trackWithLinkedPtz ? 1 : 0);
    }

    public virtual Outcome SetSensitivity(int sensitivity)
    {
        return _ruleInfo.SetSimpleValue("Sensitivity", sensitivity);
    }

    public virtual Outcome SetTimeout(int timeout)
    {
        return _ruleInfo.SetSimpleValue("Timeout", timeout);
    }

    public virtual Outcome SetPresetToken(string token)
    {
        return _ruleInfo.SetSimpleValue("PresetToken", token);
    }

    /// <summary>
    /// Returns at most one zone: the Roi's Region wrapped in a one-element list. A Region that
    /// yields no points still gives a list holding one empty zone, while a Roi rejected by IsValid
    /// gives an empty list.
    /// </summary>
    public virtual IReadOnlyList<IReadOnlyList<Point>> GetZones()
    {
        var roiValue = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
        if (!roiValue.IsValid())
        {
            return [];
        }

        return [roiValue.Region.OrEmpty().Select(x => new Point(x.X, x.Y)).ToList()];
    }

    /// <summary>
    /// Replaces the whole Roi: only the first entry of zones becomes Region, and each exclusion
    /// zone becomes one Rods entry, e.g. zones [[(0,0),(1,0),(1,1)], [(5,5),(6,5),(6,6)]] with no
    /// exclusions gives a three-point Region and zero Rods. The stored Id is kept via GetZoneId.
    /// The new object does not set ProhibitedAngle, while SetProhibitedAngle rebuilds Region and
    /// Rods from the stored values, so when both are needed SetZones must come first.
    /// </summary>
    public virtual Outcome SetZones(IReadOnlyList<IReadOnlyList<Point>> zones, IReadOnlyList<IReadOnlyList<Point>> exclusionZones)
    {
        var outcome = new Outcome();
        // Inputs that fail IsValid, or an empty zones list, return a fresh Outcome with Error set
        // and nothing is written; an empty exclusionZones list passes.
        if (!zones.IsValid() || !exclusionZones.IsValid() || !zones.Any())
        {
            outcome.Error = "Failed parameter check";
            return outcome;
        }

        var roi = new OnvifRoi
        {
            Id     = GetZoneId(),
            Region = zones.First().Select(x => new RoiPoint { X = x.X, Y = x.Y }).ToArray()
        };

        var rods = new List<Rods>();
        foreach (var zone in exclusionZones)
        {
            var onvifZone = new List<RoiPoint>();
            foreach (var polygonPoint in zone)
            {
                onvifZone.Add(new RoiPoint { X = polygonPoint.X, Y = polygonPoint.Y });
            }

            rods.Add(new Rods { Point = onvifZone.ToArray() });
        }

        roi.Rods = rods.ToArray();
        return _ruleInfo.SetElementValue("Roi", roi);
    }

    /// <summary>
    /// Null when no Roi is stored, so a rebuilt Roi then carries a null Id.
    /// </summary>
    public virtual string GetZoneId()
    {
        return _ruleInfo.GetElementValue<OnvifRoi>("Roi")?.Id;
    }

    /// <summary>
    /// Rebuilds the Roi from what is stored now (Id, first zone as Region, every exclusion zone as
    /// Rods), then adds the angle with ProhibitedAngleSpecified set, because the element is written
    /// as a whole. When no zone is stored, Region is left unset rather than set to an empty array.
    /// </summary>
    public virtual Outcome SetProhibitedAngle(short angle)
    {
        var roi    = new OnvifRoi { Id = GetZoneId() };
        var zones  = GetZones();
        var zones2 = GetExclusionZones();
        if (zones.Any())
        {
            roi.Region = zones.First().Select(x => new RoiPoint { X = x.X, Y = x.Y }).ToArray();
        }

        var rods = new List<Rods>();
        foreach (var rod in zones2)
        {
            var objects = new List<RoiPoint>();
            foreach (var point in rod)
            {
                objects.Add(new RoiPoint { X = point.X, Y = point.Y });
            }

            rods.Add(new Rods { Point = objects.ToArray() });
        }

        roi.Rods                   = rods.ToArray();
        roi.ProhibitedAngleSpecified = true;
        roi.ProhibitedAngle        = angle;

        return _ruleInfo.SetElementValue("Roi", roi);
    }

    public virtual Outcome SetMinimumObjectCount(int minObjectCount)
    {
        return _ruleInfo.SetSimpleValue("MinimumObjectCount", minObjectCount);
    }

    public virtual Outcome SetDistance(float distance)
    {
        return _ruleInfo.SetSimpleValue("Distance", distance);
    }

    public virtual Outcome SetMaximumEventCount(int maximumEventCount)
    {
        return _ruleInfo.SetSimpleValue("MaximumEventCount", maximumEventCount);
    }

    public virtual Outcome SetMaximumObjectCount(int maxObjectCount)
    {
        return _ruleInfo.SetSimpleValue("MaximumObjectCount", maxObjectCount);
    }

    /// <summary>
    /// Each double coordinate is narrowed to float, so precision can be lost: 0.1 becomes
    /// 0.100000001490116 when read back as a double. Points keep their order in the polygon.
    /// </summary>
    public virtual Outcome SetAoi(IReadOnlyList<Point> aoi)
    {
        var poly = new OnvifPolygon
        {
            Point = aoi.Select(x => new PolygonPoint { X = (float)x.X, Y = (float)x.Y }).ToArray()
        };
        return _ruleInfo.SetElementValue("Aoi", poly);
    }

    /// <summary>
    /// Same float narrowing as SetAoi, applied to a single point.
    /// </summary>
    public virtual Outcome SetSpotPoint(Point spotPoint)
    {
        var point = new PolygonPoint { X = (float)spotPoint.X, Y = (float)spotPoint.Y };
        return _ruleInfo.SetElementValue("SpotPoint", point);
    }

    public virtual Outcome SetMinMaxStartingValueEnabled(bool isEnabled)
    {
        return _ruleInfo.SetSimpleValue("MinMaxStartingValueEnabled", isEnabled ? 1 : 0);
    }

    public virtual Outcome SetMinMaxStartingValue(int startingValue)
    {
        return _ruleInfo.SetSimpleValue("MinMaxStartingValue", startingValue);
    }

    public virtual Outcome SetTemperatureChange(int tempChange)
    {
        return _ruleInfo.SetSimpleValue("TemperatureChange", tempChange);
    }

    public virtual Outcome SetMinDuration(int minDuration)
    {
        return _ruleInfo.SetSimpleValue("MinDuration", minDuration);
    }

    public virtual Outcome SetHysteresis(int hysteresis)
    {
        return _ruleInfo.SetSimpleValue("Hysteresis", hysteresis);
    }

    public virtual Outcome SetMaxTimeToIgnore(int timeToIgnore)
    {
        return _ruleInfo.SetSimpleValue("MaxTimeToIgnore", timeToIgnore);
    }

    public virtual Outcome SetMinUpdateThrottle(int minUpdateThrottle)
    {
        return _ruleInfo.SetSimpleValue("MinUpdateThrottle", minUpdateThrottle);
    }

    /// <summary>
    /// Enums are stored as their integer value, e.g. a member declared as 2 is written as 2, so
    /// renumbering the enum changes what is stored.
    /// </summary>
    public virtual Outcome SetDirectionOfChange(DirectionsOfChange directionsOfChange)
    {
        return _ruleInfo.SetSimpleValue("DirectionOfChange", (int)directionsOfChange);
    }

    public virtual Outcome SetBoxTemperatureType(BoxTemperatureTypes boxTempType)
    {
        return _ruleInfo.SetSimpleValue("BoxTemperatureType", (int)boxTempType);
    }

    public virtual Outcome SetMeasurementMode(MeasurementModes measurementMode)
    {
        return _ruleInfo.SetSimpleValue("MeasurementMode", (int)measurementMode);
    }

    public virtual Outcome SetTemperature(int temp)
    {
        return _ruleInfo.SetSimpleValue("Temperature", temp);
    }

    public virtual Outcome SetMatchRange(int matchRange)
    {
        return _ruleInfo.SetSimpleValue("MatchRange", matchRange);
    }

    public virtual Outcome SetSignificantTemperatureChangeAbsolute(int tempChange)
    {
        return _ruleInfo.SetSimpleValue("SignificantTemperatureChangeAbsolute", tempChange);
    }

    public virtual Outcome SetSignificantPixelCountChangeAbsolute(int pixelCount)
    {
        return _ruleInfo.SetSimpleValue("SignificantPixelCountChangeAbsolute", pixelCount);
    }

    public virtual Outcome SetSignificantTemperatureChange(float tempChange)
    {
        return _ruleInfo.SetSimpleValue("SignificantTemperatureChange", tempChange);
    }

    public virtual Outcome SetSignificantPixelCountChange(float pixelCount)
    {
        return _ruleInfo.SetSimpleValue("SignificantPixelCountChange", pixelCount);
    }

    public virtual Outcome SetThresholdType(ThresholdTypes thresholdType)
    {
        return _ruleInfo.SetSimpleValue("ThresholdType", (int)thresholdType);
    }

    public virtual Outcome SetHumanAttributes(HumanAttributes humanAttributes)
    {
        return _ruleInfo.SetElementValue("HumanAttributes", humanAttributes);
    }

    public virtual string GetBeamId()
    {
        return _ruleInfo.GetElementValue<OnvifBeam>("Beam")?.Id;
    }

    /// <summary>
    /// Copies the stored Beam's Line points in order; empty when IsValid rejects the Beam.
    /// </summary>
    public virtual IReadOnlyList<Point> GetBeamPoints()
    {
        var onvifBeam = _ruleInfo.GetElementValue<OnvifBeam>("Beam");
        if (!onvifBeam.IsValid())
        {
            return [];
        }

        var points = new List<Point>();
        foreach (var point in onvifBeam.Line.OrEmpty())
        {
            points.Add(new Point(point.X, point.Y));
        }

        return points;
    }

    /// <summary>
    /// Null when no Beam is stored, which lets SetBeamPoints tell an absent flag from false.
    /// </summary>
    public virtual bool? GetIsBeamDirectional()
    {
        return _ruleInfo.GetElementValue<OnvifBeam>("Beam")?.IsDirectional;
    }

    /// <summary>
    /// Rebuilds the whole Beam, keeping the stored Id and direction flag. When no flag is stored
    /// the beam defaults to directional, so a first call gives IsDirectional true.
    /// </summary>
    public virtual Outcome SetBeamPoints(IReadOnlyList<Point> points)
    {
        var onvifBeam = new OnvifBeam
        {
            Id            = GetBeamId(),
            IsDirectional = GetIsBeamDirectional() ?? true
        };
        var beamPoints = new List<BeamPoint>();
        foreach (var p in points.OrEmpty())
        {
            beamPoints.Add(new BeamPoint { X = p.X, Y = p.Y });
        }

        onvifBeam.Line = beamPoints.ToArray();
        return _ruleInfo.SetElementValue("Beam", onvifBeam);
    }

    /// <summary>
    /// Keeps the stored Id and line, read back through GetBeamPoints, and replaces only the flag;
    /// if IsValid rejects the stored Beam, the line is written empty.
    /// </summary>
    public virtual Outcome SetIsBeamDirectional(bool isDirectional)
    {
        var onvifBeam = new OnvifBeam
        {
            Id            = GetBeamId(),
            IsDirectional = isDirectional,
            Line          = GetBeamPoints().Select(x => new BeamPoint { X = x.X, Y = x.Y }).ToArray()
        };
        return _ruleInfo.SetElementValue("Beam", onvifBeam);
    }

    /// <summary>
    /// Writes only the ObjectType mask and leaves ClassFilter as stored, so after this call the two
    /// can disagree, unlike after SetClassFilter.
    /// </summary>
    public virtual Outcome SetObjectType(int objectType)
    {
        return _ruleInfo.SetSimpleValue("ObjectType", objectType);
    }

    #endregion
}
