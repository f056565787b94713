/*
 * Holds one wrong-way zone of a camera rule. It loads name, enabled flag, class filter, severity,
 * trigger angle, direction and quadrilateral from a parsed zone item into a model and a point
 * list, and hands them to the drawing surface as a counterflow overlay. The nested manager owns
 * the write path: it reserializes every other zone of the parent WrongWayZoneRule, appends this
 * one, and sends the whole list to the camera in a single rule update. The same zone item serves
 * as the load source and as the serialization buffer. On success Init reloads from it; on failure
 * the previous geometry is put back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario;
using Broker.Ui.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Welneria;
using Broker.Ui.Rules.Welneria.Types.AnalyticTypes;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;

namespace Broker.Ui.Rules.Welneria.Types
{
    internal class WrongWayZone : BaseRuleItem
    {
        private readonly ILogger<WrongWayZone> _logger;
        /// <summary>
        /// Parsed zone entry from the rule XML. Init reads it, and PopulateZoneItem overwrites it
        /// in place before serializing it, so after an update attempt it holds the values that were
        /// sent.
        /// </summary>
        private readonly WrongWayZoneItem _zoneItem;

        public static readonly string FriendlyName = Strings.ObjectCounterflowTitle;

        public WrongWayZone(IRule parentRule, WrongWayZoneItem zoneItem) : base(parentRule)
        {
            _zoneItem = zoneItem;
            _logger = Utilities.CreateLogger<WrongWayZone>();
            // Model and Zone are created before Init fills them. Manager gets this instance so the
            // nested manager can reach the private zone item and the angle conversions.
            Model = new WrongWayZoneModel();
            Manager = new WrongWayZoneManager(this);
            AnalyticName = FriendlyName;
            Zone = new List<Point>();
            Init();
        }

        public WrongWayZoneModel Model { get; }
        public override string Id { get; protected set; }
        public override IRuleManager Manager { get; protected set; }

        public override string AnalyticName { get; protected set; }

        public override bool IsEnabled
        {
            get => Model.IsEnabled;
            protected set => Model.IsEnabled = value;
        }

        public override string Name
        {
            get => Model.Name;
            protected set => Model.Name = value;
        }

        public override ClassFilters ClassFilter
        {
            get => Model.ClassFilter;
            protected set => Model.ClassFilter = value;
        }

        /// <summary>
        /// Qualified XML name of the rule type these zones belong to, in the advanced analytics
        /// namespace.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes = new[]
        {
            new XmlQualifiedName(@"WrongWayZone", @"urn:schemas-dranetia-com:onvif:advanced_analytics:1"),
        };

        /// <summary>
        /// Loaded by Init and written back unchanged by PopulateZoneItem; nothing in this class
        /// edits it.
        /// </summary>
        public ushort MinTriggerAngle { get; private set; }
        public List<Point> Zone { get; }
        public Types.Direction Direction { get; private set; }

        private void Init()
        {
            // Cleared first so that a reload after a successful update replaces the points instead
            // of appending a second quadrilateral.
            Zone.Clear();
            Model.Name = _zoneItem.FriendlyName;
            // The item stores the flag as a byte and only 1 counts as enabled; PopulateZoneItem
            // writes 1 or 0 back.
            Model.IsEnabled = _zoneItem.Enabled == 1;
            Model.ClassFilter = _zoneItem.ObjectType.GetClassFilter();
            Model.Severity = _zoneItem.Severity;
            Id = _zoneItem.Id;
            MinTriggerAngle = _zoneItem.MinTriggerAngle;
            Direction = new Direction(new Point(_zoneItem.Direction.X, _zoneItem.Direction.Y), _zoneItem.Direction.Angle);
            foreach (var point in _zoneItem.Quadrilateral.OrEmpty())
            {
                Zone.Add(new Point(point.X, point.Y));
            }
        }

        /// <summary>
        /// Maps a stored angle a to the overlay's angle, 180 − a wrapped into 0–360. For example,
        /// 45 gives 225 and then 135; 270 gives 450, then 90, then back to 270; and 180 gives 360
        /// and then 0, because only sums above 360 are reduced.
        /// </summary>
        private UInt16 ToCounterflowAngle(ushort angle)
        {
            var newAngle = (UInt16)(angle + 180);
            if (newAngle > 360)
            {
                newAngle -= 360;
            }

            newAngle = (UInt16)(360 - newAngle);
            return newAngle;
        }

        /// <summary>
        /// Same arithmetic as ToCounterflowAngle, so the mapping undoes itself: 135 gives 315, then
        /// 360 − 315 = 45, which is the angle that produced 135.
        /// </summary>
        private UInt16 FromCounterflowAngle(ushort counterflowAngle)
        {
            var newAngle = (UInt16)(counterflowAngle + 180);
            if (newAngle > 360)
            {
                newAngle -= 360;
            }
            newAngle = (UInt16)(360 - newAngle);
            return newAngle;
        }

        private class WrongWayZoneManager : IRuleManager, IReparentable
        {
            private readonly WrongWayZone _parent;

            public WrongWayZoneManager(WrongWayZone parent) => _parent = parent;

            public void ReparentTo(IRule rule)
            {
                // The transform reads the old parent's bounds, so it must run before ParentRule is
                // reassigned.
                var transformedPoints = Utilities.TransformPoints(_parent.Zone, _parent.ParentRule.MaxBounds, rule.MaxBounds);
                _parent.Zone.ClearAndAddRange(transformedPoints);
                _parent.ParentRule = rule;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                // Zone points are scaled from the rule's bounds into the drawing surface's fixed
                // bounds, and the angle is converted. The capability flags limit editing to a
                // convex shape of at most four vertices whose points cannot be deleted.
                var counterflow = new CounterflowOverlay(Utilities.TransformPoints(_parent.Zone, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds),
                    _parent.ToCounterflowAngle(_parent.Direction.Angle),
                    _parent.Model.ClassFilter.GetClassTypes());
                counterflow.Capabilities.MaxVertices = 4;
                counterflow.Capabilities.IsConcaveSupported = false;
                counterflow.Capabilities.CanDeletePoints = false;
                model.Counterflows.Add(counterflow);
                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var updateModel = ruleModel as WrongWayZoneModel;

                var rule = _parent.ParentRule as WrongWayZoneRule;

                // Other zones are reserialized from their own models with no drawing model, so
                // only this zone takes geometry from the edited drawing.
                var zones = rule.Zones
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((WrongWayZoneManager)x.Manager).PopulateZoneItem(x.Model, null));

                // Saved before PopulateZoneItem overwrites them, so a rejected update can restore
                // them.
                var previousDirection = _parent._zoneItem.Direction;
                var previousQuadrilateral = _parent._zoneItem.Quadrilateral;
                var zone = PopulateZoneItem(updateModel, ixsarioModel);

                var newZones = zones.Append(zone);

                // The whole zone list replaces the Zones element, and the rule is sent under its
                // original name.
                rule.Args.RuleInfo.SetElementValue("Zones", newZones);
                _parent.TrimUnsupportedParameters();
                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                if (outcome.Success && adding)
                {
                    // When adding, the zone joins the rule's list only after the camera accepts
                    // it, and only if no zone with the same Id is already there.
                    var addZone = rule.Zones.Any(x => x.Id == _parent.Id);
                    if (!addZone)
                    {
                        rule.Zones.Add(_parent);
                    }
                }

                if (outcome.Success)
                {
                    // Reloads Model, Zone and Direction from the item just sent.
                    _parent.Init();
                }
                else
                {
                    // Rewrites the item from the unchanged Model and restores the saved direction
                    // and quadrilateral, so the item again carries the pre-edit values.
                    PopulateZoneItem(_parent.Model, null);
                    _parent._zoneItem.Direction = previousDirection;
                    _parent._zoneItem.Quadrilateral = previousQuadrilateral;
                }

                return outcome;
            }

            public async Task<bool> Delete()
            {
                // Deletion sends the rule with every other zone. The local list loses this zone
                // only when the camera accepts the update.
                var rule = _parent.ParentRule as WrongWayZoneRule;
                var zones = rule.Zones
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((WrongWayZoneManager)x.Manager).PopulateZoneItem(x.Model, null));
                rule.Args.RuleInfo.SetElementValue("Zones", zones);
                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
                if (outcome.Success)
                {
                    rule.Zones.Remove(_parent);
                }
                else
                {
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                }

                return outcome.Success;
            }

            private XmlElement PopulateZoneItem(WrongWayZoneModel ruleModel, IxsarioModel ixsarioModel)
            {
                // Copies the model fields into the shared zone item. Geometry is replaced only
                // when a valid drawing model with a valid first counterflow is given; otherwise
                // the item keeps its current direction and quadrilateral.
                _parent._zoneItem.FriendlyName = ruleModel.Name;
                _parent._zoneItem.Enabled = (byte)(ruleModel.IsEnabled ? 1 : 0);
                _parent._zoneItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
                _parent._zoneItem.Severity = ruleModel.Severity;
                _parent._zoneItem.MinTriggerAngle = _parent.MinTriggerAngle;

                if (ixsarioModel.IsValid())
                {
                    var counterflow = ixsarioModel.Counterflows.FirstOrDefault();
                    if (counterflow.IsValid())
                    {
                        // The region's centroid becomes the direction point, and the overlay angle
                        // is mapped back through FromCounterflowAngle. For example, an overlay
                        // angle of 135 is stored as 45.
                        var centroid = counterflow.Region.ToList().CalculatePolygonCentroid();
                        var angle = _parent.FromCounterflowAngle((ushort)counterflow.Angle);
                        var direction = new Direction(centroid, angle);
                        var zones = counterflow.Region.ToArray();
                        _parent._zoneItem.Direction = new WrongWayZoneDirection
                        {
                            X = direction.Point.X,
                            Y = direction.Point.Y,
                            Angle = direction.Angle
                        };
                        // Sized from the region, so the stored quadrilateral has as many points as
                        // were drawn.
                        _parent._zoneItem.Quadrilateral = new WrongWayZonePoint[zones.Length];
                        for (var i = 0; i < zones.Length; i++)
                        {
                            _parent._zoneItem.Quadrilateral[i] = new WrongWayZonePoint
                            { X = zones[i].X, Y = zones[i].Y };
                        }
                    }
                }

                return _parent._zoneItem.Serialize();
            }
        }
    }
}
