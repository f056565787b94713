/*
 * Translates typed rule settings into the values a RuleInfo stores, with one setter per parameter.
 * Each setter converts its argument to the stored form, such as an xs:duration string, a
 * space-separated name list, a 1 or 0 flag, or ONVIF polygon and polyline objects. It then hands
 * that value to the rule under a fixed parameter name and returns the rule's Outcome. The setters
 * share only the wrapped rule and need no particular call order. SetZones is the one setter that
 * writes two parameters, zones and exclusion zones, in one call.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using Broker.AnalyticsConfig.Extensions;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.RuleProxy
{
    /// <summary>
    /// Proxy class for PELRAVEL rules
    /// </summary>
    internal class PelravelRuleProxy
    {
        /// <summary>
        /// The rule every setter writes into; the proxy keeps no other state, so each result comes
        /// from this object's methods.
        /// </summary>
        private readonly RuleInfo _ruleInfo;

        /// <summary>
        /// Creates a proxy that writes settings into the given rule
        /// </summary>
        /// <param name="ruleInfo"></param>
        public PelravelRuleProxy(RuleInfo ruleInfo)
        {
            _ruleInfo = ruleInfo;
        }

        public virtual Outcome SetMaximumEventCount(int maximumEventCount) => _ruleInfo.SetSimpleValue("MaximumEventCount", maximumEventCount);

        public virtual Outcome SetDistance(float distance) => _ruleInfo.SetSimpleValue("Distance", distance);

        /// <summary>
        /// XmlConvert.ToString yields an xs:duration string, so a 90 second interval is stored as
        /// PT1M30S.
        /// </summary>
        public virtual Outcome SetMinIntervalBetweenEvents(System.TimeSpan minInterval) =>
            _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.MinIntervalBetweenEvents), XmlConvert.ToString(minInterval));

        /// <summary>
        /// Stored through GetApiValue rather than as the enum itself, unlike ConfidenceLevel below,
        /// which passes the enum unchanged.
        /// </summary>
        public virtual Outcome SetSoundType(AudioSoundType soundType) => _ruleInfo.SetSimpleValue("SoundType", soundType.GetApiValue());

        public virtual Outcome SetConfidenceLevel(AudioConfidenceLevel confidence) => _ruleInfo.SetSimpleValue("ConfidenceLevel", confidence);

        public Outcome SetDuration(System.TimeSpan duration)
        {
            // Same duration form as MinIntervalBetweenEvents, so a zero span is stored as PT0S.
            var timespan = XmlConvert.ToString(duration);
            return _ruleInfo.SetSimpleValue("Duration", timespan);
        }

        public Outcome SetTimeout(System.TimeSpan timeout)
        {
            var timespan = XmlConvert.ToString(timeout);
            return _ruleInfo.SetSimpleValue("Timeout", timespan);
        }

        public virtual Outcome SetPresetToken(string token) => _ruleInfo.SetSimpleValue("PresetToken", token);

        /// <summary>
        /// Update Zones and Exclusion Zones
        /// </summary>
        /// <param name="zones">New zones</param>
        /// <param name="exclusionZones">New exclusion zones</param>
        /// <returns>OperationOutcome</returns>
        public Outcome SetZones(IReadOnlyList<IReadOnlyList<Point>> zones, IReadOnlyList<IReadOnlyList<Point>> exclusionZones)
        {
            // Each input polygon becomes one OnvifPolygon, and point coordinates are narrowed from
            // double to float, so 0.1 becomes the nearest float value.
            var zoneLists = new List<OnvifPolygon>();
            var exclusionZoneLists = new List<OnvifPolygon>();

            foreach (var zone in zones.OrEmpty())
            {
                var points = new OnvifPolygon
                {
                    Point = zone.OrEmpty().Select(x => new PolygonPoint
                    {
                        X = System.Convert.ToSingle(x.X),
                        Y = System.Convert.ToSingle(x.Y),
                    }).ToArray(),
                };

                zoneLists.Add(points);
            }

            foreach (var exclusionZone in exclusionZones.OrEmpty())
            {
                var points = new OnvifPolygon
                {
                    Point = exclusionZone.OrEmpty().Select(x => new PolygonPoint
                    {
                        X = System.Convert.ToSingle(x.X),
                        Y = System.Convert.ToSingle(x.Y),
                    }).ToArray(),
                };

                exclusionZoneLists.Add(points);
            }

            // Every polygon is paired with the same element name, so the rule receives one
            // repeated Zone or ExclusionZone entry per polygon, in input order.
            var zoneValues = zoneLists.Select(x => (name: nameof(PelravelRuleParameters.Zone), value: x));
            var exclusionValues = exclusionZoneLists.Select(x => (name: nameof(PelravelRuleParameters.ExclusionZone), value: x));

            // Update Zones
            var outcome = _ruleInfo.SetElementValues(zoneValues);
            // A failed zone update returns at once, leaving the stored exclusion zones as they
            // were.
            if (!outcome.Success)
            {
                return outcome;
            }

            // The sequence projects a filled list, so testing Any here and enumerating again in
            // SetElementValues see the same items.
            if (exclusionValues.Any())
            {
                outcome = _ruleInfo.SetElementValues(exclusionValues);
            }
            else
            {
                // Delete exclusion zones if none are given
                _ruleInfo.DeleteElementValue(nameof(PelravelRuleParameters.ExclusionZone));
                // DeleteElementValue gives back nothing used here, so the reported outcome is the
                // zone update's.
                outcome.Success = true;
            }

            return outcome;
        }

        /// <summary>
        /// Set the classTypes of items to be detected
        /// </summary>
        /// <param name="classFilter">List of filters</param>
        /// <returns>Outcome</returns>
        public Outcome SetClassFilter(ClassFilters classFilter)
        {
            // Names are joined by single spaces, so two filters with API names a and b are stored
            // as "a b", and no filters give an empty string.
            var classTypes = classFilter.GetClassFilterApiNames();
            return _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.ClassFilter), string.Join(" ", classTypes));
        }

        public Outcome SetSegments(IReadOnlyList<Point> points)
        {
            // Unlike SetZones, coordinates keep their double values, and all points form one
            // polyline written as a single Segments element.
            var polyline = new OnvifPolyline
            {
                Points = points.OrEmpty().Select(x => new OnvifPoint
                {
                    X = x.X,
                    Y = x.Y,
                }).ToList(),
            };

            return _ruleInfo.SetElementValue(nameof(PelravelRuleParameters.Segments), polyline, false);
        }

        /// <summary>
        /// The flag is stored as the number 1 or 0 rather than as a boolean.
        /// </summary>
        public Outcome SetArmed(bool isArmed) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.Armed), isArmed ? 1 : 0);

        public Outcome SetMinimumConfidence(float minimumConfidence) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.MinimumConfidence), minimumConfidence);

        public Outcome SetThreshold(float threshold) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.Threshold), threshold);

        public Outcome SetMinimumCount(int minimumCount) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.MinimumCount), minimumCount);

        public Outcome SetRequiredCount(int requiredCount) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.RequiredCount), requiredCount);

        /// <summary>
        /// Both overloads write the same Direction parameter, one as a number and one as text.
        /// </summary>
        public Outcome SetDirection(short direction) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.Direction), direction);

        public Outcome SetDirection(string direction) => _ruleInfo.SetSimpleValue(nameof(PelravelRuleParameters.Direction), direction);
    }
}
