/*
 * Holds one wrong-way zone of a multi-zone rule as an editable item: a four-corner region plus a
 * direction arrow with an anchor point and angle. The nested manager shows the zone as a
 * counterflow overlay whose arrow is flipped and measured clockwise. It converts the angle on the
 * way out and back again on save. Update and Delete rebuild the parent rule's Zones element from
 * all sibling zones and upload the whole rule. The local Zones list changes only after a
 * successful upload.
 */
using Broker.Common.Types;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Microsoft.Extensions.Logging;

using Dranetia.Phoenix.Common.Extensions;

using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Rules.Dranetia.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Dranetia.Types
{
	internal class WrongWayZone : BaseRuleItem
	{
		#region Members

		private readonly ILogger<WrongWayZone> _logger;

		/// <summary>
		/// Record that Init reads from and Serialize writes into in place; Reload replaces it with
		/// the one from a freshly fetched rule.
		/// </summary>
		private WrongWayZoneItem _zoneItem;

		#endregion

		#region Properties

		protected override IEnumerable<string> AllRuleParameters => DranetiaRules.WrongWayZoneParameters;

		public override string AnalyticName { get; protected set; }

		public override string Id { get; protected set; }
		public override string Name { get; set; }
		public override bool IsEnabled { get; set; }

		public override Broker.Ui.Rules.Types.Primitives.ClassFilters ObjectType { get; set; }

		public override IRuleManager Manager { get; protected set; }

		public ushort Severity { get; set; }

		public ushort MinTriggerAngle { get; private set; }

		/// <summary>
		/// Zone corners in the parent rule's coordinate space; the list instance never changes and
		/// is refilled in place by Init, ReparentTo and Serialize.
		/// </summary>
		public System.Collections.Generic.List<Point> Zone { get; }

		public Direction Direction { get; private set; }

		/// <summary>
		/// The user-facing name of the analytic.
		/// </summary>
		public static readonly string FriendlyName = Broker.Ui.Resources.Languages.Strings.ObjectCounterflowTitle;

		#endregion

		#region Constructors

		public WrongWayZone(IRule parentRule, WrongWayZoneItem zoneItem) : base(parentRule)
		{
			_zoneItem = zoneItem;
			_logger = Utilities.CreateLogger<WrongWayZone>();

			Manager = new WrongWayZoneManager(this);
			AnalyticName = FriendlyName;
			// Zone must exist before Init, which clears and refills it.
			Zone = new System.Collections.Generic.List<Point>();

			Init();
		}

		#endregion

		#region Methods

		private void Init()
		{
			// Clearing first lets Reload call Init again without appending the new corners to the
			// old ones.
			Zone.Clear();

			Id = _zoneItem.Id;
			Name = _zoneItem.FriendlyName;
			IsEnabled = _zoneItem.Enabled == 1;
			Severity = _zoneItem.Severity;
			MinTriggerAngle = _zoneItem.MinTriggerAngle;
			Direction = new Direction(new Point(_zoneItem.Direction.x, _zoneItem.Direction.y), _zoneItem.Direction.Angle);
			ObjectType = _zoneItem.ObjectType.GetClassFilter();

			// A missing or empty Quadrilateral leaves Zone empty instead of failing.
			if (_zoneItem.Quadrilateral.OrEmpty().Any())
			{
				foreach (var point in _zoneItem.Quadrilateral)
				{
					Zone.Add(new Point(point.x, point.y));
				}
			}
		}

		private ushort ToCounterflowAngle(ushort angle)
		{
			// Flip the Wrong Way Zone direction arrow (angle) to indicate counterflow
			// i.e. Flip 180 degrees to point in the opposite direction.
			// Additionally, convert the rotation to increasing degrees in the clockwise direction.
			var counterflowAngle = (ushort)(angle + 180);
			// Worked values for inputs from 0 to 360: 30 becomes 210, then 360 - 210 = 150; 270
			// becomes 450, reduced to 90, then 270; 180 becomes exactly 360, which is not reduced,
			// so the result is 0.
			if (counterflowAngle > 360)
				counterflowAngle -= 360;
			counterflowAngle = (ushort)(360 - counterflowAngle);
			return counterflowAngle;
		}

		private ushort FromCounterflowAngle(ushort counterflowAngle)
		{
			// Transform back from the counterflow angle to wrong way angle
			var direction = (ushort)(counterflowAngle + 180);
			// This is the same formula as ToCounterflowAngle, and it undoes it: 150 becomes 330,
			// then 30, which restores the angle from the earlier example; a counterflow angle of 0
			// gives 180.
			if (direction > 360)
				direction -= 360;
			direction = (ushort)(360 - direction);
			return direction;
		}

		#endregion

		private class WrongWayZoneManager : IRuleManager, IReparentable
		{
			#region Members

			private readonly WrongWayZone _parent;

			#endregion

			#region Constructors

			public WrongWayZoneManager(WrongWayZone parent)
			{
				_parent = parent;
			}

			#endregion

			#region Methods

			public void ReparentTo(IRule rule)
			{
				// Corners are rescaled from the old parent's bounds to the new rule's bounds
				// before ParentRule changes, since the old bounds are the source of the transform.
				var points = _parent.Zone.TransformPoints(
					_parent.ParentRule.MaxBounds,
					rule.MaxBounds);

				_parent.Zone.ClearAndAddRange(points);

				_parent.ParentRule = rule;
			}

			public async Task<bool> Reload()
			{
				var rule = _parent.ParentRule as WrongWayZoneRule;
				// Takes the zone with this Id from the first fetched wrong-way rule that holds it;
				// if none matches, the item is left as it is and false is returned.
				var zone = (await rule.Args.Onvif.GetRules())
					.Where(x => x.RuleType == RuleInfo.RuleTypes.WrongWayZone)
					.Select(x => new WrongWayZoneRule(new CameraBrandArgs(rule.Args.Onvif, x)))
					.FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id))?.Zones
					.FirstOrDefault(x => x.Id == _parent.Id);

				if (zone == null)
					return false;

				// Reusing the fetched record and rerunning Init discards edits not yet saved.
				_parent._zoneItem = zone._zoneItem;
				_parent.Init();

				return true;
			}

			public Task<IxsarioModel> GetModel(bool displayOnly = false)
			{
				var model = new IxsarioModel();

				var overlayZone = new CounterflowOverlay(
					_parent.Zone.TransformPoints(_parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds),
					_parent.ToCounterflowAngle(_parent.Direction.Angle),
					_parent.ObjectType.GetClassTypes());

				// The overlay allows at most four vertices, convex shapes only and no point
				// removal, which matches the four-corner Quadrilateral record the zone is saved
				// to.
				overlayZone.Capabilities.MaxVertices = 4;
				overlayZone.Capabilities.IsConcaveSupported = false;
				overlayZone.Capabilities.CanDeletePoints = false;

				model.Counterflows.Add(overlayZone);

				return Task.FromResult(model);
			}

			public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
			{
				var rule = _parent.ParentRule as WrongWayZoneRule;
				// Sibling zones are serialized from their stored records only; this zone is
				// rebuilt from the editor model and appended last.
				var elems = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((WrongWayZoneManager)x.Manager).Serialize(null));
				var elem = Serialize(ixsarioModel);
				var zones = elems.Append(elem);

				rule.Args.RuleInfo.SetElementValue("Zones", zones);
				_parent.TrimUnsupportedParameters();

				var result = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
				// The zone joins the local list only when adding, after a successful upload, and
				// only if no zone with the same Id is already there.
				if (result.Success && adding && !rule.Zones.Any(x => x.Id == _parent.Id))
				{
					rule.Zones.Add(_parent);
				}
				return result;
			}

			public async Task<bool> Delete()
			{
				var rule = _parent.ParentRule as WrongWayZoneRule;
				// Leaving this zone out of the rebuilt list and uploading the rule is what deletes
				// it on the camera; local removal waits for success.
				var elems = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((WrongWayZoneManager)x.Manager).Serialize(null));

				rule.Args.RuleInfo.SetElementValue("Zones", elems);

				var result = (await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName)).Success;
				if (result)
				{
					rule.Zones.Remove(_parent);
				}
				else
				{
					_parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
				}
				return result;
			}

			private System.Xml.XmlElement Serialize(IxsarioModel model)
			{
				_parent._zoneItem.FriendlyName = _parent.Name;
				_parent._zoneItem.Enabled = _parent.IsEnabled ? (byte)1 : (byte)0;
				_parent._zoneItem.ObjectType = _parent.ObjectType.GetObjectType();
				_parent._zoneItem.Severity = _parent.Severity;
				_parent._zoneItem.MinTriggerAngle = _parent.MinTriggerAngle;

				if (model.IsValid())
				{
					var circle = model.Counterflows.FirstOrDefault();
					if (circle.IsValid())
					{
						// The arrow's anchor is recomputed as the centroid of the edited region,
						// so moving the zone moves the arrow with it, and the overlay's clockwise
						// counterflow angle is converted back to the stored convention.
						var calculatedPoint = circle.Region.ToList().CalculatePolygonCentroid();
						var angle = _parent.FromCounterflowAngle((ushort)circle.Angle);
						_parent.Direction = new Direction(calculatedPoint, angle);

						_parent.Zone.Clear();
						_parent.Zone.AddRange(circle.Region);

						_parent._zoneItem.Direction = new WrongWayZoneDirection()
						{
							x = _parent.Direction.Point.X,
							y = _parent.Direction.Point.Y,
							Angle = _parent.Direction.Angle
						};

						// The array is sized from Zone, which the overlay limits to four corners.
						_parent._zoneItem.Quadrilateral = new WrongWayZonePoint[_parent.Zone.Count];
						for (int i = 0; i < _parent.Zone.Count; i++)
						{
							_parent._zoneItem.Quadrilateral[i] = new WrongWayZonePoint();
							_parent._zoneItem.Quadrilateral[i].x = _parent.Zone[i].X;
							_parent._zoneItem.Quadrilateral[i].y = _parent.Zone[i].Y;
						}
					}
				}

				return _parent._zoneItem.Serialize();
			}
			#endregion
		}
	}
}
