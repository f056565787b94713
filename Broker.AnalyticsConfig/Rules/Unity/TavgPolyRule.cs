/*
 * Represents one camera analytics rule from the Tavg family, acting as both the rule and its only
 * item. The constructor builds the capabilities from the camera args, hands the rule parser a lazy
 * view of the poly capability's current rule, and creates the proxy and the nested manager. The
 * manager's GetModel reads region, beam, area and spot parameters through the parser and turns
 * them into overlay shapes moved from the camera's bounds into the overlay model's bounds. Update
 * copies the parser's values into the proxy, sends the rule through Args.Onvif, then keeps or
 * reverts the capability's current rule. The parser, proxy and logger live in private fields the
 * manager reads through its parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules.Types;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity.Types;
using Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using Broker.AnalyticsConfig.Rules.Unity.Types.RuleProxy;
using Broker.AnalyticsConfig.Services.RuleParser;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Const = Broker.AnalyticsConfig.Rules.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity
{
    /// <summary>
    /// Implements both interfaces on one object, so GetItems and ParentRule both return this
    /// instance and the rule has exactly one item.
    /// </summary>
    internal class TavgPolyRule:
        IRule, IRuleItem
    {
        #region Private Fields

        /// <summary>
        /// Shared with the nested manager through its Logger property.
        /// </summary>
        private readonly ILogPipeService<TavgPolyRule> _logger;
        /// <summary>
        /// Comes from Resolve in the constructor. The constructor and Update set its PolyRule, and
        /// every parameter read goes through it.
        /// </summary>
        private readonly IRuleParserService _ruleParser;
        /// <summary>
        /// Built from Args.RuleInfo. PopulateRuleInfo writes parameter values into it before Update
        /// sends Args.RuleInfo to the device.
        /// </summary>
        private readonly TavgRuleProxy _tavgRuleProxy;

        #endregion

        /// <summary>
        /// Order matters here. Capabilities must exist before the parser's Lazy is first read, and
        /// GetPresetToken reads that Lazy. The manager receives this instance before PtzPreset and
        /// RuleType are set. GetRuleType needs only Args.
        /// </summary>
        public TavgPolyRule(CameraRuleArgs args)
        {
            _logger = Broker.Common.Types.Utilities.CreateLogger<TavgPolyRule>();
            _ruleParser = Broker.Common.Types.Utilities.Resolve<IRuleParserService>();

            Args = args;
            
            Capabilities = new SupportedCapabilities
            {
                PolyCapability = new PolyCapability(Args),
                OnvifRuleCapability = new OnvifRuleCapability(Args)
            };

            // The Lazy defers reading CurrentRule until the parser first asks for it. The `as`
            // cast gives null when the current rule is not a NamedPolyRule.
            _ruleParser.PolyRule = new Lazy<NamedPolyRule>(() =>  Capabilities.PolyCapability.CurrentRule as NamedPolyRule);

            _tavgRuleProxy = new TavgRuleProxy(Args.RuleInfo);

            Manager = new TavgPolyRuleManager(this);

            // Read once here and never refreshed. It is null when GetPresetToken returns null.
            PtzPreset = _ruleParser.GetPresetToken()?.Value;

            // Computed once from FQRTN. GetClassFilter, GetModel and PopulateRuleInfo all branch
            // on this value.
            RuleType = GetRuleType();
        }

        #region capabilities

        #region IRule

        public AnalyticRuleType RuleType { get; }

        #endregion

        #region ICameraRule
        public CameraRuleArgs Args { get; }
        public virtual string PtzPreset { get; }
        public virtual System.Xml.XmlQualifiedName FQRTN => Args.RuleInfo.FQRTN;
        /// <summary>
        /// Reads the same value as Name at call time, with its own placeholder when RuleInfo.Rule
        /// is null.
        /// </summary>
        public virtual string OriginalName => Args.RuleInfo.Rule?.Name ?? "OriginalName";
        public virtual System.Windows.Rect MaxBounds => Args.MaxBounds;
        /// <summary>
        /// A single-element collection holding this rule, matching IRuleItem.
        /// </summary>
        public virtual IReadOnlyList<IRuleItem> GetItems() => [this];

        public virtual IRuleManager Manager { get; }
        
        /// <summary>
        /// The protected setter lets a subclass replace the capabilities after construction.
        /// </summary>
        public virtual SupportedCapabilities Capabilities { get; protected set; }

        #endregion

        #region IRuleItem

        public virtual IRule ParentRule => this;
        public virtual string AnalyticName => GetFriendlyName();
        /// <summary>
        /// Always empty, since this rule is its only item.
        /// </summary>
        public virtual string Id => string.Empty;
        /// <summary>
        /// IsEnabled, CanDeleteRule and ClassFilter are recomputed from the current rule on every
        /// read. None of them is cached.
        /// </summary>
        public virtual bool IsEnabled => GetIsEnabled();
        public virtual bool CanDeleteRule => GetCanDeleteRule();
        public virtual ClassFilters ClassFilter => GetClassFilter();
        /// <summary>
        /// Update captures this value before PopulateRuleInfo renames RuleInfo.Rule. Delete sends
        /// it as the rule identifier.
        /// </summary>
        public virtual string Name => Args.RuleInfo.Rule?.Name ?? "Name";

        #endregion

        #endregion

        #region misc

        /// <summary>
        /// Compares FQRTN with each known constant in turn and returns the first match. Each result
        /// combines one specific flag with Tavg, so callers can test either flag with HasFlag. For
        /// example, XqnTavgObjectStops gives ObjectStops | Tavg. An unmatched name gives Unknown
        /// without the Tavg flag, so GetModel returns an empty model and PopulateRuleInfo does
        /// nothing.
        /// </summary>
        private AnalyticRuleType GetRuleType()
        {
            var fqrtn = Args.RuleInfo.FQRTN;
            
            if (fqrtn == Const.XqnTavgObjectEnters) return AnalyticRuleType.ObjectEnters | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectLeaves) return AnalyticRuleType.ObjectLeaves | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectLoitering) return AnalyticRuleType.ObjectLoitering | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectNotPresent) return AnalyticRuleType.ObjectNotPresent | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectPresentRepeated) return AnalyticRuleType.ObjectPresentRepeated | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectPresent) return AnalyticRuleType.ObjectPresent | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectStops) return AnalyticRuleType.ObjectStops | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgSmartMotion) return AnalyticRuleType.SmartMotion | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectsTooClose) return AnalyticRuleType.ObjectsTooClose | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgCrowdSizeAnomaly) return AnalyticRuleType.CrowdSizeAnomaly | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgCrowdGrowthAnomaly) return AnalyticRuleType.CrowdGrowthAnomaly | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgCameraTampering) return AnalyticRuleType.CameraTampering | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgCrowdSizeThreshold) return AnalyticRuleType.CrowdSizeThreshold | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectCrosses) return AnalyticRuleType.ObjectCrosses | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgProhibitedDirection) return AnalyticRuleType.ProhibitedDirection | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgObjectsInAreaAutoTrack) return AnalyticRuleType.ObjectsInAreaAutotrack | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgRadiometricTemperatureChange) return AnalyticRuleType.RadiometricTemperatureChange | AnalyticRuleType.Tavg;
            if (fqrtn == Const.XqnTavgRadiometricTemperatureThreshold) return AnalyticRuleType.RadiometricTemperatureThreshold | AnalyticRuleType.Tavg;

            return AnalyticRuleType.Unknown;
        }

        /// <summary>
        /// Uses the same FQRTN order as GetRuleType but returns a localized title. An unmatched
        /// name falls through to the literal "default".
        /// </summary>
        private string GetFriendlyName()
        {
            var fqrtn = Args.RuleInfo.FQRTN;

            if (fqrtn == Const.XqnTavgObjectEnters) return Resources.Languages.Strings.ObjectsEnterAreaTitle;
            if (fqrtn == Const.XqnTavgObjectLeaves) return Resources.Languages.Strings.ObjectsLeaveAreaTitle;
            if (fqrtn == Const.XqnTavgObjectLoitering) return Resources.Languages.Strings.ObjectLoiteringTitle;
            if (fqrtn == Const.XqnTavgObjectNotPresent) return Resources.Languages.Strings.ObjectNotPresentInAreaTitle;
            if (fqrtn == Const.XqnTavgObjectPresentRepeated) return Resources.Languages.Strings.ObjectAppearsOrEntersAreaTitle;
            if (fqrtn == Const.XqnTavgObjectPresent) return Resources.Languages.Strings.ObjectsInAreaTitle;
            if (fqrtn == Const.XqnTavgObjectStops) return Resources.Languages.Strings.ObjectStopsInAreaTitle;
            if (fqrtn == Const.XqnTavgSmartMotion) return Resources.Languages.Strings.SmartMotionTitle;
            if (fqrtn == Const.XqnTavgObjectsTooClose) return Resources.Languages.Strings.ObjectsTooCloseTitle;
            if (fqrtn == Const.XqnTavgCrowdSizeAnomaly) return Resources.Languages.Strings.UnusualCrowdSizeTitle;
            if (fqrtn == Const.XqnTavgCrowdGrowthAnomaly) return Resources.Languages.Strings.UnusualCrowdGrowthTitle;
            if (fqrtn == Const.XqnTavgCameraTampering) return Resources.Languages.Strings.CameraTamperingTitle;
            if (fqrtn == Const.XqnTavgCrowdSizeThreshold) return Resources.Languages.Strings.CrowdSizeTitle;
            if (fqrtn == Const.XqnTavgObjectCrosses) return Resources.Languages.Strings.ObjectsCrossingBeamTitle;
            if (fqrtn == Const.XqnTavgProhibitedDirection) return Resources.Languages.Strings.DirectionViolatedTitle;
            if (fqrtn == Const.XqnTavgObjectsInAreaAutoTrack) return Resources.Languages.Strings.ObjectsInAreaAutoTrackTitle;
            if (fqrtn == Const.XqnTavgRadiometricTemperatureChange) return Resources.Languages.Strings.RadiometricTemperatureChangeTitle;
            if (fqrtn == Const.XqnTavgRadiometricTemperatureThreshold) return Resources.Languages.Strings.RadiometricTemperatureThresholdTitle;

            return "default";
        }

        /// <summary>
        /// Resolves the filter in three tiers. An explicit class-filter parameter comes first. Next
        /// is the object type, converted to UInt16, so its value must fit the 0–65535 range. Last
        /// is a default taken from the rule type. Without a poly capability the result is Unknown.
        /// </summary>
        private ClassFilters GetClassFilter()
        {
            if (!Capabilities.HasPolyCapability) return ClassFilters.Unknown;

            var classFilterParameter = _ruleParser.GetClassFilter();
            if(classFilterParameter.IsValid()) return classFilterParameter.Value.GetClassFilter();

            var objectTypeParameter = _ruleParser.GetObjectType();
            if(objectTypeParameter.IsValid() && objectTypeParameter.Value.HasValue) return Convert.ToUInt16(objectTypeParameter.Value.Value).GetClassFilter();

            // Matches the whole combined value, which works because GetRuleType always pairs one
            // specific flag with Tavg. Only tampering and the two radiometric types get a default
            // filter.
            return RuleType switch
            {
                AnalyticRuleType.CameraTampering | AnalyticRuleType.Tavg => ClassFilters.Tamper,
                AnalyticRuleType.RadiometricTemperatureChange | AnalyticRuleType.Tavg => ClassFilters.Temperature,
                AnalyticRuleType.RadiometricTemperatureThreshold | AnalyticRuleType.Tavg => ClassFilters.Temperature,
                _ => ClassFilters.Unknown
            };
        }

        /// <summary>
        /// Looks up a parameter named exactly "Enabled" on the current rule. The `as` cast gives
        /// null when that parameter is not a BooleanParameter. A missing capability, an invalid
        /// rule, a missing parameter or a null value each give false.
        /// </summary>
        private bool GetIsEnabled()
        {
            if(!Capabilities.HasPolyCapability) return false;
            if(!Capabilities.PolyCapability.CurrentRule.IsValid()) return false;

            var parameter = Capabilities.PolyCapability.CurrentRule.Parameters.FirstOrDefault(x => x.Name == "Enabled") as BooleanParameter;
            if(!parameter.IsValid() || parameter.Value == null) return false;
            return parameter.Value.Value;
        }
        
        /// <summary>
        /// A rule marked Fixed cannot be deleted. A missing capability or an invalid current rule
        /// also reports false.
        /// </summary>
        private bool GetCanDeleteRule()
        {
            if(!Capabilities.HasPolyCapability) return false;
            if(!Capabilities.PolyCapability.CurrentRule.IsValid()) return false;
            return !Capabilities.PolyCapability.CurrentRule.Fixed;
        }
        
        #endregion
        #region rule manager
        
        /// <summary>
        /// Nested so it can read the parent's private parser, proxy and logger without exposing
        /// them.
        /// </summary>
        private class TavgPolyRuleManager: 
            IRuleManager
        {
            private readonly TavgPolyRule _parent;

            public TavgPolyRuleManager(TavgPolyRule parent)
            {
                _parent = parent;
            }

            #region Properties
            protected ILogPipeService Logger => _parent._logger;
            #endregion

            #region Interface Implementations
            #region IRuleManager
            /// <summary>
            /// Builds overlays in a fixed order: the region of interest, then the beam, then the
            /// area of interest. Some beam and area checks return early, which drops everything
            /// after them. The method awaits nothing real, so the returned task is already
            /// complete.
            /// </summary>
            public virtual async Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                await Task.CompletedTask;
                // Starts from an empty Rect. Every early return hands back whatever has been added
                // so far.
                var model = new IxsarioModel(new Rect());
                if (!_parent.Capabilities.HasPolyCapability) return model;
                if (!_parent.RuleType.HasFlag(AnalyticRuleType.Tavg)) return model;
                // Tampering has no geometry, so a single empty region stands in and the method
                // stops there.
                if (_parent.RuleType.HasFlag(AnalyticRuleType.CameraTampering))
                {
                    model.Regions.Add(RegionOverlay.Empty);
                    return model;
                }
                
                var roiParameter = _parent._ruleParser.GetRoi();
                // The null-conditional yields null for a missing parameter, and comparing with
                // true treats that as false.
                if(roiParameter?.Value.IsValid() == true)
                {
                    var polygonPoints = roiParameter.Value.GetZone();
                    var polygonExclusionZones = roiParameter.Value.GetExclusionZones();
                    // Moves the zone from the camera's MaxBounds coordinate space into the overlay
                    // model's MaxBounds space. Every overlay point below goes through the same
                    // mapping.
                    var points = polygonPoints.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds);

                    var prohibitedAngle = roiParameter.Value.GetProhibitedAngle();
                    // A prohibited angle turns the zone into a counterflow overlay instead of a
                    // region, so one ROI never produces both.
                    if (prohibitedAngle.HasValue)
                    {
                        // The device angle is converted for the overlay. For example, -90 becomes
                        // 90, 90 becomes 270 and 0 stays 0.
                        model.Counterflows.Add(new CounterflowOverlay(points, ToCounterflowAngle(prohibitedAngle.Value), _parent.ClassFilter.GetClassTypes()));
                    }
                    else
                    {
                        model.Regions.Add(new RegionOverlay(points, _parent.ClassFilter.GetClassTypes()));    
                    }

                    // Exclusion zones are added whichever main overlay was chosen. The loop reuses
                    // the points variable.
                    foreach (var exRegion in polygonExclusionZones)
                    {
                        points = exRegion.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds);
                        model.ExRegions.Add(new ExRegionOverlay(points));
                    }
                }
                
                var beamParameter = _parent._ruleParser.GetBeam();
                if(beamParameter?.Value.IsValid() == true)
                {
                    var onvifPoints = beamParameter.Value.GetPoints();
                    // A beam needs exactly two points. Any other count returns at once, so the
                    // area and spot overlays are skipped too.
                    if (onvifPoints.Count != 2) return model;

                    // A null direction adds no beam but lets the method continue to the area
                    // section.
                    var directional = OnvifBeamExtensions.IsDirectional(beamParameter.Value);
                    if (directional.HasValue)
                    {
                        var points = onvifPoints.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds);
                        
                        // Swaps the ends, so the overlay's start is the device's second point.
                        var (item1, item2) = ToBeamStartEnd(points[0], points[1]);
                        var start = item1;
                        var end = item2;
                        
                        model.Beams.Add(new BeamOverlay(start, end, directional.Value.GetBeamDirection(), _parent.ClassFilter.GetClassTypes()));
                    }
                }
                
                var areaParameter = _parent._ruleParser.GetAoi();
                if(areaParameter?.Value.IsValid() == true)
                {
                    var points = areaParameter.Value.GetZone();
                    // An empty area returns immediately, skipping the spot as well.
                    if (!points.Any()) return model;

                    var spotPointParameter = _parent._ruleParser.GetSpotPoint();
                    var spotPoint = spotPointParameter?.Value?.GetSpotPoint();
                    // Without a spot parameter the spot defaults to the centre of the camera
                    // bounds before transformation. For example, bounds of 1920×1080 give (960,
                    // 540).
                    if (!spotPoint.HasValue)
                    {
                        var size = _parent.MaxBounds;
                        spotPoint = new Point(size.Width / 2, size.Height / 2);
                    }

                    var measurementModeParameter = _parent._ruleParser.GetMeasurementMode();
                    // Without a usable measurement mode, neither the area nor the spot is shown.
                    if (!measurementModeParameter.IsValid() || measurementModeParameter.Value == null) return model;

                    // When editing (displayOnly false), both the area and the spot are added. In
                    // display-only mode, mode 1 shows only the area, mode 0 only the spot, and any
                    // other value shows neither.
                    if (!displayOnly || measurementModeParameter.Value.Value == 1)
                    {
                        // The area is limited to four vertices and its points cannot be deleted.
                        model.Regions.Add(new RegionOverlay(points.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds), _parent.ClassFilter.GetClassTypes())
                        {
                            Capabilities = { MaxVertices = 4, CanDeletePoints = false }
                        });
                    }
                    
                    if (!displayOnly || measurementModeParameter.Value.Value == 0)
                    {
                        // Wraps the single spot in a list so it can reuse TransformPoints, then
                        // takes the one mapped point.
                        model.Spots.Add(new SpotOverlay(new List<Point> { spotPoint.Value }.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds).FirstOrDefault()));
                    }
                }
                
                return model;
            }
            
            /// <summary>
            /// The values sent come from the parser, that is, the capability's current rule. The
            /// overlay model is only checked for validity.
            /// </summary>
            public virtual async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var outcome = new Outcome();

                if (!ixsarioModel.IsValid())
                {
                    outcome.Error = "IxsarioModel is not valid";
                    Logger.LogError(outcome.Error);
                    return outcome;
                }

                // Captured before PopulateRuleInfo overwrites RuleInfo.Rule.Name with the poly
                // rule's name. This lets the device locate the rule under its old name when it is
                // being renamed.
                var originalRuleName = _parent.Name;

                PopulateRuleInfo(ixsarioModel);

                // Replaces the local outcome with the device's result. Adding passes a null
                // original name.
                outcome = await _parent.Args.Onvif.UpdateRule(_parent.Args.RuleInfo, adding ? null : originalRuleName);
                if (outcome.Success)
                {
                    // On success the edited rule becomes the new baseline for later reverts.
                    _parent.Capabilities.PolyCapability.SaveCurrentRuleAsOriginal();
                }
                else
                {
                    // On failure the current rule goes back to the baseline. A fresh Lazy makes
                    // the parser re-read CurrentRule instead of reusing a value cached by the old
                    // one. Repopulating then brings RuleInfo back in line with the reverted rule.
                    _parent.Capabilities.PolyCapability.RevertCurrentRuleToOriginal();
                    _parent._ruleParser.PolyRule = new Lazy<NamedPolyRule>(() => _parent.Capabilities.PolyCapability.CurrentRule as NamedPolyRule);
                    PopulateRuleInfo(ixsarioModel);
                }

                return outcome;
            }
            
            /// <summary>
            /// Deletes by the current Name. On failure it logs the name and returns false.
            /// </summary>
            public virtual async Task<bool> Delete()
            {
                var success = await _parent.Args.Onvif.DeleteRule(_parent.Name);
                if (!success) Logger.LogError("Failed to delete the rule: " + _parent.Name);
                return success;
            }

            /// <summary>
            /// Each guard leaves RuleInfo untouched when it fails. Past them, each value is copied
            /// only when the parameter is valid and has a value, so skipped values keep whatever
            /// the proxy already held.
            /// </summary>
            protected virtual void PopulateRuleInfo(IxsarioModel ixsarioModel)
            {
                if (!ixsarioModel.IsValid()) return;
                if (!_parent.Capabilities.HasPolyCapability) return;
                if (!_parent._tavgRuleProxy.IsValid()) return;
                if (_parent.Capabilities.PolyCapability.CurrentRule is not NamedPolyRule polyRule) return;
                if (!_parent.RuleType.HasFlag(AnalyticRuleType.Tavg)) return;
                
                // The device rule takes the poly rule's current name, which may differ from the
                // originalRuleName that Update captured.
                _parent.Args.RuleInfo.Rule.Name = polyRule.Name;
                
                var classFilterParameter = _parent._ruleParser.GetClassFilter();
                if(classFilterParameter.IsValid()) _parent._tavgRuleProxy.SetClassFilter(classFilterParameter.Value.GetClassFilter());
                
                var enabledParameter = _parent._ruleParser.GetEnabled();
                if(enabledParameter.IsValid()) { if (enabledParameter.Value != null) _parent._tavgRuleProxy.SetEnabled(enabledParameter.Value.Value); }
                
                var trackWithLinkedPTZParameter = _parent._ruleParser.GetTrackWithLinkedPtz();
                if(trackWithLinkedPTZParameter.IsValid()) { if (trackWithLinkedPTZParameter.Value != null) _parent._tavgRuleProxy.SetTrackWithLinkedPtz(trackWithLinkedPTZParameter.Value.Value); }
                
                var sensitivityParameter = _parent._ruleParser.GetSensitivity();
                if(sensitivityParameter.IsValid()) { if (sensitivityParameter.Value != null) _parent._tavgRuleProxy.SetSensitivity(sensitivityParameter.Value.Value); }

                var objectTypeParameter = _parent._ruleParser.GetObjectType();
                if (objectTypeParameter.IsValid()) { if (objectTypeParameter.Value != null) _parent._tavgRuleProxy.SetObjectType(objectTypeParameter.Value.Value); }
                
                var minObjectCountParameter = _parent._ruleParser.GetMinimumObjectCount();
                if(minObjectCountParameter.IsValid()) { if (minObjectCountParameter.Value != null) _parent._tavgRuleProxy.SetMinimumObjectCount(minObjectCountParameter.Value.Value); }
                
                var durationParameter = _parent._ruleParser.GetDuration();
                if(durationParameter.IsValid()) { if (durationParameter.Value != null) _parent._tavgRuleProxy.SetDuration(durationParameter.Value.Value); }
                
                var timeoutParameter = _parent._ruleParser.GetTimeout();
                if(timeoutParameter.IsValid()) { if (timeoutParameter.Value != null) _parent._tavgRuleProxy.SetTimeout(timeoutParameter.Value.Value); }

                var presetTokenParameter = _parent._ruleParser.GetPresetToken();
                if (presetTokenParameter.IsValid())
                {
                    // An empty token is passed through explicitly, in addition to values that pass
                    // IsValid.
                    if (presetTokenParameter.Value.IsValid() || presetTokenParameter.Value == String.Empty) _parent._tavgRuleProxy.SetPresetToken(presetTokenParameter.Value);
                }
                
                var maxObjectCountParameter = _parent._ruleParser.GetMaximumObjectCount();
                if (maxObjectCountParameter.IsValid()) { if (maxObjectCountParameter.Value != null) _parent._tavgRuleProxy.SetMaximumObjectCount(maxObjectCountParameter.Value.Value); }
                
                var distanceParameter = _parent._ruleParser.GetDistance();
                if(distanceParameter.IsValid()) { if (distanceParameter.Value != null) _parent._tavgRuleProxy.SetDistance(distanceParameter.Value.Value); }

                var maxEventCountParameter = _parent._ruleParser.GetMaximumEventCount();
                if (maxEventCountParameter.IsValid()) { if(maxEventCountParameter.Value != null) _parent._tavgRuleProxy.SetMaximumEventCount(maxEventCountParameter.Value.Value); }
                
                var directionParameter = _parent._ruleParser.GetDirectionOfChange();
                // The raw numeric value is cast straight to the enum. The same pattern applies to
                // box temperature type, measurement mode and threshold type below.
                if (directionParameter.IsValid()) { if (directionParameter.Value != null) _parent._tavgRuleProxy.SetDirectionOfChange((DirectionsOfChange)directionParameter.Value.Value); }
                
                var temperatureChangeParameter = _parent._ruleParser.GetTemperatureChange();
                if (temperatureChangeParameter.IsValid()) { if (temperatureChangeParameter.Value != null) _parent._tavgRuleProxy.SetTemperatureChange(temperatureChangeParameter.Value.Value); }

                var minDurationParameter = _parent._ruleParser.GetMinDuration();
                if (minDurationParameter.IsValid()) { if (minDurationParameter.Value != null) _parent._tavgRuleProxy.SetMinDuration(minDurationParameter.Value.Value); }
                
                var boxTemperatureTypeParameter = _parent._ruleParser.GetBoxTemperatureType();
                if (boxTemperatureTypeParameter.IsValid()) { if (boxTemperatureTypeParameter.Value != null) _parent._tavgRuleProxy.SetBoxTemperatureType((BoxTemperatureTypes)boxTemperatureTypeParameter.Value.Value); }

                var minMaxStartingValueEnabledParameter = _parent._ruleParser.GetMinMaxStartingValueEnabled();
                if (minMaxStartingValueEnabledParameter.IsValid()) { if (minMaxStartingValueEnabledParameter.Value != null) _parent._tavgRuleProxy.SetMinMaxStartingValueEnabled(minMaxStartingValueEnabledParameter.Value.Value); }

                var minMaxStartingValueParameter = _parent._ruleParser.GetMinMaxStartingValue();
                if (minMaxStartingValueParameter.IsValid()) { if (minMaxStartingValueParameter.Value != null) _parent._tavgRuleProxy.SetMinMaxStartingValue(minMaxStartingValueParameter.Value.Value); }
                
                var measurementModeParameter = _parent._ruleParser.GetMeasurementMode();
                if (measurementModeParameter.IsValid()) { if (measurementModeParameter.Value != null) _parent._tavgRuleProxy.SetMeasurementMode((MeasurementModes)measurementModeParameter.Value.Value); }
                
                var hysteresisParameter = _parent._ruleParser.GetHysteresis();
                if (hysteresisParameter.IsValid()) { if (hysteresisParameter.Value != null) _parent._tavgRuleProxy.SetHysteresis(hysteresisParameter.Value.Value); }
                
                var maxTimeToIgnoreParameter = _parent._ruleParser.GetMaxTimeToIgnore();
                if (maxTimeToIgnoreParameter.IsValid()) { if (maxTimeToIgnoreParameter.Value != null) _parent._tavgRuleProxy.SetMaxTimeToIgnore(maxTimeToIgnoreParameter.Value.Value); }
                
                var minUpdateThrottleParameter = _parent._ruleParser.GetMinUpdateThrottle();
                if (minUpdateThrottleParameter.IsValid()) { if (minUpdateThrottleParameter.Value != null) _parent._tavgRuleProxy.SetMinUpdateThrottle(minUpdateThrottleParameter.Value.Value); }
                
                var temperatureParameter = _parent._ruleParser.GetTemperature();
                if (temperatureParameter.IsValid()) { if (temperatureParameter.Value != null) _parent._tavgRuleProxy.SetTemperature(temperatureParameter.Value.Value); }
                
                var thresholdTypeParameter = _parent._ruleParser.GetThresholdType();
                if (thresholdTypeParameter.IsValid()) { if (thresholdTypeParameter.Value != null) _parent._tavgRuleProxy.SetThresholdType((ThresholdTypes)thresholdTypeParameter.Value.Value); }
                
                var matchRangeParameter = _parent._ruleParser.GetMatchRange();
                if (matchRangeParameter.IsValid()) { if (matchRangeParameter.Value != null) _parent._tavgRuleProxy.SetMatchRange(matchRangeParameter.Value.Value); }
                
                var significantTemperatureChangeAbsoluteParameter = _parent._ruleParser.GetSignificantTemperatureChangeAbsolute();
                if (significantTemperatureChangeAbsoluteParameter.IsValid()) { if (significantTemperatureChangeAbsoluteParameter.Value != null) _parent._tavgRuleProxy.SetSignificantTemperatureChangeAbsolute(significantTemperatureChangeAbsoluteParameter.Value.Value); }
                
                var significantPixelCountChangeAbsoluteParameter = _parent._ruleParser.GetSignificantPixelCountChangeAbsolute();
                if (significantPixelCountChangeAbsoluteParameter.IsValid()) { if (significantPixelCountChangeAbsoluteParameter.Value != null) _parent._tavgRuleProxy.SetSignificantPixelCountChangeAbsolute(significantPixelCountChangeAbsoluteParameter.Value.Value); }

                var significantTemperatureChangeParameter = _parent._ruleParser.GetSignificantTemperatureChange();
                if (significantTemperatureChangeParameter.IsValid()) { if (significantTemperatureChangeParameter.Value != null) _parent._tavgRuleProxy.SetSignificantTemperatureChange(significantTemperatureChangeParameter.Value.Value); }
                
                var significantPixelCountChangeParameter = _parent._ruleParser.GetSignificantPixelCountChange();
                if (significantPixelCountChangeParameter.IsValid()) { if (significantPixelCountChangeParameter.Value != null) _parent._tavgRuleProxy.SetSignificantPixelCountChange(significantPixelCountChangeParameter.Value.Value); }

                // Tampering stops after the scalar settings, so human attributes and all geometry
                // are left as they were.
                if (_parent.RuleType.HasFlag(AnalyticRuleType.CameraTampering)) return;
                
                var humanAttributesParameter = _parent._ruleParser.GetHumanAttributes();
                if (humanAttributesParameter?.Value.IsValid() == true) _parent._tavgRuleProxy.SetHumanAttributes(humanAttributesParameter.Value);

                var roiParameter = _parent._ruleParser.GetRoi();
                if (roiParameter?.Value.IsValid() == true)
                {
                    var polygonPoints = roiParameter.Value.GetZone();
                    var polygonExclusionZones = roiParameter.Value.GetExclusionZones();
                    
                    // The single ROI polygon is wrapped as a one-element list of zones alongside
                    // its exclusion zones.
                    _parent._tavgRuleProxy.SetZones([polygonPoints], polygonExclusionZones);
                    
                    var angle = roiParameter.Value.GetProhibitedAngle();
                    // Set only when present. When absent, the proxy keeps any angle it already
                    // had.
                    if(angle.HasValue) _parent._tavgRuleProxy.SetProhibitedAngle(angle.Value);
                }

                var beamParameter = _parent._ruleParser.GetBeam();
                if (beamParameter?.Value.IsValid() == true)
                {
                    // Direction and points are copied together from the same valid beam.
                    _parent._tavgRuleProxy.SetIsBeamDirectional(beamParameter.Value.IsDirectional);
                    _parent._tavgRuleProxy.SetBeamPoints(beamParameter.Value.GetPoints());
                }

                var aoiParameter = _parent._ruleParser.GetAoi();
                if (aoiParameter?.Value.IsValid() == true)
                {
                    _parent._tavgRuleProxy.SetAoi(aoiParameter.Value.GetZone());
                }

                var spotPointParameter = _parent._ruleParser.GetSpotPoint();
                // Both the parameter and the extracted point must be present before the proxy is
                // updated.
                if (spotPointParameter?.Value.IsValid() == true)
                {
                    var spotPoint = spotPointParameter.Value.GetSpotPoint();
                    if (spotPoint.HasValue) _parent._tavgRuleProxy.SetSpotPoint(spotPoint.Value);
                }
            }
            #endregion

            #endregion

            #region Helper methods
            
            /// <summary>
            /// Both helpers swap the ends, so each undoes the other. For example, device points (A,
            /// B) become overlay start B and end A.
            /// </summary>
            private static (Point Start, Point End) ToBeamStartEnd(Point start, Point end) => (end, start);
            private static (Point Start, Point End) FromBeamStartEnd(Point start, Point end) => (end, start);

            /// <summary>
            /// ToCounterflowAngle negates angles up to zero and maps positive ones to 360 minus the
            /// angle, so -45 becomes 45 and 30 becomes 330. FromCounterflowAngle reverses this: 330
            /// becomes 30 and 45 becomes -45. Both -180 and 180 map to 180, and 180 maps back to
            /// 180.
            /// </summary>
            private static short ToCounterflowAngle(short angle) => (short)(angle <= 0 ? angle * -1 : 360 - angle);
            private static short FromCounterflowAngle(short counterflowAngle) => (short)(counterflowAngle >= 180 ? 360 - counterflowAngle : counterflowAngle * -1);

            #endregion
        }

        #endregion
    }
}
