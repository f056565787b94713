/*
 * Represents an ObjectNotPresent analytics rule on a camera, mapping its RuleInfo entries (name,
 * enabled flag, object-type mask, maximum object count, duration, sensitivity, timeout and Roi)
 * onto properties and back. The constructor creates the point lists and the nested manager, then
 * calls Init to load values from Args.RuleInfo. The manager reaches into the parent for all state.
 * GetModel builds editor overlays from Region and Rods. Update writes properties and the edited
 * model into RuleInfo via Serialize, then saves through Args.Onvif. Reload re-reads the rule from
 * the camera and re-runs Init. Delete removes the rule by its last saved name.
 */
using Broker.Common.Types;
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
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Broker.Ui.Rules.Galrarel
{
    internal class ObjectNotPresentRule : BaseRule
    {
        public static readonly string FriendlyName = Strings.ObjectNotPresentInAreaTitle;

        private readonly ILogger<ObjectNotPresentRule> _logger;

        public ObjectNotPresentRule(CameraBrandArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectNotPresentRule>();
            // Passing this lets the nested manager read and change the rule's private state and
            // call Init.
            Manager = new ObjectNotPresentRuleManager(this);
            AnalyticName = FriendlyName;
            Region = new List<Point>();
            Rods = new List<List<Point>>();
            // Region and Rods are created before Init, since Init begins by clearing them.
            Init();
        }

        /// <summary>
        /// MaximumObjectCount is stored under the key of the same name and is written back by
        /// Serialize.
        /// </summary>
        public ushort MaximumObjectCount { get; set; }

        public ushort Duration { get; set; }

        public ushort Sensitivity { get; set; }

        public ushort Timeout { get; set; }

        /// <summary>
        /// The supported parameter names for this rule type, used by the base class when trimming
        /// parameters before a save.
        /// </summary>
        protected override IEnumerable<string> AllRuleParameters => GalrarelRules.ObjectNotPresentParameters;

        /// <summary>
        /// The region polygon and the rod point lists are filled by PopulateRegionRods from the Roi
        /// element. Both lists keep their identity for the object's lifetime.
        /// </summary>
        public List<Point> Region { get; }

        public List<List<Point>> Rods { get; }

        public override IRuleManager Manager { get; }

        public override string AnalyticName { get; protected set; }

        public override string Id { get; protected set; }

        public override bool IsEnabled { get; set; }

        public override ClassFilters ObjectType { get; set; }

        /// <summary>
        /// OriginalName is what Update and Delete send to the camera to identify the stored rule;
        /// Name is only the edited value until a save succeeds.
        /// </summary>
        public override string OriginalName { get; protected set; }

        public override string Name { get; set; }

        private void Init()
        {
            Region.Clear();
            Rods.Clear();
            Name = Args.RuleInfo.Rule.Name;
            OriginalName = Name;
            // The mask is decoded into ClassFilters here and encoded again in Serialize, so the
            // two conversions must stay matched.
            var objectType = Args.RuleInfo.GetSimpleValue<ushort>("ObjectType");
            ObjectType = objectType.GetClassFilter();
            // The flag is a byte, and only 1 means enabled; for example, 255 reads as disabled.
            IsEnabled = Args.RuleInfo.GetSimpleValue<byte>("Enabled") == 1;
            MaximumObjectCount = Args.RuleInfo.GetSimpleValue<ushort>("MaximumObjectCount");
            Duration = Args.RuleInfo.GetSimpleValue<ushort>("Duration");
            Sensitivity = Args.RuleInfo.GetSimpleValue<ushort>("Sensitivity");
            Timeout = Args.RuleInfo.GetSimpleValue<ushort>("Timeout");
            var roi = Args.RuleInfo.GetElementValue<OnvifRoi>("Roi");
            // Without a valid Roi, Id is left as it was and no geometry is loaded.
            if (roi.IsValid())
            {
                Id = roi.Id;
                PopulateRegionRods(roi, Region, Rods);
            }
        }

        private class ObjectNotPresentRuleManager : IRuleManager
        {
            private readonly ObjectNotPresentRule _parent;

            public ObjectNotPresentRuleManager(ObjectNotPresentRule parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Loads all camera rules, builds an ObjectNotPresentRule for each one of this type,
            /// and keeps the first whose items contain this rule's Id. On a match it copies that
            /// rule's Args into the parent and re-runs Init. Otherwise it returns false and changes
            /// nothing.
            /// </summary>
            public async Task<bool> Reload()
            {
                var rule = _parent;
                var liveRule = (await rule.Args.Onvif.GetRules())
                    .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectNotPresent)
                    .Select(x => new ObjectNotPresentRule(new CameraBrandArgs(rule.Args.Onvif, x, _parent.Args.MaxBounds)))
                    .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id));
                if (liveRule == null)
                {
                    return false;
                }

                // The new Args must be in place before Init, which reads from Args.RuleInfo.
                _parent.Args = liveRule.Args;
                _parent.Init();
                return true;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                // The region points go through TransformPoints from Args.MaxBounds to
                // IxsarioModel.MaxBounds, and the overlay is labelled with the class types
                // selected in ObjectType.
                var region =
                    new RegionOverlay(
                        _parent.Region.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds),
                        _parent.ObjectType.GetClassTypes());
                model.Regions.Add(region);
                // One exclusion overlay is added per rod, transformed the same way as the region.
                foreach (var rod in _parent.Rods)
                {
                    var exRegion = new ExRegionOverlay(rod.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds));
                    model.ExRegions.Add(exRegion);
                }

                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var rule = _parent;
                var info = rule.Args.RuleInfo;
                // Serialize fills RuleInfo in place before it is sent. Its XML return value is not
                // used here.
                Serialize(ixsarioModel);
                rule.TrimUnsupportedParameters();
                // A null existing name is sent for a new rule; for an edit, OriginalName names the
                // stored rule, which lets a rename be applied as an update.
                var result = await rule.Args.Onvif.UpdateRule(info, adding ? null : rule.OriginalName);
                if (result.Success)
                {
                    // After a successful save the new name becomes the confirmed one, so later
                    // updates and deletes address the renamed rule.
                    rule.OriginalName = rule.Name;
                }

                return result;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent;
                // Deletion uses the confirmed name; a failure is logged with the current Name and
                // returned as false.
                var result = await rule.Args.Onvif.DeleteRule(rule.OriginalName);
                if (!result)
                {
                    rule._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                }

                return result;
            }

            private System.Xml.XmlElement Serialize(IxsarioModel model)
            {
                _parent.Args.RuleInfo.SetSimpleValue("Enabled", _parent.IsEnabled ? 1 : 0);
                _parent.Args.RuleInfo.SetSimpleValue("ObjectType", _parent.ObjectType.GetObjectTypeMask());
                _parent.Args.RuleInfo.Rule.Name = _parent.Name;
                // All scalar settings are written whether or not the model is valid, so property
                // edits are saved even without geometry.
                _parent.Args.RuleInfo.SetSimpleValue("MaximumObjectCount", _parent.MaximumObjectCount);
                _parent.Args.RuleInfo.SetSimpleValue("Duration", _parent.Duration);
                _parent.Args.RuleInfo.SetSimpleValue("Sensitivity", _parent.Sensitivity);
                _parent.Args.RuleInfo.SetSimpleValue("Timeout", _parent.Timeout);
                if (model.IsValid())
                {
                    // A valid model always replaces the rods, including clearing them when it has
                    // no ExRegions.
                    _parent.Rods.Clear();
                    foreach (var rod in model.ExRegions.OrEmpty())
                    {
                        var points = new List<Point>();
                        foreach (var point in rod.ExRegion)
                        {
                            points.Add(point);
                        }

                        _parent.Rods.Add(points);
                    }

                    var region = model.Regions.FirstOrDefault();
                    // The region and Roi element are rewritten only when the first region overlay
                    // is valid. If it is not, the camera keeps its previous Roi, while Rods in
                    // memory has already changed.
                    if (region.IsValid())
                    {
                        _parent.Region.Clear();
                        _parent.Region.AddRange(region.Region);
                        var roi = new OnvifRoi
                        {
                            Id = _parent.Id,
                            Region = _parent.Region.Select(x => new RoiPoint
                            {
                                X = (ushort)x.X,
                                Y = (ushort)x.Y
                            }).ToArray()
                        };
                        var rods = new List<Rods>();
                        foreach (var rod in _parent.Rods)
                        {
                            var points = new List<RoiPoint>();
                            foreach (var point in rod)
                            {
                                points.Add(
                                    new RoiPoint
                                    {
                                        X = (ushort)point.X,
                                        Y = (ushort)point.Y
                                    });
                            }

                            rods.Add(new Rods {Point = points.ToArray()});
                        }

                        // The rods are attached in the same order as the Rods list.
                        roi.Rods = rods.ToArray();
                        _parent.Args.RuleInfo.SetElementValue("Roi", roi);
                    }
                }

                return _parent.Args.RuleInfo.Rule.Serialize();
            }
        }
    }
}
