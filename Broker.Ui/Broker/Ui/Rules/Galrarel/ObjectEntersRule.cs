/*
 * Models a single-area rule whose region of interest is one polygon plus zero or more rods, each
 * held as a point list in the rule's coordinate space. Init reads scalar settings and the Roi
 * element from the rule info. The nested manager shows the polygon as a region overlay and each
 * rod as an ex-region overlay. On save it copies edits back into the rule info and uploads the
 * whole rule. Renames are sent against OriginalName, which moves to the new Name only after a
 * successful upload.
 */
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Rules.Galrarel.Types;
using Broker.Ui.Rules.Galrarel.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using Broker.Ui.Resources.Languages;
using Broker.Common.Services.Onvif.Types;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Xml;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Galrarel
{
  internal class ObjectEntersRule : BaseRule
  {
    public static readonly string FriendlyName = Strings.ObjectsEnterAreaTitle;
    private readonly ILogger<ObjectEntersRule> _logger;

    protected override IEnumerable<string> AllRuleParameters =>
      GalrarelRules.ObjectEntersParameters;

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

    /// <summary>
    /// The polygon and rod lists are fixed instances that Init and Serialize clear and refill.
    /// </summary>
    public List<Point> Region { get; }
    public List<List<Point>> Rods { get; }

    public ObjectEntersRule(CameraBrandArgs args) : base(args)
    {
      _logger = Utilities.CreateLogger<ObjectEntersRule>();

      Manager = new ObjectEntersRuleManager(this);
      AnalyticName = FriendlyName;

      Region = new List<Point>();
      Rods = new List<List<Point>>();

      Init();
    }

    private void Init()
    {
      // Clearing first lets Reload rerun Init without appending to the previous points.
      Region.Clear();
      Rods.Clear();

      Name = Args.RuleInfo.Rule.Name;
      OriginalName = Name;

      var v = Args.RuleInfo.GetSimpleValue<ushort>("ObjectType");
      ObjectType = v.GetClassFilter();

      IsEnabled = Args.RuleInfo.GetSimpleValue<byte>("Enabled") == 1;

      MinimumObjectCount = Args.RuleInfo.GetSimpleValue<ushort>("MinimumObjectCount");
      Duration = Args.RuleInfo.GetSimpleValue<ushort>("Duration");
      Sensitivity = Args.RuleInfo.GetSimpleValue<ushort>("Sensitivity");
      Timeout = Args.RuleInfo.GetSimpleValue<ushort>("Timeout");

      var roi = Args.RuleInfo.GetElementValue<OnvifRoi>("Roi");
      
      // Without a valid Roi, Id keeps its earlier value and both lists stay empty.
      if (!roi.IsValid())
        return;

      Id = roi.Id;
      // Fills Region and Rods in place from the roi.
      PopulateRegionRods(roi, Region, Rods);
    }

    private class ObjectEntersRuleManager : IRuleManager
    {
      private readonly ObjectEntersRule _parent;

      public ObjectEntersRuleManager(ObjectEntersRule parent)
      {
        _parent = parent;
      }

      public async System.Threading.Tasks.Task<bool> Reload()
      {
        var rule = _parent;
        // Rebuilds every fetched rule of this type and keeps the first whose items include this
        // Id; on a match its Args are adopted and Init rereads them, dropping unsaved edits.
        var obj = (await rule.Args.Onvif.GetRules())
          .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectEnters)
          .Select(x => new ObjectEntersRule(new CameraBrandArgs(rule.Args.Onvif, x, _parent.Args.MaxBounds)))
          .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id));

        if (obj == null)
          return false;

        _parent.Args = obj.Args;
        _parent.Init();

        return true;
      }
      public System.Threading.Tasks.Task<IxsarioModel> GetModel(bool displayOnly = false)
      {
        var model = new IxsarioModel();

        // The region is mapped from the rule's bounds into the editor's fixed IxsarioModel bounds.
        var r = new RegionOverlay(_parent.Region.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds), _parent.ObjectType.GetClassTypes());
        model.Regions.Add(r);

        // Each rod becomes its own ex-region overlay, mapped into the editor bounds in the same
        // way as the region.
        foreach (var xex in _parent.Rods)
        {
          var ex = new ExRegionOverlay(xex.TransformPoints(_parent.Args.MaxBounds, IxsarioModel.MaxBounds));
          model.ExRegions.Add(ex);
        }

        return System.Threading.Tasks.Task.FromResult(model);
      }
      public async System.Threading.Tasks.Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
      {
        var rule = _parent;
        var ri = rule.Args.RuleInfo;

        var e = Serialize(ixsarioModel);

        rule.TrimUnsupportedParameters();

        // Adding sends a null name; otherwise the name the camera knows is used, which may differ
        // from an edited Name.
        var result = await rule.Args.Onvif.UpdateRule(ri, adding ? null : rule.OriginalName);

        if (result.Success)
        {
          rule.OriginalName = rule.Name;
        }

        return result;
      }
      public async System.Threading.Tasks.Task<bool> Delete()
      {
        var rule = _parent;
        // Deleting by the stored name keeps an unsaved rename from missing the camera rule.
        var result = await rule.Args.Onvif.DeleteRule(rule.OriginalName);

        if (!result)
        {
          _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
        }

        return result;
      }
      private XmlElement Serialize(IxsarioModel model)
      {
        _parent.Args.RuleInfo.SetSimpleValue("Enabled", _parent.IsEnabled ? 1 : 0);
        _parent.Args.RuleInfo.SetSimpleValue("ObjectType", _parent.ObjectType.GetObjectTypeMask());
        _parent.Args.RuleInfo.Rule.Name = _parent.Name;

        _parent.Args.RuleInfo.SetSimpleValue("MinimumObjectCount", _parent.MinimumObjectCount);
        _parent.Args.RuleInfo.SetSimpleValue("Duration", _parent.Duration);
        _parent.Args.RuleInfo.SetSimpleValue("Sensitivity", _parent.Sensitivity);
        _parent.Args.RuleInfo.SetSimpleValue("Timeout", _parent.Timeout);

        if (model.IsValid())
        {
          // Rods are rebuilt from the model's ex-regions whenever the model is valid, before the
          // region itself is checked.
          _parent.Rods.Clear();
          foreach (var ex in model.ExRegions.OrEmpty())
          {
            var l = new List<Point>();

            foreach (var xex in ex.ExRegion)
            {
              l.Add(xex);
            }

            _parent.Rods.Add(l);
          }

          var r = model.Regions.FirstOrDefault();
          if (r.IsValid())
          {
            _parent.Region.Clear();
            _parent.Region.AddRange(r.Region);

            var roi = new OnvifRoi()
            {
              Id = _parent.Id,
              Region = _parent.Region.Select(x => new RoiPoint() { X = (ushort)x.X, Y = (ushort)x.Y }).ToArray()
            };

            var rods = new List<Rods>();
            foreach (var xrods in _parent.Rods)
            {
              var rod = new List<RoiPoint>();
              foreach (var xrod in xrods)
              {
                rod.Add(new RoiPoint() { X = (ushort)xrod.X, Y = (ushort)xrod.Y });
              }

              rods.Add(new Rods() { Point = rod.ToArray() });
            }
            roi.Rods = rods.ToArray();

            // Roi is written only when the first region is valid, and it carries the current Id
            // together with the rebuilt rods.
            _parent.Args.RuleInfo.SetElementValue<OnvifRoi>("Roi", roi);
          }
        }

        return _parent.Args.RuleInfo.Rule.Serialize<Broker.AnalyticsConfig.Onvif.Analytics.Config>();
      }
    }
  }
}
