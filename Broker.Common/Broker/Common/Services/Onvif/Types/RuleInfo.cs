/*
 * Classifies a camera rule, either a rule type the engine offers or a configured rule, by its
 * qualified type name. Init reads FQRTN and finds the namespace enum by exact URI or, for vendor
 * URIs, by URI path. It then finds the rule type by the pair of namespace and local name, falling
 * back to the enum's own names for the ONVIF and Pelravel namespaces. Both results are cached in
 * Namespace and RuleType and recomputed when Rule or SupportedRule is assigned, and FirmwareBase
 * derives from Namespace alone.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Common.Services.Onvif.Types.Primitives;

namespace Broker.Common.Services.Onvif.Types
{
    /// <summary>
    /// A rule of the camera's rule engine: a rule type it supports (<see cref="SupportedRule"/>) or a
    /// configured rule (<see cref="Rule"/>). The fully qualified rule type name (<see cref="FQRTN"/>)
    /// tells the rule's namespace, type and firmware family.
    /// </summary>
    public class RuleInfo
    {
        /// <summary>
        /// The rule type namespaces. Names that older callers use stand as aliases of the same value.
        /// </summary>
        public enum Namespaces
        {
            /// <summary>
            /// Unknown is 0, so Namespace reads Unknown until Init has run, as after the protected
            /// constructor.
            /// </summary>
            Unknown,
            /// <summary>http://www.onvif.org/ver10/schema</summary>
            ONVIF,
            /// <summary>The advanced analytics rule engine (prefix paa).</summary>
            Welneria,
            /// <summary>http://www.galrarel.com/onvif/ver10/galrarel-types (prefix tavg).</summary>
            Tavg,
            /// <summary>The vendor's .../onvif/ver10/analytics (prefix msiana).</summary>
            PelravelAna10,
            /// <summary>The vendor's .../onvif/analytics/video (prefix msianavid).</summary>
            PelravelAnaVid10,
            /// <summary>The vendor's .../onvif/analytics (prefix msiana2).</summary>
            Pelravel,

            /// <summary>
            /// Each alias shares its target's value, so comparisons, the switch in FirmwareBase and
            /// dictionary lookups treat, say, Unity and Tavg as one namespace.
            /// </summary>
            Dranetia_Tavg = Tavg,
            Tavg20 = Tavg,
            Unity = Tavg,
            Dranetia_MotionShockIndex = PelravelAna10,
            PelravelFd = PelravelAna10,
            Audio = PelravelAna10,
            Dranetia_PelravelWithPolygonJson = PelravelAnaVid10,
            PelravelSg = PelravelAnaVid10,
            Analytics = Pelravel,
        }

        /// <summary>
        /// The rule types. Names that older callers use stand as aliases of the same value.
        /// </summary>
        public enum RuleTypes
        {
            /// <summary>
            /// Unknown is 0 and is what Init gives for a missing name or for any namespace and name
            /// pair it cannot place.
            /// </summary>
            Unknown,

            RuleEngine_ObjectInZone_KeyPoint,
            RuleEngine_WrongWayZone,
            RuleEngine_ObjectLineCounter,

            Unity_SmartMotion,
            Unity_OETC_SmartMotionDetection,
            Unity_AudioDetector,
            Unity_CrowdGrowthAnomaly,
            Unity_CrowdSizeAnomaly,
            Unity_CrowdSizeThreshold,
            Unity_RadiometricTemperatureChange,
            Unity_RadiometricThreshold,
            Unity_Crossing_ObjectCrosses,
            Unity_Crossing_ObjectEnters,
            Unity_Crossing_ObjectLeaves,
            Unity_Crossing_ObjectLoitering,
            Unity_Crossing_ObjectNotPresent,
            Unity_Crossing_ObjectPresentRepeated,
            Unity_Crossing_ObjectPresent,
            Unity_Crossing_ObjectsInAreaAutoTrack,
            Unity_Crossing_ObjectStops,
            Unity_Crossing_ProhibitedDirection,
            Unity_Crossing2_ObjectPresent,
            Unity_Crossing2_ObjectPresentRepeated,
            Unity_Crossing2_ObjectNotPresent,
            Unity_Crossing2_ObjectLoitering,
            Unity_Crossing2_ObjectCrosses,
            Unity_Crossing2_ObjectCrossesMultipleSegments,
            Unity_Crossing2_ObjectEnters,
            Unity_Crossing2_ObjectEntersDirection,
            Unity_Crossing2_ObjectLeaves,
            Unity_Crossing2_ObjectLeavesDirection,
            Unity_Crossing2_ObjectStops,
            Unity_Crossing2_ProhibitedDirection,
            Unity_Crossing2_ObjectAbandoned,
            Unity_Crossing2_ObjectRemoved,

            // Types named as the rule engine names them.
            CountAggregation,
            /// <summary>
            /// This group, from CountAggregation on, is reached only through the enum-name fallback
            /// in ParseRuleType; s_ruleTypes maps to none of its members.
            /// </summary>
            CrossLineDetector,
            CrossingLineObjectEntering,
            CrossingLineObjectLeaving,
            FieldDetector,
            LeftItem,
            LinePassDetector,
            LoiterDetector,
            MoveInField,
            ObjectAbandoned,
            ObjectMotion,
            ObjectMotionNot,
            ObjectMotionRepeated,
            ObjectRemoved,
            ObjectsInsideAreaDetector,
            OccupancyDetection,
            ProhibitedLineDetector,

            /// <summary>
            /// An alias parses to its target, so under the ONVIF or Pelravel namespace a plain name
            /// such as ObjectEnters yields Unity_Crossing_ObjectEnters.
            /// </summary>
            Welneria_ObjectInZone = RuleEngine_ObjectInZone_KeyPoint,
            Welneria_WrongWayZone = RuleEngine_WrongWayZone,
            Welneria_ObjectLineCounter = RuleEngine_ObjectLineCounter,
            ObjectInZone = RuleEngine_ObjectInZone_KeyPoint,
            WrongWayZone = RuleEngine_WrongWayZone,
            ObjectLineCounter = RuleEngine_ObjectLineCounter,
            AudioDetector = Unity_AudioDetector,
            CrowdGrowthAnomaly = Unity_CrowdGrowthAnomaly,
            CrowdSizeAnomaly = Unity_CrowdSizeAnomaly,
            CrowdSizeThreshold = Unity_CrowdSizeThreshold,
            RadiometricTemperatureChange = Unity_RadiometricTemperatureChange,
            RadiometricTemperatureThreshold = Unity_RadiometricThreshold,
            ObjectCrosses = Unity_Crossing_ObjectCrosses,
            ObjectEnters = Unity_Crossing_ObjectEnters,
            ObjectLeaves = Unity_Crossing_ObjectLeaves,
            ObjectLoitering = Unity_Crossing_ObjectLoitering,
            ObjectNotPresent = Unity_Crossing_ObjectNotPresent,
            ObjectPresentRepeated = Unity_Crossing_ObjectPresentRepeated,
            ObjectPresent = Unity_Crossing_ObjectPresent,
            ObjectsAreaAutoTrack = Unity_Crossing_ObjectsInAreaAutoTrack,
            ObjectStops = Unity_Crossing_ObjectStops,
            ProhibitedDirection = Unity_Crossing_ProhibitedDirection,
        }

        /// <summary>
        /// Matched by exact, case-sensitive string equality, so a URI that differs only by a
        /// trailing slash or letter case falls through to the vendor path check.
        /// </summary>
        private static readonly Dictionary<string, Namespaces> s_namespaces = new()
        {
            ["http://www.onvif.org/ver10/schema"] = Namespaces.ONVIF,
            ["urn:schemas-dranetia-com:onvif:advanced_analytics:1"] = Namespaces.Welneria,
            ["http://www.galrarel.com/onvif/ver10/galrarel-types"] = Namespaces.Tavg,
        };

        // The vendor's namespaces are written with more than one domain; their paths tell them apart.
        private static readonly Dictionary<string, Namespaces> s_vendorPaths = new()
        {
            ["/onvif/ver10/analytics"] = Namespaces.PelravelAna10,
            ["/onvif/analytics/video"] = Namespaces.PelravelAnaVid10,
            ["/onvif/analytics"] = Namespaces.Pelravel,
        };

        /// <summary>
        /// Keyed by namespace and local name together, so one local name can mean different types:
        /// ObjectInZone is RuleEngine_ObjectInZone_KeyPoint under Welneria but
        /// Unity_Crossing2_ObjectPresent under PelravelAnaVid10. Several vendor names, such as
        /// ObjectInZone and ObjectsInZone, share one type, and names must match exactly, as in
        /// ObjectsInAreaAutotrack with its lowercase t.
        /// </summary>
        private static readonly Dictionary<(Namespaces, string), RuleTypes> s_ruleTypes = new()
        {
            [(Namespaces.Welneria, "ObjectInZone")] = RuleTypes.RuleEngine_ObjectInZone_KeyPoint,
            [(Namespaces.Welneria, "WrongWayZone")] = RuleTypes.RuleEngine_WrongWayZone,
            [(Namespaces.Welneria, "ObjectLineCounter")] = RuleTypes.RuleEngine_ObjectLineCounter,

            [(Namespaces.Tavg, "SmartMotion")] = RuleTypes.Unity_SmartMotion,
            [(Namespaces.Tavg, "CrowdGrowthAnomaly")] = RuleTypes.Unity_CrowdGrowthAnomaly,
            [(Namespaces.Tavg, "CrowdSizeAnomaly")] = RuleTypes.Unity_CrowdSizeAnomaly,
            [(Namespaces.Tavg, "CrowdSizeThreshold")] = RuleTypes.Unity_CrowdSizeThreshold,
            [(Namespaces.Tavg, "RadiometricTemperatureChange")] = RuleTypes.Unity_RadiometricTemperatureChange,
            [(Namespaces.Tavg, "RadiometricTemperatureThreshold")] = RuleTypes.Unity_RadiometricThreshold,
            [(Namespaces.Tavg, "ObjectCrosses")] = RuleTypes.Unity_Crossing_ObjectCrosses,
            [(Namespaces.Tavg, "ObjectEnters")] = RuleTypes.Unity_Crossing_ObjectEnters,
            [(Namespaces.Tavg, "ObjectLeaves")] = RuleTypes.Unity_Crossing_ObjectLeaves,
            [(Namespaces.Tavg, "ObjectLoitering")] = RuleTypes.Unity_Crossing_ObjectLoitering,
            [(Namespaces.Tavg, "ObjectNotPresent")] = RuleTypes.Unity_Crossing_ObjectNotPresent,
            [(Namespaces.Tavg, "ObjectPresentRepeated")] = RuleTypes.Unity_Crossing_ObjectPresentRepeated,
            [(Namespaces.Tavg, "ObjectPresent")] = RuleTypes.Unity_Crossing_ObjectPresent,
            [(Namespaces.Tavg, "ObjectsInAreaAutotrack")] = RuleTypes.Unity_Crossing_ObjectsInAreaAutoTrack,
            [(Namespaces.Tavg, "ObjectStops")] = RuleTypes.Unity_Crossing_ObjectStops,
            [(Namespaces.Tavg, "ProhibitedDirection")] = RuleTypes.Unity_Crossing_ProhibitedDirection,

            [(Namespaces.PelravelAna10, "AudioDetector")] = RuleTypes.Unity_AudioDetector,

            [(Namespaces.PelravelAnaVid10, "ObjectInZone")] = RuleTypes.Unity_Crossing2_ObjectPresent,
            [(Namespaces.PelravelAnaVid10, "ObjectsInZone")] = RuleTypes.Unity_Crossing2_ObjectPresent,
            [(Namespaces.PelravelAnaVid10, "ObjectMovingInZone")] = RuleTypes.Unity_Crossing2_ObjectPresentRepeated,
            [(Namespaces.PelravelAnaVid10, "ObjectsNotInZone")] = RuleTypes.Unity_Crossing2_ObjectNotPresent,
            [(Namespaces.PelravelAnaVid10, "ObjectLoiteringInZone")] = RuleTypes.Unity_Crossing2_ObjectLoitering,
            [(Namespaces.PelravelAnaVid10, "ObjectCrossesLine")] = RuleTypes.Unity_Crossing2_ObjectCrosses,
            [(Namespaces.PelravelAnaVid10, "ObjectsCrossLine")] = RuleTypes.Unity_Crossing2_ObjectCrossesMultipleSegments,
            [(Namespaces.PelravelAnaVid10, "ObjectEntersZone")] = RuleTypes.Unity_Crossing2_ObjectEnters,
            [(Namespaces.PelravelAnaVid10, "ObjectsEnterZone")] = RuleTypes.Unity_Crossing2_ObjectEntersDirection,
            [(Namespaces.PelravelAnaVid10, "ObjectLeavesZone")] = RuleTypes.Unity_Crossing2_ObjectLeaves,
            [(Namespaces.PelravelAnaVid10, "ObjectsLeaveZone")] = RuleTypes.Unity_Crossing2_ObjectLeavesDirection,
            [(Namespaces.PelravelAnaVid10, "ObjectStopsInZone")] = RuleTypes.Unity_Crossing2_ObjectStops,
            [(Namespaces.PelravelAnaVid10, "ObjectMovingDirectionInZone")] = RuleTypes.Unity_Crossing2_ProhibitedDirection,
            [(Namespaces.PelravelAnaVid10, "ObjectAbandonedInZone")] = RuleTypes.Unity_Crossing2_ObjectAbandoned,
            [(Namespaces.PelravelAnaVid10, "ObjectRemovedFromZone")] = RuleTypes.Unity_Crossing2_ObjectRemoved,
        };

        /// <summary>
        /// Both fields may be set at once through the setters; FQRTN then reads only the configured
        /// rule.
        /// </summary>
        private Config _rule;
        private ConfigDescription _supportedRule;

        /// <summary>
        /// Init runs at once, so Namespace and RuleType are ready as soon as the object exists.
        /// </summary>
        public RuleInfo(ConfigDescription supportedRule)
        {
            _supportedRule = supportedRule;
            Init();
        }

        public RuleInfo(Config rule)
        {
            _rule = rule;
            Init();
        }

        /// <summary>
        /// Leaves both fields null and skips Init, so Namespace and RuleType stay Unknown until a
        /// setter runs.
        /// </summary>
        protected RuleInfo()
        {
        }

        public virtual ConfigDescription SupportedRule
        {
            get => _supportedRule;
            // Assigning reruns Init, so the cached Namespace and RuleType follow the new value;
            // while Rule is non-null, a new SupportedRule leaves them as they were.
            set
            {
                _supportedRule = value;
                Init();
            }
        }

        public virtual Config Rule
        {
            get => _rule;
            set
            {
                _rule = value;
                Init();
            }
        }

        /// <summary>
        /// FQRTN picks the configured rule whenever IsRule is true, whether or not a supported rule
        /// is also set.
        /// </summary>
        public virtual bool IsSupportedRule => SupportedRule != null;

        public virtual bool IsRule => Rule != null;

        /// <summary>
        /// The fully qualified rule type name: the configured rule's type, else the supported rule's name.
        /// </summary>
        public XmlQualifiedName FQRTN => IsRule ? Rule.Type : SupportedRule?.Name;

        public XmlQualifiedName XmlRuleType => FQRTN;

        /// <summary>
        /// Namespace and RuleType are left out of XML serialization and have private setters; their
        /// values come only from Init.
        /// </summary>
        [XmlIgnore]
        public virtual Namespaces Namespace { get; private set; }

        [XmlIgnore]
        public virtual RuleTypes RuleType { get; private set; }

        /// <summary>
        /// ONVIF and Pelravel namespaces fall to Unknown, and AirCommand is never returned here.
        /// Aliases need no cases of their own because they share a listed value.
        /// </summary>
        public FirmwareBase FirmwareBase => Namespace switch
        {
            Namespaces.Welneria => FirmwareBase.Welneria,
            Namespaces.Tavg or Namespaces.PelravelAna10 or Namespaces.PelravelAnaVid10 => FirmwareBase.Unity,
            _ => FirmwareBase.Unknown
        };

        /// <summary>
        /// Reads <see cref="Namespace"/> and <see cref="RuleType"/> from <see cref="FQRTN"/>.
        /// </summary>
        protected virtual void Init()
        {
            // FQRTN is read once so both parses see the same name; a null name leaves both results
            // Unknown.
            XmlQualifiedName fqrtn = FQRTN;
            Namespace = ParseNamespace(fqrtn?.Namespace);
            // The namespace is parsed first because the rule type lookup is keyed on it.
            RuleType = ParseRuleType(Namespace, fqrtn?.Name);
        }

        private static Namespaces ParseNamespace(string ns)
        {
            if (ns == null)
                return Namespaces.Unknown;

            if (s_namespaces.TryGetValue(ns, out Namespaces known))
                return known;

            // Vendor namespaces must be absolute URIs, and only the path counts, with trailing
            // slashes trimmed. A URI with any host and the path /onvif/analytics/video/ gives
            // PelravelAnaVid10, while /onvif/analytics/video/x gives Unknown. Matching is exact,
            // so /onvif/analytics does not take in the longer paths.
            return Uri.TryCreate(ns, UriKind.Absolute, out Uri uri) && s_vendorPaths.TryGetValue(uri.AbsolutePath.TrimEnd('/'), out Namespaces vendor)
                ? vendor
                : Namespaces.Unknown;
        }

        private static RuleTypes ParseRuleType(Namespaces ns, string name)
        {
            if (name == null)
                return RuleTypes.Unknown;

            // Pairs missing from s_ruleTypes fall back to the enum names only under the ONVIF and
            // Pelravel namespaces. Enum.IsDefined on the string rejects numeric text such as "5",
            // which Enum.TryParse alone would accept, and both checks are case-sensitive. Under
            // any other namespace an unmapped name gives Unknown.
            if (s_ruleTypes.TryGetValue((ns, name), out RuleTypes known))
                return known;

            // Other engines name their types plainly, e.g. tt:CountAggregation.
            return ns is Namespaces.ONVIF or Namespaces.Pelravel && Enum.TryParse(name, out RuleTypes plain) && Enum.IsDefined(typeof(RuleTypes), name)
                ? plain
                : RuleTypes.Unknown;
        }
    }
}
