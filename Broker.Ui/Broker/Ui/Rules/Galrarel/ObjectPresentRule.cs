/*
 * Holds one Galrarel object-present rule and keeps it in step with both the camera and the drawing
 * editor. The constructor and Init copy the rule's name, enabled flag, object filter, counts,
 * timings, area and exclusion rods out of Args.RuleInfo. The nested manager turns these into an
 * editor model, writes edits back into that same RuleInfo and sends it to the device. Name can be
 * edited freely, while OriginalName tracks the name the device currently holds, so update and
 * delete address the stored rule. Reload replaces Args with a fresh copy from the device and
 * re-runs Init.
 */
using Broker.Common.Types;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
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

namespace Broker.Ui.Rules.Galrarel;

internal class ObjectPresentRule : BaseRule
{
    #region Constants

    /// <summary>
    /// Display title shared by every instance; the constructor also uses it as AnalyticName.
    /// </summary>
    public static readonly string FriendlyName = Strings.ObjectsInAreaTitle;

    /// <summary>
    /// Owns no state of its own: it works directly on the parent's properties and its
    /// Args.RuleInfo, so every change is visible through the rule object.
    /// </summary>
    private class ObjectPresentRuleManager(ObjectPresentRule parent) : IRuleManager
    {
        public async Task<bool> Reload()
        {
            var rule = parent;
            // Builds a temporary rule for each object-present rule the device reports and keeps
            // the first whose item Id equals this rule's Id, which is the Roi Id read by Init.
            // Each temporary construction also starts its own supported-parameter lookup.
            var info = (await rule.Args.Onvif.GetRules())
                .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectPresent)
                .Select(x => new ObjectPresentRule(new CameraBrandArgs(rule.Args.Onvif, x, parent.Args.MaxBounds)))
                .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == parent.Id));
            // With no match, for example when the rule no longer exists on the device, this rule
            // is left unchanged.
            if (info == null)
            {
                return false;
            }

            // Adopting the fresh Args before Init makes Init read the device's current values;
            // Init clears Region and Rods itself, so points are not appended twice.
            parent.Args = info.Args;
            parent.Init();
            return true;
        }

        public Task<IxsarioModel> GetModel(bool displayOnly = false)
        {
            var ixsarioModel = new IxsarioModel();
            // Stored points are in Args.MaxBounds coordinates and are mapped into the editor's
            // IxsarioModel.MaxBounds space; the class filter goes with the region so the overlay
            // shows which object types it covers.
            var regionOverlay = new RegionOverlay(parent.Region.TransformPoints(parent.Args.MaxBounds, IxsarioModel.MaxBounds), parent.ObjectType.GetClassTypes());
            ixsarioModel.Regions.Add(regionOverlay);
            // Each rod becomes its own exclusion overlay, mapped the same way.
            foreach (var overlays in parent.Rods)
            {
                var exRegionOverlay = new ExRegionOverlay(overlays.TransformPoints(parent.Args.MaxBounds, IxsarioModel.MaxBounds));
                ixsarioModel.ExRegions.Add(exRegionOverlay);
            }

            return Task.FromResult(ixsarioModel);
        }

        public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
        {
            var rule = parent;
            var ruleInfo = rule.Args.RuleInfo;
            
            // Serialize must run before trimming, so any parameter it has just written that the
            // device does not support is removed again before sending.
            Serialize(ixsarioModel);
            rule.TrimUnsupportedParameters();
            // When adding, there is no stored rule to replace, so null is passed; otherwise
            // OriginalName tells the device which rule to overwrite even if Name was changed.
            var result = await rule.Args.Onvif.UpdateRule(ruleInfo, adding ? null : rule.OriginalName);
            if (result.Success)
            {
                // Only after a successful send does the device hold the new name, so later updates
                // and deletes must use it.
                rule.OriginalName = rule.Name;
            }

            return result;
        }

        public async Task<bool> Delete()
        {
            var rule = parent;
            // Deletes by OriginalName, the name the device knows, not by a possibly edited Name.
            var result = await rule.Args.Onvif.DeleteRule(rule.OriginalName);
            if (!result)
            {
                parent._logger.LogError("Failed to delete the rule: {Rule}", parent.Name);
            }

            return result;
        }

        private XmlElement? Serialize(IxsarioModel model)
        {
            // Scalar settings are always written, even when the model has no valid geometry.
            // Enabled becomes 1 or 0, which Init reads back with == 1.
            parent.Args.RuleInfo.SetSimpleValue("Enabled", parent.IsEnabled ? 1 : 0);
            parent.Args.RuleInfo.SetSimpleValue("ObjectType", parent.ObjectType.GetObjectTypeMask());
            parent.Args.RuleInfo.Rule.Name = parent.Name;

            parent.Args.RuleInfo.SetSimpleValue("MinimumObjectCount", parent.MinimumObjectCount);
            parent.Args.RuleInfo.SetSimpleValue("Duration", parent.Duration);
            parent.Args.RuleInfo.SetSimpleValue("Sensitivity", parent.Sensitivity);
            parent.Args.RuleInfo.SetSimpleValue("Timeout", parent.Timeout);

            // Geometry changes only with a valid model. Rods are rebuilt from the model's
            // exclusion overlays first, so they are replaced even if no valid region follows, and
            // in that case the Roi element keeps its earlier content.
            if (model.IsValid())
            {
                parent.Rods.Clear();
                foreach (var exRegionOverlay in model.ExRegions.OrEmpty())
                {
                    var list = new List<Point>();

                    foreach (var point in exRegionOverlay.ExRegion)
                    {
                        list.Add(point);
                    }

                    parent.Rods.Add(list);
                }

                // Only the first region defines the area; any further regions in the model are not
                // stored.
                var regionOverlay = model.Regions.FirstOrDefault();
                if (regionOverlay.IsValid())
                {
                    parent.Region.Clear();
                    parent.Region.AddRange(regionOverlay.Region);
                    // Keeping the existing Id in the written Roi lets Reload find this rule again.
                    // The ushort casts drop fractional parts, so (12.7, 40.2) is stored as (12,
                    // 40).
                    var roiRule = new OnvifRoi
                    {
                        Id = parent.Id,
                        Region = parent.Region.Select(x => new RoiPoint { X = (ushort)x.X, Y = (ushort)x.Y }).ToArray()
                    };

                    var rods = new List<Rods>();

                    foreach (var overlays in parent.Rods)
                    {
                        var roiPoints = new List<RoiPoint>();
                        foreach (var point in overlays)
                        {
                            roiPoints.Add(new RoiPoint { X = (ushort)point.X, Y = (ushort)point.Y });
                        }

                        rods.Add(new Rods { Point = roiPoints.ToArray() });
                    }

                    roiRule.Rods = rods.ToArray();
                    parent.Args.RuleInfo.SetElementValue("Roi", roiRule);
                }
            }

            return parent.Args.RuleInfo.Rule.Serialize<Config>();
        }
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Created per instance; the manager uses it only to report a failed delete.
    /// </summary>
    private readonly ILogger<ObjectPresentRule> _logger = Utilities.CreateLogger<ObjectPresentRule>();

    #endregion

    #region Properties & Indexers

    /// <summary>
    /// Full parameter list for this rule type; BaseRule removes the names the device does not
    /// describe before each send.
    /// </summary>
    protected override IEnumerable<string> AllRuleParameters => GalrarelRules.ObjectPresentParameters;

    public override IRuleManager Manager { get; }
    
    public override string AnalyticName { get; protected set; }

    public override string Id { get; protected set; }

    public override bool IsEnabled { get; set; }

    public override ClassFilters ObjectType { get; set; }

    public override string OriginalName { get; protected set; }

    public override string Name { get; set; }

    public ushort MinimumObjectCount { get; set; }
    public ushort Duration { get; set; }

    public ushort Sensitivity { get; set; }
    public ushort Timeout { get; set; }
    public List<Point> Region { get; }
    public List<List<Point>> Rods { get; }

    #endregion

    #region Public Constructors

    /// <summary>
    /// BaseRule's constructor runs first and starts the supported-parameter lookup. Region and Rods
    /// must exist before Init because Init clears them.
    /// </summary>
    public ObjectPresentRule(CameraBrandArgs args)
        : base(args)
    {
        Manager = new ObjectPresentRuleManager(this);
        AnalyticName = FriendlyName;
        Region = new List<Point>();
        Rods = new List<List<Point>>();
        Init();
    }

    #endregion

    #region Private Methods

    private void Init()
    {
        Region.Clear();
        Rods.Clear();
        Name = Args.RuleInfo.Rule.Name;
        OriginalName = Name;

        // The stored mask becomes a class filter; Serialize turns it back into a mask with
        // GetObjectTypeMask.
        var objectTypeMask = Args.RuleInfo.GetSimpleValue<ushort>("ObjectType");
        ObjectType = objectTypeMask.GetClassFilter();

        // Any stored value other than 1 counts as disabled.
        IsEnabled = Args.RuleInfo.GetSimpleValue<byte>("Enabled") == 1;
        Duration = Args.RuleInfo.GetSimpleValue<ushort>("Duration");
        Sensitivity = Args.RuleInfo.GetSimpleValue<ushort>("Sensitivity");
        Timeout = Args.RuleInfo.GetSimpleValue<ushort>("Timeout");
        MinimumObjectCount = Args.RuleInfo.GetSimpleValue<ushort>("MinimumObjectCount");

        var roi = Args.RuleInfo.GetElementValue<OnvifRoi>("Roi");
        // Without a valid Roi, Region and Rods stay empty after the clears above, and Id keeps
        // whatever it held before.
        if (roi.IsValid())
        {
            Id = roi.Id;
            PopulateRegionRods(roi, Region, Rods);
        }
    }

    #endregion
}
