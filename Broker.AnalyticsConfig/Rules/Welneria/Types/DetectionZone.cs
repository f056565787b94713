/*
 * Wraps one zone item of an object-in-zone rule. It holds an editable model and a point list
 * copied from the stored zone. Its manager draws the zone as a region overlay, writes edits back
 * into the rule's Zones element and sends the whole rule to the device, and deletes a zone the
 * same way. The stored zone item is the shared state: Init copies it into Model and Polygon,
 * PopulateZoneItem writes edits into it, and Update restores its fields when the device rejects
 * the change. Polygon stays in the parent rule's coordinate space and is rescaled for display and
 * on reparenting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Welneria;
using Broker.AnalyticsConfig.Resources.Languages;
using Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

using Utilities = Broker.AnalyticsConfig.Types.Utilities;

// ReSharper disable once CheckNamespace
namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
	#region DetectionZone RuleItem

	internal class DetectionZone : BaseRuleItem
	{
		public static readonly string FriendlyName = Strings.ObjectInZoneTitle;
		public static readonly XmlQualifiedName[] RuleTypes = { new XmlQualifiedName("ObjectInZone", "urn:schemas-dranetia-com:onvif:advanced_analytics:1") };
		private readonly ILogPipeService<DetectionZone> _logger;
		private readonly ObjectInZoneItem _zoneItem;

		public DetectionZone(IRule parentRule, ObjectInZoneItem zoneItem)
			: base(parentRule)
		{
			_zoneItem = zoneItem;
			_logger = Broker.Common.Types.Utilities.CreateLogger<DetectionZone>();
			Model = new DetectionZoneModel();
			Manager = new DetectionZoneManager(this);
			AnalyticName = FriendlyName;
			Polygon = new List<Point>();
			Init();
		}

		public DetectionZoneModel Model { get; }
		public List<Point> Polygon { get; }
		public override string Id { get; protected set; }
		public override IRuleManager Manager { get; protected set; }
		public override string AnalyticName { get; protected set; }
		public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
		public override string Name { get => Model.Name; protected set => Model.Name = value; }
		public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

		private void Init()
		{
			// Clearing first lets Init run again after a successful Update without doubling the
			// points. A null stored polygon leaves the list empty.
			Polygon.Clear();
			Id = _zoneItem.Id;
			Model.Name = _zoneItem.FriendlyName;
			// The item stores enabled as a byte, and only 1 counts as enabled.
			Model.IsEnabled = _zoneItem.Enabled == 1;
			Model.ClassFilter = _zoneItem.ObjectType.GetClassFilter();
			Model.Sensitivity = _zoneItem.Sensitivity;
			Model.Severity = _zoneItem.Severity;

			foreach (var zonePoint in _zoneItem.Polygon.OrEmpty())
			{
				Polygon.Add(new Point(zonePoint.X, zonePoint.Y));
			}
		}

		#region Known RuleManager for this RuleType

		private class DetectionZoneManager : IRuleManager, IReparentable
		{
			private readonly DetectionZone _parent;

			public DetectionZoneManager(DetectionZone parent) => _parent = parent;

			public void ReparentTo(IRule rule)
			{
				// Points are rescaled from the old parent's bounds before ParentRule is replaced.
				// Reversing these steps would rescale against the new bounds and leave the points
				// unchanged.
				var transformedPoints = Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, rule.MaxBounds);
				_parent.Polygon.ClearAndAddRange(transformedPoints);
				_parent.ParentRule = rule;
			}

			public Task<IxsarioModel> GetModel(bool displayOnly = false)
			{
				var ixsarioModel = new IxsarioModel();
				// Converts from the rule's coordinate space to the overlay's fixed
				// IxsarioModel.MaxBounds for display.
				var transformedPoints = Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds);
				var region = new RegionOverlay(transformedPoints, _parent.Model.ClassFilter.GetClassTypes());
				ixsarioModel.Regions.Add(region);

				return Task.FromResult(ixsarioModel);
			}

			public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
			{
				var updateModel = ruleModel as DetectionZoneModel;
				var rule = _parent.ParentRule as ObjectInZoneRule;
				var zoneItem = _parent._zoneItem;
				var savedName = zoneItem.FriendlyName;
				var savedEnabled = zoneItem.Enabled;
				var savedObjectType = zoneItem.ObjectType;
				var savedSeverity = zoneItem.Severity;
				var savedSensitivity = zoneItem.Sensitivity;
				var savedPolygon = zoneItem.Polygon;

				// This sequence is lazy: the other zones are serialized when SetElementValue
				// enumerates it, after this zone's element below. Each other zone goes through its
				// own manager with a null overlay model. Its fields take updateModel's values only
				// if IsValid accepts that null; otherwise its stored item is written as it is.
				var localZones = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((DetectionZoneManager)x.Manager).PopulateZoneItem(updateModel, null));
				var xmlElement = PopulateZoneItem(updateModel, ixsarioModel);
				// The edited zone is appended last, so a saved update moves it to the end of the
				// list.
				var Zones = localZones.Append(xmlElement);
				rule.Args.RuleInfo.SetElementValue("Zones", Zones, replaceChildren: true);

				_parent.TrimUnsupportedParameters();
				var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
				// When adding, the zone joins rule.Zones only after the device accepts the rule,
				// and only if no zone with the same Id is already there.
				if (outcome.Success && adding && !rule.Zones.Any(x => x.Id == _parent.Id))
				{
					rule.Zones.Add(_parent);
				}

				if (outcome.Success)
				{
					// Reloads Model and Polygon from the item so they match what was sent.
					_parent.Init();
				}
				else
				{
					// On failure each item field goes back to the value it had before
					// PopulateZoneItem changed it.
					zoneItem.FriendlyName = savedName;
					zoneItem.Enabled = savedEnabled;
					zoneItem.ObjectType = savedObjectType;
					zoneItem.Severity = savedSeverity;
					zoneItem.Sensitivity = savedSensitivity;
					zoneItem.Polygon = savedPolygon;
				}

				return outcome;
			}

			public async Task<bool> Delete()
			{
				var rule = _parent.ParentRule as ObjectInZoneRule;
				// Sends every zone except this one. The local list drops this zone only when the
				// device accepts; otherwise the error is logged and false is returned.
				var Zones = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((DetectionZoneManager)x.Manager).PopulateZoneItem(_parent.Model, null));
				rule.Args.RuleInfo.SetElementValue("Zones", Zones, replaceChildren: true);
				var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
				if (outcome.Success)
				{
					rule.Zones.Remove(_parent);
				}
				else
				{
					_parent._logger.LogError($"Failed to delete the rule: {_parent.Name}");
				}

				return outcome.Success;
			}

			private XmlElement PopulateZoneItem(DetectionZoneModel ruleModel, IxsarioModel ixsarioModel)
			{
				// Fields are copied only for a valid overlay model, but the item is serialized
				// either way.
				if (ixsarioModel.IsValid())
				{
					_parent._zoneItem.FriendlyName = ruleModel.Name;
					_parent._zoneItem.Enabled = ruleModel.IsEnabled ? (byte)1 : (byte)0;
					_parent._zoneItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
					_parent._zoneItem.Severity = ruleModel.Severity;
					_parent._zoneItem.Sensitivity = ruleModel.Sensitivity;

					var overlay = ixsarioModel.Regions.FirstOrDefault();
					// Only the first region is used. The item's polygon is replaced by a new array
					// with one point per region point.
					if (overlay.IsValid())
					{
						var points = overlay.Region.ToArray();
						_parent._zoneItem.Polygon = new ObjectInZonePoint[points.Length];
						for (int i = 0; i < points.Length; i++)
						{
							_parent._zoneItem.Polygon[i] = new ObjectInZonePoint { X = points[i].X, Y = points[i].Y };
						}
					}
				}

				return Utilities.Serialize(_parent._zoneItem);
			}
		}

		#endregion
	}

	#endregion
}
