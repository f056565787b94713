/*
 * Maps editor-facing rule settings onto the named simple items and element items of a RuleInfo.
 * Each getter reads one item, and each setter writes it back and returns the Outcome from
 * RuleInfo. Durations and timeouts are stored as XML duration strings, sensitivity as a
 * MinimumConfidence fraction, and shapes as ONVIF polygons and polylines. Points pass through
 * ToAbsolutePoint and ToOnvifPoint, which scale between the coordinate space handled by Const and
 * positions within the width and height of the bounds given to the constructor. The Direction item
 * is shared: GetProhibitedAngle reads it as a short, and the beam direction methods read it as a
 * string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Services.MetadataParser.Types;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Unity.Types.AnalyticTypes;
using static Broker.Ui.Rules.Types.Primitives;
using Const = Broker.Common.Services.Onvif.Types.Const;

namespace Broker.Ui.Rules.Unity.Types.Interpreter
{
    internal class PelravelAnaVidPropertyInterpreter : TavgPropertyInterpreter
    {
        /// <summary>
        /// Only Width and Height are used, in the point conversions, so the rectangle's position
        /// has no effect.
        /// </summary>
        private readonly Rect _maxBounds;
        private readonly RuleInfo _ruleInfo;

        public PelravelAnaVidPropertyInterpreter(RuleInfo ruleInfo, Rect maxBounds) : base(ruleInfo, maxBounds)
        {
            _ruleInfo = ruleInfo;
            _maxBounds = maxBounds;
        }

        public override bool GetIsEnabled()
        {
            // The Armed item is read as a byte, so only a stored 1 counts as enabled.
            return _ruleInfo.GetSimpleValue<byte>("Armed") == 1;
        }

        public override Outcome SetIsEnabled(bool isEnabled)
        {
            return _ruleInfo.SetSimpleValue("Armed", isEnabled ? 1 : 0);
        }

        public override ushort GetDuration()
        {
            // A missing item falls back to PT0S, which is zero seconds.
            var duration = _ruleInfo.GetSimpleValue<string>("Duration") ?? "PT0S";
            var timespan = XmlConvert.ToTimeSpan(duration);
            // For example, PT1M30S parses to 90 seconds. Convert.ToUInt16 rounds fractional
            // seconds to the nearest whole number (ties to even) and throws OverflowException
            // above 65535 seconds.
            return Convert.ToUInt16(timespan.TotalSeconds);
        }

        public override Outcome SetDuration(ushort duration)
        {
            // XmlConvert writes the xs:duration form that GetDuration parses, so 90 becomes
            // PT1M30S.
            var timespanString = XmlConvert.ToString(TimeSpan.FromSeconds(duration));
            return _ruleInfo.SetSimpleValue("Duration", timespanString);
        }

        public override ushort GetTimeout()
        {
            // Parsed the same way as Duration, with the same PT0S fallback and the same ushort
            // rounding and overflow rules.
            var timeout = _ruleInfo.GetSimpleValue<string>("Timeout") ?? "PT0S";

            var timespan = XmlConvert.ToTimeSpan(timeout);
            return Convert.ToUInt16(timespan.TotalSeconds);
        }

        public override Outcome SetTimeout(ushort timeout)
        {
            var timespanString = XmlConvert.ToString(TimeSpan.FromSeconds(timeout));
            return _ruleInfo.SetSimpleValue("Timeout", timespanString);
        }

        public override ushort GetSensitivity()
        {
            var confidenceLevel = _ruleInfo.GetSimpleValue<double>("MinimumConfidence");
            // Maps confidence onto a 1–10 scale where lower confidence means higher sensitivity.
            // Confidence 1.0 gives 1, 0.0 gives 10, and 0.5 gives Truncate(5.5) = 5.
            return Convert.ToUInt16(Math.Truncate((1-confidenceLevel) * 9 + 1));
        }

        public override Outcome SetSensitivity(ushort sensitivity)
        {
            // This is the reverse of the mapping in GetSensitivity. Sensitivity 1 stores 1.0, 10
            // stores 0.0, and 5 stores 1 − 4/9 ≈ 0.556.
            var confidenceLevel = 1 - (sensitivity-1) / 9.0;
            return _ruleInfo.SetSimpleValue("MinimumConfidence", confidenceLevel);
        }

        public override IReadOnlyList<IReadOnlyList<Point>> GetZones()
        {
            // Each Zone polygon becomes a list of absolute points. The polygon list and each point
            // array pass through OrEmpty before they are enumerated.
            var zones = _ruleInfo.GetElementValues<OnvifPolygon>("Zone");

            var results = new List<IReadOnlyList<Point>>();
            results.AddRange(zones.OrEmpty().Select(x => x.Point.OrEmpty()
                .Select(xx => ToAbsolutePoint(new Point(xx.X, xx.Y), _maxBounds)).ToList()));

            return new ImmutableArray<IReadOnlyList<Point>>(results);
        }

        /// <summary>
        /// Zones and exclusion zones are converted identically: each point is scaled into the ONVIF
        /// space and narrowed to float for PolygonPoint.
        /// </summary>
        public override Outcome SetZones(IReadOnlyList<IReadOnlyList<Point>> zones, IReadOnlyList<IReadOnlyList<Point>> exclusionZones)
        {
            var onvifZones = new List<OnvifPolygon>();
            foreach (var zone in zones.OrEmpty())
            {
                var onvifZone = new OnvifPolygon();
                onvifZone.Point = zone.OrEmpty().Select(x => ToOnvifPoint(x, _maxBounds))
                    .Select(x => new PolygonPoint { X = Convert.ToSingle(x.X), Y = Convert.ToSingle(x.Y) })
                    .ToArray();

                onvifZones.Add(onvifZone);
            }

            var onvifExclusionZones = new List<OnvifPolygon>();
            foreach (var exclusionZone in exclusionZones.OrEmpty())
            {
                var onvifZone = new OnvifPolygon();
                onvifZone.Point = exclusionZone.OrEmpty().Select(x => ToOnvifPoint(x, _maxBounds))
                    .Select(x => new PolygonPoint { X = Convert.ToSingle(x.X), Y = Convert.ToSingle(x.Y) })
                    .ToArray();

                onvifExclusionZones.Add(onvifZone);
            }

            // Each polygon is paired with the item name it is written under. These are lazy LINQ
            // queries, which are only evaluated when checked or passed on.
            var items = onvifZones.Select(x => ("Zone", x));
            var exclusions = onvifExclusionZones.Select(x => ("ExclusionZone", x));

            // Zones are written first. If that write fails, its Outcome is returned and exclusion
            // zones are not written.
            var result = _ruleInfo.SetElementValues(items);
            if(!result.Success) return result;

            // When there are no exclusion zones, no ExclusionZone write is made and the zone
            // write's Outcome is returned.
            if (exclusions.Any()) result = _ruleInfo.SetElementValues(exclusions);
            return result;
        }

        public override IReadOnlyList<IReadOnlyList<Point>> GetExclusionZones()
        {
            // This mirrors GetZones, but reads the ExclusionZone polygons.
            var zones = _ruleInfo.GetElementValues<OnvifPolygon>("ExclusionZone");
            var results = new List<IReadOnlyList<Point>>();
            results.AddRange(zones.OrEmpty().Select(x => x.Point.OrEmpty()
                .Select(xx => ToAbsolutePoint(new Point(xx.X, xx.Y), _maxBounds)).ToList()));

            return new ImmutableArray<IReadOnlyList<Point>>(results);
        }

        public override ushort GetMinimumObjectCount()
        {
            var count = _ruleInfo.GetSimpleValue<ushort>("MinimumCount");
            return count;
        }

        public override Outcome SetMinimumObjectCount(ushort minObjectCount)
        {
            return _ruleInfo.SetSimpleValue("MinimumCount", minObjectCount);
        }

        public override ushort GetMaximumObjectCount()
        {
            // The maximum object count is kept in the item named RequiredCount.
            var count = _ruleInfo.GetSimpleValue<ushort>("RequiredCount");
            return count;
        }

        public override Outcome SetMaximumObjectCount(ushort maxObjectCount)
        {
            return _ruleInfo.SetSimpleValue("RequiredCount", maxObjectCount);
        }

        public override string GetZonesId()
        {
            return string.Empty;
        }

        public override short GetProhibitedAngle()
        {
            // Direction is read here as a short angle. The beam methods read and write the same
            // item as a string.
            return _ruleInfo.GetSimpleValue<short>("Direction");
        }

        public override Outcome SetProhibitedAngle(short angle)
        {
            return _ruleInfo.SetSimpleValue("Direction", angle);
        }

        public override Outcome SetClassFilter(ClassFilters classFilter)
        {
            var filters = BaseRule.GetClassFilters(classFilter);

            // The filter names are joined with single spaces, which is the form GetClassFilter
            // splits on.
            return _ruleInfo.SetSimpleValue("ClassFilter", string.Join(" ", filters));
        }

        public override ClassFilters GetClassFilter()
        {
            // Starts from Unknown and ORs in one flag for each recognised token. For example,
            // "Human Vehicle:Car" gives Person | Car, and unrecognised tokens are ignored.
            var result = ClassFilters.Unknown;

            var simpleItemValue = _ruleInfo.GetSimpleValue<string>("ClassFilter");
            // A value that fails IsValid returns Unknown without any flags.
            if (!simpleItemValue.IsValid()) return result;

            var strings = simpleItemValue.Split().OrEmpty();

            if (strings.Any(x => x == "Human"))
                result |= ClassFilters.Person;
            if (strings.Any(x => x == "Vehicle"))
                result |= ClassFilters.Vehicle;
            if (strings.Any(x => x == "Vehicle:Bicycle"))
                result |= ClassFilters.Bicycle;
            if (strings.Any(x => x == "Vehicle:Car"))
                result |= ClassFilters.Car;
            if (strings.Any(x => x == "Vehicle:Motorcycle"))
                result |= ClassFilters.Motorcycle;
            if (strings.Any(x => x == "Vehicle:Bus"))
                result |= ClassFilters.Bus;
            if (strings.Any(x => x == "Vehicle:Truck"))
                result |= ClassFilters.Truck;
            if (strings.Any(x => x == "Vehicle:PickupTruck"))
                result |= ClassFilters.PickupTruck;
            if (strings.Any(x => x == "Vehicle:Van"))
                result |= ClassFilters.Van;
            if (strings.Any(x => x == "Vehicle:LargeTruck"))
                result |= ClassFilters.LargeTruck;

            return result;
        }

        public override string GetBeamId()
        {
            return null;
        }

        public override bool GetIsBeamDirectional()
        {
            // Any value other than the exact string "Any" counts as directional. That includes
            // "Right", which is what SetIsBeamDirectional writes for directional beams.
            return _ruleInfo.GetSimpleValue<string>("Direction") != "Any";
        }

        public override IReadOnlyList<Point> GetBeamPoints()
        {
            var onvifPoints = _ruleInfo.GetElementValue<OnvifPolyline>("Segments");
            // If the Segments polyline fails IsValid, an empty point list is returned.
            if (!onvifPoints.IsValid()) return Array.Empty<Point>();

            var results = new List<Point>();
            foreach (var point in onvifPoints.Points.OrEmpty())
            {
                var absolutePoint = new Point(point.X, point.Y);
                absolutePoint = ToAbsolutePoint(absolutePoint, _maxBounds);
                results.Add(absolutePoint);
            }

            return results;
        }

        public override Outcome SetBeamPoints(IReadOnlyList<Point> points)
        {
            // The points are converted in order into a single polyline, which is stored as the
            // Segments element.
            var onvifItem = new OnvifPolyline { Points = new List<OnvifPoint>() };

            foreach (var point in points)
            {
                var onvifPoint = ToOnvifPoint(point, _maxBounds);
                onvifItem.Points.Add(new OnvifPoint { X = onvifPoint.X, Y = onvifPoint.Y });
            }

            return _ruleInfo.SetElementValue("Segments", onvifItem, false);
        }

        public override Outcome SetIsBeamDirectional(bool isDirectional)
        {
            // Directional beams are stored as "Right" and non-directional beams as "Any".
            return _ruleInfo.SetSimpleValue("Direction", isDirectional ? "Right" : "Any");
        }

        private static Point ToAbsolutePoint(Point onvifPoint, Rect maxBounds)
        {
            // Const first converts the ONVIF coordinate to a normalised one, which is then scaled
            // by the bounds size. For example, a normalised (0.5, 0.25) within 640×480 bounds
            // becomes (320, 120).
            var result = Const.OnvifToNormalizedPoint(onvifPoint);
            result.X *= maxBounds.Width;
            result.Y *= maxBounds.Height;
            return result;
        }

        private static Point ToOnvifPoint(Point absolutePoint, Rect maxBounds)
        {
            // This inverts ToAbsolutePoint: (320, 120) within 640×480 becomes (0.5, 0.25) before
            // Const maps it to ONVIF space. A zero width or height gives infinity or NaN under
            // double division.
            var scaledPoint = new Point { X = absolutePoint.X / maxBounds.Width, Y = absolutePoint.Y / maxBounds.Height };
            return Const.NormalizedToOnvifPoint(scaledPoint);
        }
    }
}
