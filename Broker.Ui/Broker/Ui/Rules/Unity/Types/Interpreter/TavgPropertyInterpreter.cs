/*
 * Exposes one analytics rule's stored configuration (the RuleInfo passed in) as typed properties
 * for the UI. Each getter reads a named parameter, either a simple value or a structured element,
 * and converts it to an enum, number, TimeSpan or WPF Point list; each setter converts the value
 * back, writes it and returns the Outcome of that write. The composite elements "Roi" and "Beam"
 * are replaced whole on every write, so a setter that changes one part of them first reads the
 * other parts back through the getters and copies them into the new object. Class filters live in
 * two forms, an "ObjectType" mask and a "ClassFilter" name list; both are written together and the
 * list is preferred on read. Nothing is cached here, so every call reflects the latest write to
 * the RuleInfo.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Extensions;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types.AnalyticTypes;

namespace Broker.Ui.Rules.Unity.Types.Interpreter
{
    internal class TavgPropertyInterpreter : IPropertyInterpreter
    {
        private readonly Rect _maxBounds;
        /// <summary>
        /// Backing store for every getter and setter; all reads and writes go through it by
        /// parameter name, so the key strings below must match the rule's parameter names exactly.
        /// </summary>
        private readonly Common.Services.Onvif.Types.RuleInfo _ruleInfo;

        public TavgPropertyInterpreter(Common.Services.Onvif.Types.RuleInfo ruleInfo, Rect maxBounds)
        {
            _ruleInfo = ruleInfo;
            _maxBounds = maxBounds;
        }

        public virtual BoxTemperatureTypes GetBoxTemperatureType()
        {
            return _ruleInfo.GetSimpleValue<BoxTemperatureTypes>("BoxTemperatureType");
        }

        public virtual ClassFilters GetClassFilter()
        {
            var filter = ClassFilters.Unknown;
            // The name list is checked first; the numeric "ObjectType" parameter is only consulted
            // when this element is not valid.
            var classFilter = _ruleInfo.GetElementValue<OnvifClassFilter>("ClassFilter");
            // Matching is exact string equality per item, and each hit ORs in one flag. For
            // example, items ["Human", "Vehicle:Car"] give Person | Car; "Vehicle:Car" does not
            // also set Vehicle. A valid list with no known names leaves the result at Unknown.
            if (classFilter.IsValid())
            {
                if (classFilter.Items.Any(x => x == "Human"))
                {
                    filter |= ClassFilters.Person;
                }

                if (classFilter.Items.Any(x => x == "Vehicle"))
                {
                    filter |= ClassFilters.Vehicle;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Bicycle"))
                {
                    filter |= ClassFilters.Bicycle;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Car"))
                {
                    filter |= ClassFilters.Car;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Motorcycle"))
                {
                    filter |= ClassFilters.Motorcycle;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Bus"))
                {
                    filter |= ClassFilters.Bus;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Truck"))
                {
                    filter |= ClassFilters.Truck;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:PickupTruck"))
                {
                    filter |= ClassFilters.PickupTruck;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:Van"))
                {
                    filter |= ClassFilters.Van;
                }

                if (classFilter.Items.Any(x => x == "Vehicle:LargeTruck"))
                {
                    filter |= ClassFilters.LargeTruck;
                }
            }
            else
            {
                // Fallback for rules that carry only the numeric mask: the ushort is turned into
                // flags by the GetClassFilter extension.
                filter = _ruleInfo.GetSimpleValue<ushort>("ObjectType").GetClassFilter();
            }

            return filter;
        }

        public virtual Outcome SetClassFilter(ClassFilters classFilter)
        {
            // The mask is written first and the name list second; the Outcome returned is the one
            // from the "ClassFilter" element write.
            _ruleInfo.SetSimpleValue("ObjectType", classFilter.GetObjectTypeMask());

            var onvifClassFilter = new OnvifClassFilter();
            // BaseRule.GetClassFilters produces the name strings for the flags, which
            // GetClassFilter above reads back.
            var filters = BaseRule.GetClassFilters(classFilter);
            onvifClassFilter.Items.AddRange(filters);
            return _ruleInfo.SetElementValue("ClassFilter", onvifClassFilter);
        }

        public virtual AudioConfidenceLevel GetAudioConfidenceLevel()
        {
            return _ruleInfo.GetSimpleValue<AudioConfidenceLevel>("ConfidenceLevel");
        }

        public virtual DirectionsOfChange GetDirectionOfChange()
        {
            return _ruleInfo.GetSimpleValue<DirectionsOfChange>("DirectionOfChange");
        }

        public virtual ushort GetDuration()
        {
            return _ruleInfo.GetSimpleValue<ushort>("Duration");
        }

        public virtual Outcome SetDuration(ushort duration)
        {
            return _ruleInfo.SetSimpleValue("Duration", duration);
        }

        public virtual IReadOnlyList<IReadOnlyList<Point>> GetExclusionZones()
        {
            // Exclusion zones are the Rods of the same "Roi" element whose Region holds the outer
            // zone, so this and GetZones read one shared object.
            var roi = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
            if (!roi.IsValid())
            {
                // No valid Roi gives an empty list rather than null, so callers can enumerate
                // without a check.
                return Array.Empty<List<Point>>();
            }

            var zones = new List<List<Point>>();
            // Each Rods entry becomes one polygon, with its points in stored order.
            foreach (var rods in roi.Rods.OrEmpty())
            {
                var zone = new List<Point>();
                foreach (var roiPoint in rods.Point)
                {
                    zone.Add(new Point(roiPoint.X, roiPoint.Y));
                }

                zones.Add(zone);
            }

            return zones;
        }

        public virtual ushort GetHysteresis()
        {
            return _ruleInfo.GetSimpleValue<ushort>("Hysteresis");
        }

        public virtual bool GetIsEnabled()
        {
            // Stored as a byte flag; only the value 1 reads as enabled, any other value reads as
            // disabled.
            return _ruleInfo.GetSimpleValue<byte>("Enabled") == 1;
        }

        public virtual Outcome SetIsEnabled(bool isEnabled)
        {
            // Written as 1 or 0 so that GetIsEnabled reads it back unchanged.
            return _ruleInfo.SetSimpleValue("Enabled", isEnabled ? 1 : 0);
        }

        public virtual bool GetIsMinMaxStartingValueEnabled()
        {
            // Same 1/0 byte convention as "Enabled": any value other than 1 reads as false.
            return _ruleInfo.GetSimpleValue<byte>("MinMaxStartingValueEnabled") == 1;
        }

        public virtual ushort GetMatchRange()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MatchRange");
        }

        public virtual ushort GetMaximumObjectCount()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MaximumObjectCount");
        }

        public virtual ushort GetMaxTimeToIgnore()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MaxTimeToIgnore");
        }

        public virtual MeasurementModes GetMeasurementMode()
        {
            return _ruleInfo.GetSimpleValue<MeasurementModes>("MeasurementMode");
        }

        public virtual ushort GetMinDuration()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MinDuration");
        }

        public virtual ushort GetMinimumObjectCount()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MinimumObjectCount");
        }

        public virtual TimeSpan GetMinIntervalBetweenEvents()
        {
            // The parameter is an XML Schema duration string, for example "PT30S".
            var isoMinInterval = _ruleInfo.GetSimpleValue<string>("MinIntervalBetweenEvents");
            // XmlConvert parses the duration, so "PT30S" becomes 30 seconds and "PT1M30S" becomes
            // 90 seconds; a string that is not a valid duration makes this call throw.
            var minInterval = XmlConvert.ToTimeSpan(isoMinInterval);
            return minInterval;
        }

        public virtual short GetMinMaxStartingValue()
        {
            return _ruleInfo.GetSimpleValue<short>("MinMaxStartingValue");
        }

        public virtual ushort GetMinUpdateThrottle()
        {
            return _ruleInfo.GetSimpleValue<ushort>("MinUpdateThrottle");
        }

        public virtual ushort GetSensitivity()
        {
            return _ruleInfo.GetSimpleValue<ushort>("Sensitivity");
        }

        public virtual Outcome SetSensitivity(ushort sensitivity)
        {
            return _ruleInfo.SetSimpleValue("Sensitivity", sensitivity);
        }

        public virtual double GetSignificantPixelCountChange()
        {
            return _ruleInfo.GetSimpleValue<double>("SignificantPixelCountChange");
        }

        public virtual ushort GetSignificantPixelCountChangeAbsolute()
        {
            return _ruleInfo.GetSimpleValue<ushort>("SignificantPixelCountChangeAbsolute");
        }

        public virtual double GetSignificantTemperatureChange()
        {
            return _ruleInfo.GetSimpleValue<double>("SignificantTemperatureChange");
        }

        public virtual ushort GetSignificantTemperatureChangeAbsolute()
        {
            return _ruleInfo.GetSimpleValue<ushort>("SignificantTemperatureChangeAbsolute");
        }

        public virtual AudioSoundType GetSoundType()
        {
            // The stored text is mapped to the enum by the GetSoundType extension; SetSoundType
            // writes the matching text through GetApiValue.
            return _ruleInfo.GetSimpleValue<string>("SoundType").GetSoundType();
        }

        public virtual short GetTemperature()
        {
            return _ruleInfo.GetSimpleValue<short>("Temperature");
        }

        public virtual ushort GetTemperatureChange()
        {
            return _ruleInfo.GetSimpleValue<ushort>("TemperatureChange");
        }

        public virtual ThresholdTypes GetThresholdType()
        {
            return _ruleInfo.GetSimpleValue<ThresholdTypes>("ThresholdType");
        }

        public virtual ushort GetTimeout()
        {
            return _ruleInfo.GetSimpleValue<ushort>("Timeout");
        }

        public virtual Outcome SetTimeout(ushort timeout)
        {
            return _ruleInfo.SetSimpleValue("Timeout", timeout);
        }

        public virtual IReadOnlyList<IReadOnlyList<Point>> GetZones()
        {
            var roi = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
            if (!roi.IsValid())
            {
                return Array.Empty<List<Point>> ();
            }

            var list = new List<List<Point>>();
            // A valid Roi whose Region is missing still yields one polygon, an empty one.
            list.Add(roi.Region.OrEmpty().Select(x => new Point(x.X, x.Y)).ToList());
            return list;
        }

        public virtual Outcome SetZones(IReadOnlyList<IReadOnlyList<Point>> zones, IReadOnlyList<IReadOnlyList<Point>> exclusionZones)
        {
            var outcome = new Outcome();
            // Both lists must be valid and at least one zone is required; on failure nothing is
            // written and the Outcome carries only the error text.
            if (!zones.IsValid()
                || !exclusionZones.IsValid()
                || !zones.Any())
            {
                outcome.Error = "Failed parameter check";
                return outcome;
            }

            // Id and prohibited angle are copied from the current Roi because the element is
            // replaced whole; without this, editing the zones would drop them. With no current
            // Roi, Specified falls back to false.
            var roi = new OnvifRoi
            {
                Id = GetZonesId(),
                ProhibitedAngle = GetProhibitedAngle(),
                ProhibitedAngleSpecified = _ruleInfo.GetElementValue<OnvifRoi>("Roi")?.ProhibitedAngleSpecified ?? false
            };
            // Only the first zone becomes the Region, and the loop breaks right after it, so
            // further entries in zones are ignored; this matches GetZones, which returns one
            // polygon.
            foreach (var zone in zones)
            {
                roi.Region = zone.Select(x => new RoiPoint
                {
                    X = x.X,
                    Y = x.Y
                }).ToArray();
                break;
            }

            var rods = new List<Rods>();
            // Every exclusion polygon becomes one Rods entry with its points in order; an empty
            // exclusionZones list writes an empty Rods array, which removes any existing
            // exclusions.
            foreach (var exclusionZone in exclusionZones)
            {
                var points = new List<RoiPoint>();
                foreach (var point in exclusionZone)
                {
                    points.Add(new RoiPoint
                    {
                        X = point.X,
                        Y = point.Y
                    });
                }

                rods.Add(new Rods { Point = points.ToArray() });
            }

            roi.Rods = rods.ToArray();
            // Region, Rods, Id and angle are written together in one element write.
            return _ruleInfo.SetElementValue("Roi", roi);
        }

        public virtual string? GetZonesId()
        {
            var roi = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
            // Null when the rule has no Roi element.
            return roi?.Id;
        }

        public virtual short GetProhibitedAngle()
        {
            var roi = _ruleInfo.GetElementValue<OnvifRoi>("Roi");
            // Reads 0 when there is no Roi, so 0 is returned both for "no angle" and for an angle
            // of zero.
            return roi?.ProhibitedAngle ?? 0;
        }

        public virtual Outcome SetProhibitedAngle(short angle)
        {
            // Rebuilds the whole Roi from the current values so that changing the angle keeps the
            // Id, outer region and exclusion zones.
            var roi = new OnvifRoi
            {
                Id = GetZonesId()
            };

            // GetZones returns at most one polygon; if it returns none (no valid Roi), Region is
            // left unassigned here.
            var outerRegions = GetZones();
            var exclusionZones = GetExclusionZones();
            foreach (var outerRegion in outerRegions)
            {
                roi.Region = outerRegion.Select(x => new RoiPoint
                {
                    X = x.X,
                    Y = x.Y
                }).ToArray();
                break;
            }

            // Same point copy as in SetZones: each stored exclusion polygon becomes one Rods entry
            // again.
            var rods = new List<Rods>();
            foreach (var exclusionZone in exclusionZones)
            {
                var points = new List<RoiPoint>();
                foreach (var point in exclusionZone)
                {
                    points.Add(new RoiPoint
                    {
                        X = point.X,
                        Y = point.Y
                    });
                }

                rods.Add(new Rods { Point = points.ToArray() });
            }

            roi.Rods = rods.ToArray();
            // Unlike SetZones, which copies the existing Specified flag, this always marks the
            // angle as specified.
            roi.ProhibitedAngleSpecified = true;
            roi.ProhibitedAngle = angle;
            return _ruleInfo.SetElementValue("Roi", roi);
        }

        public virtual Outcome SetMinIntervalBetweenEvents(TimeSpan minInterval)
        {
            // XmlConvert writes the duration form that GetMinIntervalBetweenEvents parses, e.g. 30
            // seconds becomes "PT30S", so a round trip returns the same TimeSpan.
            return _ruleInfo.SetSimpleValue("MinIntervalBetweenEvents", XmlConvert.ToString(minInterval));
        }

        public virtual Outcome SetSoundType(AudioSoundType soundType)
        {
            return _ruleInfo.SetSimpleValue("SoundType", soundType.GetApiValue());
        }

        public virtual Outcome SetAudioConfidenceLevel(AudioConfidenceLevel confidence)
        {
            return _ruleInfo.SetSimpleValue("ConfidenceLevel", confidence);
        }

        public virtual Outcome SetMinimumObjectCount(ushort minObjectCount)
        {
            return _ruleInfo.SetSimpleValue("MinimumObjectCount", minObjectCount);
        }

        public virtual Outcome SetMaximumObjectCount(ushort maxObjectCount)
        {
            return _ruleInfo.SetSimpleValue("MaximumObjectCount", maxObjectCount);
        }

        public virtual IReadOnlyList<Point> GetAoi()
        {
            var polygon = _ruleInfo.GetElementValue<OnvifPolygon>("Aoi");
            // No valid polygon gives an empty list rather than null.
            if (!polygon.IsValid())
            {
                return Array.Empty<Point>();
            }

            var points = new List<Point>();
            // PolygonPoint coordinates are floats; they widen to double here without loss.
            points.AddRange(polygon.Point.OrEmpty().Select(x => new Point(x.X, x.Y)));
            return points.AsReadOnly();
        }

        public virtual Outcome SetAoi(IReadOnlyList<Point> aoi)
        {
            var polygon = new OnvifPolygon
            {
                Point = aoi.Select(x => new PolygonPoint
                {
                    X = (float)x.X,
                    Y = (float)x.Y
                }).ToArray()
            };
            return _ruleInfo.SetElementValue("Aoi", polygon);
        }

        public virtual Point GetSpotPoint()
        {
            var spotPoint = _ruleInfo.GetElementValue<PolygonPoint>("SpotPoint");
            if (!spotPoint.IsValid())
            {
                // An invalid or missing spot returns the default Point (0,0), which cannot be told
                // apart from a real spot at the origin.
                return default;
            }

            return new Point(spotPoint.X, spotPoint.Y);
        }

        public virtual Outcome SetSpotPoint(Point spotPoint)
        {
            var point = new PolygonPoint
            {
                X = (float)spotPoint.X,
                Y = (float)spotPoint.Y
            };
            return _ruleInfo.SetElementValue("SpotPoint", point);
        }

        public virtual Outcome SetIsMinMaxStartingValueEnabled(bool isEnabled)
        {
            return _ruleInfo.SetSimpleValue("MinMaxStartingValueEnabled", isEnabled ? 1 : 0);
        }

        public virtual Outcome SetMinMaxStartingValue(short startingValue)
        {
            return _ruleInfo.SetSimpleValue("MinMaxStartingValue", startingValue);
        }

        public virtual Outcome SetTemperatureChange(ushort tempChange)
        {
            return _ruleInfo.SetSimpleValue("TemperatureChange", tempChange);
        }

        public virtual Outcome SetMinDuration(ushort minDuration)
        {
            return _ruleInfo.SetSimpleValue("MinDuration", minDuration);
        }

        public virtual Outcome SetHysteresis(ushort hysteresis)
        {
            return _ruleInfo.SetSimpleValue("Hysteresis", hysteresis);
        }

        public virtual Outcome SetMaxTimeToIgnore(ushort timeToIgnore)
        {
            return _ruleInfo.SetSimpleValue("MaxTimeToIgnore", timeToIgnore);
        }

        public virtual Outcome SetMinUpdateThrottle(ushort minUpdateThrottle)
        {
            return _ruleInfo.SetSimpleValue("MinUpdateThrottle", minUpdateThrottle);
        }

        public virtual Outcome SetDirectionOfChange(DirectionsOfChange directionsOfChange)
        {
            // Enums for this and the next setters are written as their underlying int values, and
            // the getters read them back directly as the enum types.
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

        public virtual Outcome SetTemperature(short temp)
        {
            return _ruleInfo.SetSimpleValue("Temperature", temp);
        }

        public virtual Outcome SetMatchRange(ushort matchRange)
        {
            return _ruleInfo.SetSimpleValue("MatchRange", matchRange);
        }

        public virtual Outcome SetSignificantTemperatureChangeAbsolute(ushort tempChange)
        {
            return _ruleInfo.SetSimpleValue("SignificantTemperatureChangeAbsolute", tempChange);
        }

        public virtual Outcome SetSignificantPixelCountChangeAbsolute(ushort pixelCount)
        {
            return _ruleInfo.SetSimpleValue("SignificantPixelCountChangeAbsolute", pixelCount);
        }

        public virtual Outcome SetSignificantTemperatureChange(double tempChange)
        {
            return _ruleInfo.SetSimpleValue("SignificantTemperatureChange", tempChange);
        }

        public virtual Outcome SetSignificantPixelCountChange(double pixelCount)
        {
            return _ruleInfo.SetSimpleValue("SignificantPixelCountChange", pixelCount);
        }

        public virtual Outcome SetThresholdType(ThresholdTypes thresholdType)
        {
            return _ruleInfo.SetSimpleValue("ThresholdType", (int)thresholdType);
        }

        public virtual string? GetBeamId()
        {
            var beam = _ruleInfo.GetElementValue<OnvifBeam>("Beam");
            // Null when the rule has no Beam element; SetBeamPoints and SetIsBeamDirectional copy
            // this into the replacement Beam.
            return beam?.Id;
        }

        public virtual IReadOnlyList<Point> GetBeamPoints()
        {
            var beam = _ruleInfo.GetElementValue<OnvifBeam>("Beam");
            // No valid Beam gives an empty point list.
            if (!beam.IsValid())
            {
                return Array.Empty<Point>();
            }

            var points = new List<Point>();
            foreach (var beamPoint in beam.Line.OrEmpty())
            {
                points.Add(new Point(beamPoint.X, beamPoint.Y));
            }

            return points;
        }

        public virtual bool GetIsBeamDirectional()
        {
            var beam = _ruleInfo.GetElementValue<OnvifBeam>("Beam");
            // A missing Beam reads as not directional.
            return beam?.IsDirectional ?? false;
        }

        public virtual Outcome SetBeamPoints(IReadOnlyList<Point> points)
        {
            // The Beam is replaced whole, so Id and direction flag are read back first and copied;
            // otherwise setting the line would drop them.
            var beam = new OnvifBeam
            {
                Id = GetBeamId(),
                IsDirectional = GetIsBeamDirectional()
            };

            var line = new List<BeamPoint>();
            // Points keep their order, since the line's order is stored as given.
            foreach (var point in points.OrEmpty())
            {
                line.Add(new BeamPoint
                {
                    X = point.X,
                    Y = point.Y
                });
            }

            beam.Line = line.ToArray();
            return _ruleInfo.SetElementValue("Beam", beam);
        }

        public virtual Outcome SetIsBeamDirectional(bool isDirectional)
        {
            // Mirrors SetBeamPoints: the Id and the current line are read back and copied so that
            // only the direction flag changes. With no valid Beam, the line is written empty.
            var beam = new OnvifBeam
            {
                Id = GetBeamId(),
                IsDirectional = isDirectional,
                Line = GetBeamPoints().Select(x => new BeamPoint
                {
                    X = x.X,
                    Y = x.Y
                }).ToArray()
            };
            return _ruleInfo.SetElementValue("Beam", beam);
        }
    }
}
