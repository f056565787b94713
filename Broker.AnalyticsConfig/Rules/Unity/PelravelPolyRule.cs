/*
 * Wraps one Pelravel camera analytics rule, either the audio detector or a video analytic, and
 * moves its data between three places: the parsed poly-rule parameters, the overlay model the
 * editor draws, and the device, reached through Args.Onvif. The constructor builds the
 * capabilities, points the shared rule parser at the capability's current rule, wraps
 * Args.RuleInfo in a proxy and creates the nested manager. The outer properties derive the rule's
 * type, title, class filter, enabled state and deletability from the fully qualified rule type
 * name and the current parameters. The manager reads parser values into an IxsarioModel in
 * GetModel. In Update it copies them into RuleInfo through the proxy and pushes the result,
 * reverting on failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using static Broker.AnalyticsConfig.Controls.Ixsario.Types.Primitives;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Rules.Types;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Rules.Unity.Types;
using Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Parameters;
using Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types;
using Broker.AnalyticsConfig.Rules.Unity.Types.RuleProxy;
using Broker.AnalyticsConfig.Services.RuleParser;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Const = Broker.AnalyticsConfig.Rules.Types.Const;

namespace Broker.AnalyticsConfig.Rules.Unity;

/// <summary>
/// Acts as both the rule and its single item: GetItems returns only this instance, ParentRule is
/// itself and Id is always empty.
/// </summary>
internal class PelravelPolyRule : IRule, IRuleItem
{
    
    readonly ILogPipeService<PelravelPolyRule>              _logger;
    /// <summary>
    /// Built over Args.RuleInfo, so every Set call made on it by PopulateRuleInfo changes the rule
    /// info that Update later sends to the device.
    /// </summary>
    readonly PelravelRuleProxy                              _pelravelRuleProxy;
    /// <summary>
    /// Each Get call on the parser reads from whatever Lazy was last assigned to its PolyRule; this
    /// class assigns it here in the constructor and again after a failed update.
    /// </summary>
    private readonly         IRuleParserService        _ruleParser;

    /// <summary>
    /// Order matters here. Capabilities must exist before the Lazy is evaluated and before the
    /// manager reads it, and the parser must have its PolyRule before GetPresetToken runs.
    /// </summary>
    public PelravelPolyRule(CameraRuleArgs args)
    {
        _logger                           = Utilities.CreateLogger<PelravelPolyRule>();
        _ruleParser                       = Utilities.Resolve<IRuleParserService>();
        Args                              = args;
        Capabilities                      = new SupportedCapabilities
                                            {
                                                PolyCapability       = new PolyCapability(Args),
                                                OnvifRuleCapability  = new OnvifRuleCapability(Args)
                                            };
        // The Lazy defers reading CurrentRule until the parser first needs it; if the current rule
        // is not a NamedPolyRule, the as-cast yields null.
        _ruleParser.PolyRule              = new Lazy<NamedPolyRule>(() => Capabilities.PolyCapability.CurrentRule as NamedPolyRule);
        _pelravelRuleProxy                     = new PelravelRuleProxy(Args.RuleInfo);
        Manager                           = new PolyRuleManager(this);
        // Read once at construction, so later changes to the preset token parameter do not change
        // PtzPreset; a null parser result gives a null preset.
        PtzPreset                         = _ruleParser.GetPresetToken()?.Value;
        RuleType                          = GetRuleType();
    }

    /// <summary>
    /// Computed once in the constructor from FQRTN and never recomputed.
    /// </summary>
    public AnalyticRuleType                 RuleType           { get; }
    public CameraRuleArgs                   Args               { get; }
    public virtual string                   PtzPreset          { get; }
    public virtual System.Xml.XmlQualifiedName             FQRTN              => Args.RuleInfo.FQRTN;
    /// <summary>
    /// Both OriginalName and Name read Rule.Name live, so both show the new name after
    /// PopulateRuleInfo overwrites it; the literal is returned only when Rule is null.
    /// </summary>
    public virtual string                   OriginalName       => Args.RuleInfo.Rule?.Name ?? "OriginalName";
    public virtual System.Windows.Rect                     MaxBounds          => Args.MaxBounds;
    public virtual IReadOnlyList<IRuleItem> GetItems()         => [this];
    public virtual IRuleManager             Manager            { get; }
    public virtual SupportedCapabilities    Capabilities       { get; protected set; }
    public virtual IRule                    ParentRule         => this;
    public virtual string                   AnalyticName       => GetFriendlyName();
    public virtual string                   Id                 => string.Empty;
    public virtual bool                     IsEnabled          => GetIsEnabled();
    public virtual bool                     CanDeleteRule      => GetCanDeleteRule();
    public virtual ClassFilters             ClassFilter        => GetClassFilter();
    public virtual string                   Name               => Args.RuleInfo.Rule?.Name ?? "Name";

    /// <summary>
    /// Maps the fully qualified rule type name to one specific flag combined with a family flag:
    /// PelravelAna for audio, PelravelAnaVid for video. For example, the tampering name yields
    /// Tampering | PelravelAnaVid, which the manager later tests with HasFlag.
    /// </summary>
    private AnalyticRuleType GetRuleType()
    {
        var fqrtn = Args.RuleInfo.FQRTN;
        if (fqrtn == Const.XqnPelravelAnaAudioDetector) return AnalyticRuleType.AudioDetector      | AnalyticRuleType.PelravelAna;
        if (fqrtn == Const.XqnPelravelAnaVidObjectRemovedFromZone) return AnalyticRuleType.ObjectRemovedFromZone | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectAbandonedInZone) return AnalyticRuleType.ObjectAbandonedInZone | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidTampering)             return AnalyticRuleType.Tampering             | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsEnterZone)      return AnalyticRuleType.ObjectsEnterZone      | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsLeaveZone)      return AnalyticRuleType.ObjectsLeaveZone      | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectLoiteringInZone) return AnalyticRuleType.ObjectLoiteringInZone | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsNotInZone)      return AnalyticRuleType.ObjectsNotInZone      | AnalyticRuleType.PelravelAnaVid;

        if (fqrtn == Const.XqnPelravelAnaVidObjectInZone)             return AnalyticRuleType.ObjectInZone             | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsInZone)            return AnalyticRuleType.ObjectsInZone            | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectStopsInZone)        return AnalyticRuleType.ObjectStopsInZone        | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectEntersZone)         return AnalyticRuleType.ObjectEntersZone         | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectLeavesZone)         return AnalyticRuleType.ObjectLeavesZone         | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectMovingDirectionInZone) return AnalyticRuleType.ObjectMovingDirectionInZone | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectMovingInZone) return AnalyticRuleType.ObjectMovingInZone | AnalyticRuleType.PelravelAnaVid;

        if (fqrtn == Const.XqnPelravelAnaVidObjectsTooCloseInZone) return AnalyticRuleType.ObjectsTooCloseInZone | AnalyticRuleType.PelravelAnaVid;

        if (fqrtn == Const.XqnPelravelAnaVidObjectsCrossLine) return AnalyticRuleType.ObjectsCrossLine | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidObjectCrossesLine) return AnalyticRuleType.ObjectCrossesLine | AnalyticRuleType.PelravelAnaVid;
        if (fqrtn == Const.XqnPelravelAnaVidTrackObjectInZone) return AnalyticRuleType.TrackObjectInZone | AnalyticRuleType.PelravelAnaVid;

        // Reached for any name not listed above; GetClassFilter's switch then falls through to its
        // default.
        return AnalyticRuleType.Unknown;
    }

    /// <summary>
    /// Checks the same names in the same order as GetRuleType and returns the matching localized
    /// title; keep both lists in step when adding a rule type.
    /// </summary>
    private string GetFriendlyName()
    {
        var fqrtn = Args.RuleInfo.FQRTN;
        if (fqrtn == Const.XqnPelravelAnaAudioDetector) return Resources.Languages.Strings.AudioDetectorTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectRemovedFromZone) return Resources.Languages.Strings.ObjectRemovedFromZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectAbandonedInZone) return Resources.Languages.Strings.ObjectAbandonedInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidTampering) return Resources.Languages.Strings.TamperingTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsEnterZone) return Resources.Languages.Strings.ObjectsEnterZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsLeaveZone) return Resources.Languages.Strings.ObjectsLeaveZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectLoiteringInZone) return Resources.Languages.Strings.ObjectLoiteringInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsNotInZone) return Resources.Languages.Strings.ObjectsNotInZoneTitle;

        if (fqrtn == Const.XqnPelravelAnaVidObjectInZone) return Resources.Languages.Strings.ObjectInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectsInZone) return Resources.Languages.Strings.ObjectsInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectStopsInZone) return Resources.Languages.Strings.ObjectStopsInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectEntersZone) return Resources.Languages.Strings.ObjectEntersZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectLeavesZone) return Resources.Languages.Strings.ObjectLeavesZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectMovingDirectionInZone) return Resources.Languages.Strings.ObjectMovingDirectionInZoneTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectMovingInZone) return Resources.Languages.Strings.ObjectMovingInZoneTitle;

        if (fqrtn == Const.XqnPelravelAnaVidObjectsTooCloseInZone) return Resources.Languages.Strings.ObjectsTooCloseInZoneTitle;

        if (fqrtn == Const.XqnPelravelAnaVidObjectsCrossLine) return Resources.Languages.Strings.ObjectsCrossLineTitle;
        if (fqrtn == Const.XqnPelravelAnaVidObjectCrossesLine) return Resources.Languages.Strings.ObjectCrossesLineTitle;
        if (fqrtn == Const.XqnPelravelAnaVidTrackObjectInZone) return Resources.Languages.Strings.TrackObjectInZoneTitle;

        // Unmatched names get this literal rather than a localized string.
        return "default";
    }

    /// <summary>
    /// Resolves the filter by precedence. An explicit class filter parameter wins, then the object
    /// type parameter, then a default chosen by rule type. Rules without poly capability always get
    /// Unknown.
    /// </summary>
    private ClassFilters GetClassFilter()
    {
        var cls = ClassFilters.Unknown;

        if (!Capabilities.HasPolyCapability) return cls;
        
        var cf = _ruleParser.GetClassFilter();
        if (cf.IsValid()) return cf.Value.GetClassFilter();

        var ot = _ruleParser.GetObjectType();
        // Convert.ToUInt16 throws if the object type value is negative or above 65535.
        if (ot.IsValid() && ot.Value != null) return Convert.ToUInt16(ot.Value.Value).GetClassFilter();
        
        // Matches by exact equality on the combined value, so a rule carrying any extra flag falls
        // to Unknown. Example: Tampering | PelravelAnaVid gives Tamper, and ObjectRemovedFromZone
        // | PelravelAnaVid gives Package.
        return RuleType switch
        {
            var t when t == (AnalyticRuleType.AudioDetector | AnalyticRuleType.PelravelAna)                 => ClassFilters.Audio,
            var t when t == (AnalyticRuleType.ObjectRemovedFromZone | AnalyticRuleType.PelravelAnaVid)      => ClassFilters.Package,
            var t when t == (AnalyticRuleType.ObjectAbandonedInZone | AnalyticRuleType.PelravelAnaVid)      => ClassFilters.Package,
            var t when t == (AnalyticRuleType.Tampering             | AnalyticRuleType.PelravelAnaVid)      => ClassFilters.Tamper,
            _                                                                                          => ClassFilters.Unknown
        };
    }

    /// <summary>
    /// Looks up the parameter named "Armed" as a BooleanParameter; a missing parameter or one of
    /// another type makes the as-cast null.
    /// </summary>
    private bool GetIsEnabled()
    {
        if (!Capabilities.HasPolyCapability) return false;
        var armed = Capabilities.PolyCapability.CurrentRule.Parameters.FirstOrDefault(x => x.Name == "Armed") as BooleanParameter;
        // Short-circuit order guards the reads, so the result is true only for a valid parameter
        // holding a non-null true.
        return armed.IsValid() && armed.Value != null && armed.Value.Value;
    }

    /// <summary>
    /// Rules marked Fixed on the current poly rule cannot be deleted, and rules without poly
    /// capability report false.
    /// </summary>
    private bool GetCanDeleteRule()
    {
        if (!Capabilities.HasPolyCapability) return false;
        return !Capabilities.PolyCapability.CurrentRule.Fixed;
    }

    /// <summary>
    /// Reads and writes the parent's private parser, proxy and capabilities directly, so it shares
    /// all of the parent's state rather than holding its own.
    /// </summary>
    private class PolyRuleManager : IRuleManager
    {
        private readonly PelravelPolyRule _parent;

        public PolyRuleManager(PelravelPolyRule parent)
        {
            _parent = parent;
        }
        protected ILogPipeService Logger => _parent._logger;

        /// <summary>
        /// Builds the overlay model from parser values. Invalid capabilities or args return an
        /// empty model. The audio detector gets one empty region, tampering gets one empty region
        /// and returns early, and other video rules may get a zone or counterflow, exclusion zones,
        /// and a beam.
        /// </summary>
        public virtual async Task<IxsarioModel> GetModel(bool displayOnly = false)
        {
            // Completes synchronously; the method has no real await.
            await Task.CompletedTask;
            // Created with a default Rect, while the points below are scaled against the static
            // IxsarioModel.MaxBounds.
            var model = new IxsarioModel(new System.Windows.Rect());

            if (!_parent.Capabilities.IsValid() || !_parent.Capabilities.HasPolyCapability) return model;

            if (!_parent.Args.IsValid()) return model;
            // Both flags must be set. No return follows, so control continues to the video check
            // below.
            if (_parent.RuleType.HasFlag(AnalyticRuleType.PelravelAna) && _parent.RuleType.HasFlag(AnalyticRuleType.AudioDetector))
            {
                model.Regions.Add(RegionOverlay.Empty);
            }

            if (_parent.RuleType.HasFlag(AnalyticRuleType.PelravelAnaVid))
            {
                if (_parent.RuleType.HasFlag(AnalyticRuleType.Tampering))
                {
                    model.Regions.Add(RegionOverlay.Empty);
                    return model;
                }

                var zone = _parent._ruleParser.GetZone();
                // The ?. with == true treats a null zone result the same as an invalid one.
                if (zone?.Value.IsValid() == true)
                {
                    var zoneList = new List<System.Windows.Point>();
                    // ONVIF coordinates are converted to absolute points against
                    // IxsarioModel.MaxBounds.
                    zoneList.AddRange(zone.Value.GetZone().Select(x => x.OnvifToAbsolutePoint(IxsarioModel.MaxBounds)));
                    var zone2 = new ReadOnlyCollection<System.Windows.Point>(zoneList);
                    var dir   = _parent._ruleParser.GetDirection();
                    // A present direction turns the zone into a counterflow overlay instead of a
                    // plain region, so a zone never produces both.
                    if (dir.IsValid() && dir.Value != null)
                    {
                        // The angle is flipped into counterflow form; for example a direction of
                        // -90 becomes 90, and 45 becomes 315.
                        var counterflow = new CounterflowOverlay(zone2, ToCounterflowAngle((short)dir.Value.Value), _parent.ClassFilter.GetClassTypes());
                        model.Counterflows.Add(counterflow);
                    }
                    else
                    {
                        var region = new RegionOverlay(zone2, _parent.ClassFilter.GetClassTypes());
                        model.Regions.Add(region);
                    }
                }

                var exzones = _parent._ruleParser.GetExZones();

                if (exzones.IsValid() && exzones.Any())
                {
                    // Entries that are null or hold invalid values are skipped, and each remaining
                    // exclusion zone becomes its own overlay built from an array of absolute
                    // points.
                    foreach (var ex in exzones.Where(x => x?.Value.IsValid() == true)!.Select(x => x.Value.GetZone()).Select(x => x.Select(xx => xx.OnvifToAbsolutePoint(IxsarioModel.MaxBounds)).ToArray()).ToList())
                    {
                        var exregion = new ExRegionOverlay(ex);
                        model.ExRegions.Add(exregion);
                    }
                }

                var line = _parent._ruleParser.GetSegments();

                if (line?.Value.IsValid() == true)
                {
                    var zoneList = new List<System.Windows.Point>();
                    zoneList.AddRange(line.Value.GetZone().Select(x => x.OnvifToAbsolutePoint(IxsarioModel.MaxBounds)));
                    var zone2 = new ReadOnlyCollection<System.Windows.Point>(zoneList);
                    // A segment with any point count other than two yields no beam; nothing else
                    // follows, so the model is otherwise complete.
                    if (zone2.Count != 2) return model;
                    // The endpoints are swapped, so the first parser point becomes the beam's end.
                    var (start, end) = ToBeamStartEnd(zone2[0], zone2[1]);
                    // Starts unidirectional; only a direction equal to SegmentDirection.Any
                    // switches it to bidirectional below, and any other value leaves it as it is.
                    var beam = new BeamOverlay(start, end, BeamDirectionTypes.UniDirectional, _parent.ClassFilter.GetClassTypes());
                    var dir  = _parent._ruleParser.GetDirection2();
                    if (dir.IsValid())
                    {
                        if (dir.Value != null)
                        {
                            beam.BeamDirection = dir.Value.Value == Types.Poly.Types.Const.SegmentDirection.Any ? BeamDirectionTypes.BiDirectional : BeamDirectionTypes.UniDirectional;
                        }
                    }

                    model.Beams.Add(beam);
                }
            }

            return model;
        }

        /// <summary>
        /// Validates the model, enables the audio module when adding an audio rule, and copies
        /// parser values into RuleInfo. It then sends the rule to the device and either commits or
        /// reverts the capability's current rule.
        /// </summary>
        public virtual async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
        {
            var result = new Outcome();

            if (!ixsarioModel.IsValid())
            {
                // The error text is stored in the outcome and logged in one step.
                Logger.LogError(result.Error = "IxsarioModel is not valid");
                return result;
            }

            // HasFlag with a combined value requires both flags to be set on RuleType.
            if (_parent.RuleType.HasFlag(AnalyticRuleType.AudioDetector | AnalyticRuleType.PelravelAna))
            {
                if (adding)
                {
                    // Only runs when adding; if enabling the module fails, the error is logged and
                    // the update still proceeds.
                    var audioAna = await _parent.Args.Onvif.EnableAudioAnalyticsModule();
                    if (!audioAna.Success)
                    {
                        Logger.LogError(audioAna.Error);
                    }
                }
            }

            // Captured before PopulateRuleInfo overwrites Rule.Name, so an edit is sent against
            // the name the device currently knows; when adding, null is passed instead.
            var currentName = _parent.Name;
            PopulateRuleInfo(ixsarioModel);
            result = await _parent.Args.Onvif.UpdateRule(_parent.Args.RuleInfo, adding ? null : currentName);

            if (result.Success)
            {
                // On success the edited rule becomes the new baseline for later reverts.
                _parent.Capabilities.PolyCapability.SaveCurrentRuleAsOriginal();
            }
            else
            {
                _parent.Capabilities.PolyCapability.RevertCurrentRuleToOriginal();
                // A fresh Lazy is needed because Lazy caches its first value; if the revert
                // replaced CurrentRule, parser reads would still see the rejected rule.
                _parent._ruleParser.PolyRule=new Lazy<NamedPolyRule>(() => _parent.Capabilities.PolyCapability.CurrentRule as NamedPolyRule);
                // Rewrites RuleInfo from the reverted values so it matches the rule that was not
                // changed on the device.
                PopulateRuleInfo(ixsarioModel);
            }

            return result;
        }

        /// <summary>
        /// Deletes by the current Name and returns the device's result, logging failures without
        /// throwing.
        /// </summary>
        public virtual async Task<bool> Delete()
        {
            var result = await _parent.Args.Onvif.DeleteRule(_parent.Name);
            if (!result)
            {
                Logger.LogError($"Failed to delete the rule: {_parent.Name}");
            }

            return result;
        }

        /// <summary>
        /// Copies the parser's parameter values into RuleInfo through the proxy. It returns
        /// silently on an invalid model, no poly capability, an invalid proxy or a current rule
        /// that is not a NamedPolyRule. Only the model's validity is checked here, since the values
        /// come from the parser.
        /// </summary>
        protected virtual void PopulateRuleInfo(IxsarioModel ixsarioModel)
        {
            if (!ixsarioModel.IsValid()) return;

            if (!_parent.Capabilities.HasPolyCapability) return;

            if (!_parent._pelravelRuleProxy.IsValid()) return;


            if (_parent.Capabilities.PolyCapability.CurrentRule is not NamedPolyRule newPolyRule)
            {
                return;
            }

            // The audio branch is checked first, so a rule carrying both family flags is treated
            // as audio.
            if (_parent.RuleType.HasFlag(AnalyticRuleType.PelravelAna))
            {
                // The poly rule's name replaces the rule info's name before any parameter is
                // copied.
                _parent.Args.RuleInfo.Rule.Name = newPolyRule.Name;
                var soundType = _parent._ruleParser.GetSoundType();
                if (soundType?.Value.IsValid() == true) _parent._pelravelRuleProxy.SetSoundType(soundType.Value.GetSoundType());
                var confidenceLevel = _parent._ruleParser.GetConfidenceLevel();
                if (confidenceLevel?.Value.IsValid() == true) _parent._pelravelRuleProxy.SetConfidenceLevel(confidenceLevel.Value.GetConfidenceLevel());
                var miniInterval = _parent._ruleParser.GetMinIntervalBetweenEvents();
                // Like each block below, a value is written only when both the parser result and
                // its value exist, so absent parameters leave the proxy's existing setting
                // untouched.
                if (miniInterval.IsValid())
                {
                    if (miniInterval.Value != null) _parent._pelravelRuleProxy.SetMinIntervalBetweenEvents(miniInterval.Value.Value);
                }
            }
            else if (_parent.RuleType.HasFlag(AnalyticRuleType.PelravelAnaVid))
            {
                _parent.Args.RuleInfo.Rule.Name = newPolyRule.Name;

                var cls = _parent._ruleParser.GetClassFilter();
                if (cls.IsValid()) _parent._pelravelRuleProxy.SetClassFilter(cls.Value.GetClassFilter());
                
                var armed = _parent._ruleParser.GetArmed();
                if (armed.IsValid())
                {
                    if (armed.Value != null) _parent._pelravelRuleProxy.SetArmed(armed.Value.Value);
                }

                var minimumConfidence = _parent._ruleParser.GetMinimumConfidence();
                if (minimumConfidence.IsValid())
                {
                    if (minimumConfidence.Value != null) _parent._pelravelRuleProxy.SetMinimumConfidence(minimumConfidence.Value.Value);
                }

                var duration = _parent._ruleParser.GetDuration2();
                if (duration.IsValid())
                {
                    if (duration.Value != null) _parent._pelravelRuleProxy.SetDuration(duration.Value.Value);
                }

                var timeout = _parent._ruleParser.GetTimeout2();
                if (timeout.IsValid())
                {
                    if (timeout.Value != null) _parent._pelravelRuleProxy.SetTimeout(timeout.Value.Value);
                }

                var presetToken = _parent._ruleParser.GetPresetToken();
                if (presetToken.IsValid())
                {
                    // An empty token is still written rather than skipped, unlike the null checks
                    // used for the other parameters.
                    if (presetToken.Value.IsValid() || presetToken.Value == string.Empty) _parent._pelravelRuleProxy.SetPresetToken(presetToken.Value);
                }

                var threshold = _parent._ruleParser.GetThreshold();
                if (threshold.IsValid())
                {
                    if (threshold.Value != null) _parent._pelravelRuleProxy.SetThreshold(threshold.Value.Value);
                }

                var minimumCount = _parent._ruleParser.GetMinimumCount();
                if (minimumCount.IsValid())
                {
                    if (minimumCount.Value != null) _parent._pelravelRuleProxy.SetMinimumCount(minimumCount.Value.Value);
                }

                var requiredCount = _parent._ruleParser.GetRequiredCount();
                if (requiredCount.IsValid())
                {
                    if (requiredCount.Value != null) _parent._pelravelRuleProxy.SetRequiredCount(requiredCount.Value.Value);
                }

                var maximumEventCount = _parent._ruleParser.GetMaximumEventCount();
                if (maximumEventCount.IsValid())
                {
                    if (maximumEventCount.Value != null) _parent._pelravelRuleProxy.SetMaximumEventCount(maximumEventCount.Value.Value);
                }

                var distance = _parent._ruleParser.GetDistance();
                if (distance.IsValid())
                {
                    if (distance.Value != null) _parent._pelravelRuleProxy.SetDistance(distance.Value.Value);
                }

                var direction = _parent._ruleParser.GetDirection();
                if (direction.IsValid())
                {
                    // The numeric direction is written as a short angle, and the segment direction
                    // below goes through a string overload. When both exist, both calls run in
                    // this order.
                    if (direction.Value != null) _parent._pelravelRuleProxy.SetDirection((short)direction.Value.Value);
                }

                var direction2 = _parent._ruleParser.GetDirection2();
                if (direction2.IsValid())
                {
                    if (direction2.Value != null) _parent._pelravelRuleProxy.SetDirection(direction2.Value.Value.ToString());
                }

                // Tampering rules stop here, after the scalar parameters, so no zones or segments
                // are written.
                if (_parent.RuleType.HasFlag(AnalyticRuleType.Tampering)) return;
                
                // Holds at most one include zone. Its points are passed exactly as GetZone returns
                // them, without the absolute conversion used in GetModel.
                List<IReadOnlyList<System.Windows.Point>> zones = new List<IReadOnlyList<System.Windows.Point>>();
                var zone = _parent._ruleParser.GetZone();
                if (zone?.Value.IsValid() == true)
                {
                    zones.Add(zone.Value.GetZone());
                }

                List<IReadOnlyList<System.Windows.Point>> exzones = new List<IReadOnlyList<System.Windows.Point>>();
                var exzone = _parent._ruleParser.GetExZones();
                if (exzone.IsValid() && exzone!.Any())
                {
                    // Null and invalid exclusion zones are filtered out, the same way GetModel
                    // filters them.
                    exzones = exzone.Where(x => x?.Value.IsValid() == true)!.Select(x => x.Value.GetZone()).ToList();
                }

                // Exclusion zones are written only together with an include zone; with no include
                // zone, SetZones is not called at all.
                if (zones.Any()) _parent._pelravelRuleProxy.SetZones(zones, exzones);

                // ReSharper disable once InconsistentNaming
                var segment = _parent._ruleParser.GetSegments();
                // The segment points go to the proxy in parser order, without the endpoint swap
                // that GetModel applies.
                if (segment?.Value.IsValid() == true)
                {
                    _parent._pelravelRuleProxy.SetSegments(segment.Value.GetZone());
                }
            }
        }

        /// <summary>
        /// Swaps the endpoints, so (a, b) becomes (b, a). FromBeamStartEnd performs the same swap,
        /// so applying both restores the original order.
        /// </summary>
        private static (System.Windows.Point start, System.Windows.Point end) ToBeamStartEnd(System.Windows.Point start, System.Windows.Point end)
        {
            return  (end, start);
        }

        private static (System.Windows.Point start, System.Windows.Point end) FromBeamStartEnd(System.Windows.Point start, System.Windows.Point end)
        {
            return (end, start);
        }

        /// <summary>
        /// Non-positive angles are negated, and positive ones become 360 minus the angle. For
        /// example -90 becomes 90, 0 stays 0, 90 becomes 270 and 180 stays 180.
        /// </summary>
        private static short ToCounterflowAngle(short angle)
        {
            if (angle <= 0)
            {
                return (short)(angle * -1);
            }

            return (short)(360 - angle);
        }
        /// <summary>
        /// Inverts ToCounterflowAngle: 270 returns 90 and 90 returns -90. Both -180 and 180 map to
        /// 180 on the way in and 180 on the way back, so -180 does not round-trip.
        /// </summary>
        private static short FromCounterflowAngle(short counterflowAngle)
        {
            if (counterflowAngle >= 180)
            {
                return (short)(360 - counterflowAngle);
            }

            return (short)(counterflowAngle * -1);
        }
    }
}
