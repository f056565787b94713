/*
 * Models a rule that holds a single beam, with its scalar settings and one beam element stored in
 * the rule info. Init reads these values. The nested manager draws the beam as an overlay with its
 * ends swapped and writes edits back into the same rule info on save. It uploads or deletes the
 * whole rule by name. OriginalName tracks the name the camera knows, so a rename is sent against
 * the old name and adopted only once the upload succeeds.
 */
using Broker.Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Galrarel.Types;
using Broker.Ui.Rules.Galrarel.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using Broker.Ui.Resources.Languages;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Galrarel
{
    internal class ObjectCrossesRule : BaseRule
    {
        /// <summary>
        /// Localized title that the constructor assigns to AnalyticName.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectsCrossingBeamTitle;
        private readonly ILogger<ObjectCrossesRule> _logger;

        public ObjectCrossesRule(CameraBrandArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectCrossesRule>();
            Manager = new ObjectCrossesRuleManager(this);
            AnalyticName = FriendlyName;
            // Manager and AnalyticName are set before Init, which reads everything else from Args.
            Init();
        }

        protected override IEnumerable<string> AllRuleParameters => GalrarelRules.ObjectCrossesParameters;
        public override IRuleManager Manager { get; }
        public override string AnalyticName { get; protected set; }
        public override string Id { get; protected set; }
        public override bool IsEnabled { get; set; }
        public override ClassFilters ObjectType { get; set; }
        public override string OriginalName { get; protected set; }
        public override Rect MaxBounds { get; protected set; }
        public override string Name { get; set; }
        public ushort MinimumObjectCount { get; set; }
        public ushort Duration { get; set; }
        public ushort Sensitivity { get; set; }
        public ushort Timeout { get; set; }
        public bool IsDirectional { get; set; }

        public Point Start { get; private set; }
        public Point End { get; private set; }

        private void Init()
        {
            Name = Args.RuleInfo.Rule.Name;
            OriginalName = Name;
            var rawObjectType = Args.RuleInfo.GetSimpleValue<ushort>("ObjectType");
            ObjectType = rawObjectType.GetClassFilter();
            // Only a stored 1 counts as enabled; any other value reads as disabled.
            IsEnabled = Args.RuleInfo.GetSimpleValue<byte>("Enabled") == 1;
            MinimumObjectCount = Args.RuleInfo.GetSimpleValue<ushort>("MinimumObjectCount");
            Duration = Args.RuleInfo.GetSimpleValue<ushort>("Duration");
            Sensitivity = Args.RuleInfo.GetSimpleValue<ushort>("Sensitivity");
            Timeout = Args.RuleInfo.GetSimpleValue<ushort>("Timeout");

            // If the beam element is invalid, Id, IsDirectional and the end points are not
            // touched, so they keep their defaults or the values from before a reload.
            var beam = Args.RuleInfo.GetElementValue<OnvifBeam>("Beam");
            if (beam.IsValid())
            {
                Id = beam.Id;
                IsDirectional = beam.IsDirectional;

                // Both ends are read only when the line has exactly two points; any other count
                // leaves Start and End unchanged, which on first load is the origin (0, 0).
                if (beam.Line.OrEmpty().Length == 2)
                {
                    Start = new Point(beam.Line[0].X, beam.Line[0].Y);
                    End = new Point(beam.Line[1].X, beam.Line[1].Y);
                }
            }
        }

        private (Point start, Point end) ToBeamStartEnd(Point start, Point end)
        {
            // The overlay's start is the stored end and the other way round: a stored line from
            // (10, 20) to (30, 40) is drawn from (30, 40) to (10, 20).
            return (end, start);
        }

        private (Point start, Point end) FromBeamStartEnd(Point start, Point end)
        {
            // Swapping again on save restores the stored order, so the overlay from (30, 40) to
            // (10, 20) is stored again from (10, 20) to (30, 40).
            return (end, start);
        }

        private class ObjectCrossesRuleManager : IRuleManager
        {
            private readonly ObjectCrossesRule _parent;


            public ObjectCrossesRuleManager(ObjectCrossesRule parent)
            {
                _parent = parent;
            }

            public async Task<bool> Reload()
            {
                var rule = _parent;
                // Rebuilds every fetched rule of this type with the current MaxBounds and keeps
                // the first whose items include this Id. On a match its Args replace this rule's
                // and Init rereads everything, which discards unsaved edits.
                var newRule = (await rule.Args.Onvif.GetRules())
                    .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectCrosses)
                    .Select(x => new ObjectCrossesRule(new CameraBrandArgs(rule.Args.Onvif, x, _parent.Args.MaxBounds)))
                    .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id));
                if (newRule == null)
                {
                    return false;
                }

                _parent.Args = newRule.Args;
                _parent.Init();
                return true;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var ixsarioModel = new IxsarioModel();

                // The beam is mapped from the rule's bounds into the editor's fixed bounds before
                // the ends are swapped.
                var beamPoints = Utilities.TransformPoints(new[] { _parent.Start, _parent.End }, _parent.Args.MaxBounds, IxsarioModel.MaxBounds);
                var (start, end) = _parent.ToBeamStartEnd(beamPoints[0], beamPoints[1]);

                var overlay = new BeamOverlay(start, end, _parent.IsDirectional.GetBeamDirection(), _parent.ObjectType.GetClassTypes());
                ixsarioModel.Beams.Add(overlay);

                return Task.FromResult(ixsarioModel);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var rule = _parent;
                var info = rule.Args.RuleInfo;

                // Serialize writes the edits into Args.RuleInfo in place, so the upload below
                // sends that changed info.
                Serialize(ixsarioModel);
                rule.TrimUnsupportedParameters();
                // A null name is passed when adding; otherwise the name the camera currently knows
                // is sent, which may differ from an edited Name.
                var result = await rule.Args.Onvif.UpdateRule(info, adding ? null : rule.OriginalName);
                if (result.Success)
                {
                    // After a successful save, the new name becomes the one that later updates and
                    // deletes must address.
                    rule.OriginalName = rule.Name;
                }

                return result;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent;
                // Deleting by OriginalName targets the rule as stored, even when Name has been
                // edited but not saved.
                var result = await rule.Args.Onvif.DeleteRule(rule.OriginalName);
                if (!result)
                {
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                }

                return result;
            }

            private System.Xml.XmlElement Serialize(IxsarioModel model)
            {
                _parent.Args.RuleInfo.SetSimpleValue("Enabled", _parent.IsEnabled ? 1 : 0);
                _parent.Args.RuleInfo.SetSimpleValue("ObjectType", _parent.ObjectType.GetObjectTypeMask());

                _parent.Args.RuleInfo.Rule.Name = _parent.Name;

                _parent.Args.RuleInfo.SetSimpleValue("MinimumObjectCount", _parent.MinimumObjectCount);
                _parent.Args.RuleInfo.SetSimpleValue("Duration", _parent.Duration);
                _parent.Args.RuleInfo.SetSimpleValue("Sensitivity", _parent.Sensitivity);
                _parent.Args.RuleInfo.SetSimpleValue("Timeout", _parent.Timeout);

                // The beam element is replaced only when the model and its first beam are valid;
                // otherwise the rule info keeps its previous beam, while the scalar settings above
                // are still written.
                if (model.IsValid())
                {
                    var overlay = model.Beams.FirstOrDefault();
                    if (overlay.IsValid())
                    {
                        var (start, end) = _parent.FromBeamStartEnd(overlay.Start, overlay.End);
                        _parent.Start = start;
                        _parent.End = end;

                        var beam = new OnvifBeam
                        {
                            Id = _parent.Id,
                            IsDirectional = _parent.IsDirectional,
                            Line = new[]
                            {
                                new BeamPoint
                                {
                                    X = _parent.Start.X, 
                                    Y = _parent.Start.Y
                                },
                                new BeamPoint
                                {
                                    X = _parent.End.X, 
                                    Y = _parent.End.Y
                                }
                            }
                        };

                        _parent.Args.RuleInfo.SetElementValue("Beam", beam);
                    }
                }

                return Utilities.Serialize(_parent.Args.RuleInfo.Rule);
            }
        }
    }
}
