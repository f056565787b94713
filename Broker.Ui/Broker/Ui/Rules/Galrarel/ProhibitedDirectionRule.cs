/*
 * Holds one Galrarel prohibited-direction rule, whose area carries a prohibited angle. Init reads
 * the name, flags, timings and the Roi's area, rods and ProhibitedAngle from Args.RuleInfo. The
 * nested manager converts that angle into the editor's counterflow angle when it builds the model,
 * and converts it back when it saves. Edits land in the parent's properties and the shared
 * RuleInfo, which Update then trims and sends, keyed by OriginalName until the send succeeds.
 * Reload swaps in fresh Args from the device and runs Init again.
 */
using Broker.Common.Types;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Galrarel.Types;
using Broker.Ui.Rules.Galrarel.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Galrarel
{
    internal class ProhibitedDirectionRule : BaseRule
    {
        public static readonly string FriendlyName = Strings.DirectionViolatedTitle;
        /// <summary>
        /// Created per instance; used only to report a failed delete.
        /// </summary>
        private readonly ILogger<ProhibitedDirectionRule> _logger;

        /// <summary>
        /// BaseRule's constructor has already started the supported-parameter lookup; Region and
        /// Rods are created before Init because Init clears them.
        /// </summary>
        public ProhibitedDirectionRule(CameraBrandArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<ProhibitedDirectionRule>();
            Manager = new ProhibitedDirectionManager(this);
            AnalyticName = FriendlyName;

            Region = new List<Point>();
            Rods = new List<List<Point>>();

            Init();
        }

        /// <summary>
        /// The common parameters plus Roi; the angle travels inside Roi and is not trimmed
        /// separately.
        /// </summary>
        protected override IEnumerable<string> AllRuleParameters => GalrarelRules.ProhibitedDirectionParameters;

        public override IRuleManager Manager { get; }

        public override string AnalyticName { get; protected set; }
        public override string Id { get; protected set; }
        public override bool IsEnabled { get; set; }
        public override ClassFilters ObjectType { get; set; }
        public override string OriginalName { get; protected set; }
        public override string Name { get; set; }

        public ushort Duration { get; set; }
        public ushort Sensitivity { get; set; }
        public ushort Timeout { get; set; }
        /// <summary>
        /// Changed only by Init and by the manager's Serialize, and always stored in the device's
        /// convention.
        /// </summary>
        public short ProhibitedAngle { get; private set; }

        public List<Point> Region { get; }
        public List<List<Point>> Rods { get; }

        /// <summary>
        /// Runs at construction and again on Reload, so the lists are cleared before being
        /// refilled.
        /// </summary>
        private void Init()
        {
            Region.Clear();
            Rods.Clear();

            Name = Args.RuleInfo.Rule.Name;
            OriginalName = Name;

            var mask = Args.RuleInfo.GetSimpleValue<ushort>("ObjectType");
            ObjectType = mask.GetClassFilter();
            IsEnabled = Args.RuleInfo.GetSimpleValue<byte>("Enabled") == 1;
            Duration = Args.RuleInfo.GetSimpleValue<ushort>("Duration");
            Sensitivity = Args.RuleInfo.GetSimpleValue<ushort>("Sensitivity");
            Timeout = Args.RuleInfo.GetSimpleValue<ushort>("Timeout");

            var avgRoi = Args.RuleInfo.GetElementValue<OnvifRoi>("Roi");
            if (avgRoi.IsValid())
            {
                Id = avgRoi.Id;
                // Read only from a valid Roi; otherwise it keeps its previous value, which is 0 on
                // a first load.
                ProhibitedAngle = avgRoi.ProhibitedAngle;

                PopulateRegionRods(avgRoi, Region, Rods);
            }
        }

        /// <summary>
        /// Maps a device angle to the editor's counterflow angle. A positive angle a becomes 360 -
        /// a, and zero or a negative angle is negated. For example, 30 gives 330, -45 gives 45 and
        /// 0 stays 0.
        /// </summary>
        private short ToCounterflowAngle(short angle)
        {
            return angle > 0 ? (short)(360 - angle) : (short)(angle * -1);
        }

        /// <summary>
        /// Inverse of ToCounterflowAngle: values below 180 are negated, and 180 or more become 360
        /// - c. For example, 330 gives 30 and 45 gives -45. Device angles from -179 to 180 survive
        /// the round trip unchanged, while -180 comes back as 180.
        /// </summary>
        private short FromCounterflowAngle(short counterflowAngle)
        {
            return counterflowAngle < 180 ? (short)(counterflowAngle * -1) : (short)(360 - counterflowAngle);
        }

        /// <summary>
        /// Works directly on the parent's properties and RuleInfo; it owns no state of its own.
        /// </summary>
        private class ProhibitedDirectionManager : IRuleManager
        {
            private readonly ProhibitedDirectionRule _parent;

            public ProhibitedDirectionManager(ProhibitedDirectionRule parent)
            {
                _parent = parent;
            }

            public async Task<bool> Reload()
            {
                // Builds a rule for each prohibited-direction entry on the device, which also
                // starts a supported-parameter lookup for each, and keeps the first whose Id
                // matches.
                var update = (await _parent.Args.Onvif.GetRules())
                    .Where(x => x.RuleType == RuleInfo.RuleTypes.ProhibitedDirection)
                    .Select(x => new ProhibitedDirectionRule(new CameraBrandArgs(_parent.Args.Onvif, x, _parent.Args.MaxBounds)))
                    .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id));

                // No match leaves the local rule as it is.
                if (update == null) return false;

                // Fresh Args must be in place before Init so the reload reads device values.
                _parent.Args = update.Args;
                _parent.Init();
                return true;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();

                // The area is shown as a counterflow overlay carrying the converted angle, with
                // points mapped from Args.MaxBounds into IxsarioModel.MaxBounds.
                var region = new CounterflowOverlay(_parent.Region.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds), (short)_parent.ToCounterflowAngle(_parent.ProhibitedAngle), _parent.ObjectType.GetClassTypes());
                model.Counterflows.Add(region);

                foreach (var rod in _parent.Rods)
                {
                    var modelRod = new ExRegionOverlay(rod.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds));
                    model.ExRegions.Add(modelRod);
                }

                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var target = _parent.Args.RuleInfo;
                // Serialize writes into the shared RuleInfo before trimming, so unsupported names
                // it has set are removed before the send.
                var xml = Serialize(ixsarioModel);
                _parent.TrimUnsupportedParameters();

                // A null old name adds the rule; otherwise the device replaces the rule stored
                // under OriginalName.
                var result = await _parent.Args.Onvif.UpdateRule(target, adding ? null : _parent.OriginalName);
                if (result.Success) _parent.OriginalName = _parent.Name;
                return result;
            }

            public async Task<bool> Delete()
            {
                // OriginalName is the name the device holds, even when Name has been edited but
                // not yet sent.
                var result = await _parent.Args.Onvif.DeleteRule(_parent.OriginalName);
                if (!result)
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                return result;
            }

            private System.Xml.XmlElement Serialize(IxsarioModel model)
            {
                // Scalar settings are written regardless of whether the model's geometry is valid.
                _parent.Args.RuleInfo.SetSimpleValue("Enabled", _parent.IsEnabled ? 1 : 0);
                _parent.Args.RuleInfo.SetSimpleValue("ObjectType", _parent.ObjectType.GetObjectTypeMask());
                _parent.Args.RuleInfo.Rule.Name = _parent.Name;
                _parent.Args.RuleInfo.SetSimpleValue("Duration", _parent.Duration);
                _parent.Args.RuleInfo.SetSimpleValue("Sensitivity", _parent.Sensitivity);
                _parent.Args.RuleInfo.SetSimpleValue("Timeout", _parent.Timeout);

                // Rods are replaced from the model before the counterflow check, so they change
                // even when no valid counterflow follows, and in that case the stored Roi keeps
                // its earlier content.
                if (model.IsValid())
                {
                    _parent.Rods.Clear();
                    foreach (var overlay in model.ExRegions.OrEmpty())
                    {
                        var points = new List<Point>();

                        foreach (var point in overlay.ExRegion)
                        {
                            points.Add(point);
                        }

                        _parent.Rods.Add(points);
                    }

                    // Only the first counterflow is used; it supplies both the area and the angle.
                    if (model.Counterflows.FirstOrDefault() is { } first && first.IsValid())
                    {
                        // The editor's angle is converted back to the device's convention first,
                        // so the Roi built below carries it.
                        _parent.ProhibitedAngle = _parent.FromCounterflowAngle((short)first.Angle);
                        _parent.Region.Clear();
                        _parent.Region.AddRange(first.Region);
                        // Besides the existing Id and the area, this Roi sets the angle together
                        // with its Specified flag. The ushort casts drop fractional coordinates.
                        var roi = new OnvifRoi()
                        {
                            Id = _parent.Id,
                            ProhibitedAngle = _parent.ProhibitedAngle,
                            ProhibitedAngleSpecified = true,
                            Region = _parent.Region.Select(x => new RoiPoint() { X = (ushort)x.X, Y = (ushort)x.Y }).ToArray()
                        };

                        // Each rod becomes one Rods entry, with its points kept in order.
                        var rods = new List<Rods>();
                        foreach (var rod in _parent.Rods)
                        {
                            var points = new List<RoiPoint>();

                            foreach (var point in rod)
                            {
                                points.Add(new RoiPoint() { X = (ushort)point.X, Y = (ushort)point.Y });
                            }
                            rods.Add(new Rods() { Point = points.ToArray() });
                        }

                        roi.Rods = rods.ToArray();
                        _parent.Args.RuleInfo.SetElementValue("Roi", roi);
                    }
                }

                return _parent.Args.RuleInfo.Rule.Serialize();
            }
        }

    }
}
