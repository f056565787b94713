/*
 * Wraps one wrong-way (counterflow) zone of a Welneria rule by copying a WrongWayZoneItem into a
 * WrongWayZoneModel, a polygon and a Direction. Its nested manager turns that state into a canvas
 * overlay and back again. Edits flow from the canvas model through PopulateZoneItem into the
 * shared zone item. That item is then serialized together with every sibling zone into the parent
 * rule's Zones element and sent to the camera with UpdateRule. Update overwrites the zone item
 * first and restores a saved copy if the camera rejects the change; after success, Init re-reads
 * the item into the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Interfaces;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Welneria;
using Broker.AnalyticsConfig.Rules.Welneria.Types.AnalyticTypes;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Strings = Broker.AnalyticsConfig.Resources.Languages.Strings;

namespace Broker.AnalyticsConfig.Rules.Welneria.Types
{
    internal class WrongWayZone : BaseRuleItem
    {
        public static readonly string FriendlyName = Strings.ObjectCounterflowTitle;
        public static readonly XmlQualifiedName[] RuleTypes = { new XmlQualifiedName("WrongWayZone", "urn:schemas-dranetia-com:onvif:advanced_analytics:1") };

        private readonly ILogPipeService<WrongWayZone> _logger;
        /// <summary>
        /// Device-side item that Init reads from and PopulateZoneItem writes to, so the wrapper's
        /// properties only reflect edits after Init runs again.
        /// </summary>
        private readonly WrongWayZoneItem _zoneItem;

        public WrongWayZone(IRule parentRule, WrongWayZoneItem zoneItem) : base(parentRule)
        {
            _zoneItem = zoneItem;
            _logger = Broker.Common.Types.Utilities.CreateLogger<WrongWayZone>();
            // Model and Zone must exist before Init, which fills both; Manager keeps a back
            // reference to this instance.
            Model = new WrongWayZoneModel();
            Manager = new WrongWayZoneManager(this);
            AnalyticName = FriendlyName;
            Zone = new List<Point>();
            Init();
        }

        public WrongWayZoneModel Model { get; }

        /// <summary>
        /// Copied from the item by Init and written back unchanged by PopulateZoneItem; no canvas
        /// edit changes it.
        /// </summary>
        public ushort MinTriggerAngle { get; private set; }

        /// <summary>
        /// Polygon in the parent rule's MaxBounds coordinates; GetModel and ReparentTo rescale it
        /// from there.
        /// </summary>
        public List<Point> Zone { get; }

        /// <summary>
        /// Holds the device angle, not the overlay angle; GetModel converts it with
        /// ToCounterflowAngle.
        /// </summary>
        public Direction Direction { get; private set; }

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
        /// Rebuilds every wrapper property from the zone item. Zone is cleared first so that
        /// repeated calls after each successful Update do not append duplicate corners. Enabled
        /// counts as on only when it equals 1, and a missing Quadrilateral yields an empty zone.
        /// </summary>
        private void Init()
        {
            Zone.Clear();
            Model.Name = _zoneItem.FriendlyName;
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
        /// Computes 360 minus (angle + 180, reduced by 360 when above 360). For example, 30 gives
        /// 210 then 150, 90 stays 90, and 180 gives 360 then 0.
        /// </summary>
        private ushort ToCounterflowAngle(ushort angle)
        {
            var angleNew = (ushort)(angle + 180);
            if (angleNew > 360)
            {
                angleNew -= 360;
            }

            angleNew = (ushort)(360 - angleNew);
            return angleNew;
        }

        /// <summary>
        /// Uses the same formula as ToCounterflowAngle, so a round trip returns the input: 150
        /// gives 330 then 30.
        /// </summary>
        private ushort FromCounterflowAngle(ushort counterflowAngle)
        {
            var angleNew = (ushort)(counterflowAngle + 180);
            if (angleNew > 360)
            {
                angleNew -= 360;
            }

            angleNew = (ushort)(360 - angleNew);
            return angleNew;
        }

        /// <summary>
        /// Carries out the canvas and camera operations for its parent zone, reaching into the
        /// parent's private item and logger.
        /// </summary>
        private class WrongWayZoneManager : IRuleManager, IReparentable
        {
            private readonly WrongWayZone _parent;

            public WrongWayZoneManager(WrongWayZone parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// Rescales the zone from the old rule's bounds to the new rule's bounds before
            /// switching ParentRule, because the source rectangle is read from the current parent.
            /// Points outside the old bounds end up on the new rule's border.
            /// </summary>
            public void ReparentTo(IRule rule)
            {
                var transformedPoints = Broker.AnalyticsConfig.Types.Utilities.TransformPoints(_parent.Zone, _parent.ParentRule.MaxBounds, rule.MaxBounds);
                _parent.Zone.ClearAndAddRange(transformedPoints);
                _parent.ParentRule = rule;
            }

            /// <summary>
            /// Builds a canvas model holding one counterflow overlay. The zone is rescaled into the
            /// canvas bounds and the angle is converted for the overlay. Editing is limited to four
            /// convex corners that cannot be deleted. displayOnly is not read.
            /// </summary>
            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var ixsarioModel = new IxsarioModel();
                var overlay = new CounterflowOverlay(_parent.Zone.TransformPoints(_parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds),
                    _parent.ToCounterflowAngle(_parent.Direction.Angle),
                    _parent.Model.ClassFilter.GetClassTypes());
                overlay.Capabilities.MaxVertices = 4;
                overlay.Capabilities.IsConcaveSupported = false;
                overlay.Capabilities.CanDeletePoints = false;
                ixsarioModel.Counterflows.Add(overlay);
                return Task.FromResult(ixsarioModel);
            }

            /// <summary>
            /// Writes the edited model into this zone's item, rebuilds the whole Zones element from
            /// every zone of the parent rule, and sends it to the camera. On success, the zone is
            /// added to the rule when adding is set and no zone with the same Id is listed, and
            /// Init refreshes the wrapper. On failure, the item's fields are restored from the
            /// saved tuple.
            /// </summary>
            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var updateModel = ruleModel as WrongWayZoneModel;
                var rule = _parent.ParentRule as WrongWayZoneRule;
                var zoneItem = _parent._zoneItem;
                // Snapshot taken before PopulateZoneItem overwrites these fields; MinTriggerAngle
                // is left out because it is written back from the wrapper's own value.
                var saved = (zoneItem.FriendlyName, zoneItem.Enabled, zoneItem.ObjectType, zoneItem.Severity, zoneItem.Direction, zoneItem.Quadrilateral);
                // Sibling zones receive a default canvas model, so PopulateZoneItem changes their
                // items only if IsValid accepts that value; in every case their current item is
                // serialized. The query is lazy and runs when SetElementValue enumerates it.
                var zoneItems = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((WrongWayZoneManager)x.Manager).PopulateZoneItem(updateModel, default));
                // Runs immediately, so this zone's item already holds the edits when the siblings
                // are serialized.
                var item = PopulateZoneItem(updateModel, ixsarioModel);
                var allItems = zoneItems.Append(item);
                // replaceChildren drops the previous zone list, so the element holds exactly the
                // siblings plus this zone, with this zone last.
                rule.Args.RuleInfo.SetElementValue("Zones", allItems, replaceChildren: true);
                _parent.TrimUnsupportedParameters();
                var result = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
                if (result.Success && adding)
                {
                    if (!rule.Zones.Any(x => x.Id == _parent.Id))
                    {
                        rule.Zones.Add(_parent);
                    }
                }

                if (result.Success)
                {
                    _parent.Init();
                }
                else
                {
                    (zoneItem.FriendlyName, zoneItem.Enabled, zoneItem.ObjectType, zoneItem.Severity, zoneItem.Direction, zoneItem.Quadrilateral) = saved;
                }

                return result;
            }

            /// <summary>
            /// Sends the rule's zone list without this zone, serializing each sibling's current
            /// item through a null canvas model. The local list is changed only after the camera
            /// accepts; otherwise the failure is logged and false is returned.
            /// </summary>
            public async Task<bool> Delete()
            {
                var rule = _parent.ParentRule as WrongWayZoneRule;
                var zoneItems = rule.Zones.Where(x => x.Id != _parent.Id).Select(x => ((WrongWayZoneManager)x.Manager).PopulateZoneItem(_parent.Model, null));
                rule.Args.RuleInfo.SetElementValue("Zones", zoneItems, replaceChildren: true);
                var result = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
                if (result.Success)
                {
                    rule.Zones.Remove(_parent);
                }
                else
                {
                    _parent._logger.LogError($"Failed to delete the rule: {_parent.Name}");
                }

                return result.Success;
            }

            /// <summary>
            /// Copies the rule model and, when present, the first counterflow overlay into the
            /// shared item, then serializes it. The stored direction point is the centroid of the
            /// drawn polygon, and its angle is the overlay angle converted back with
            /// FromCounterflowAngle. With an invalid canvas model, the item is serialized
            /// unchanged.
            /// </summary>
            private XmlElement PopulateZoneItem(WrongWayZoneModel ruleModel, IxsarioModel ixsarioModel)
            {
                if (ixsarioModel.IsValid())
                {
                    _parent._zoneItem.FriendlyName = ruleModel.Name;
                    _parent._zoneItem.Enabled = (byte)(ruleModel.IsEnabled ? 1 : 0);
                    _parent._zoneItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
                    _parent._zoneItem.Severity = ruleModel.Severity;
                    _parent._zoneItem.MinTriggerAngle = _parent.MinTriggerAngle;
                    var counterflowOverlay = ixsarioModel.Counterflows.FirstOrDefault();
                    if (counterflowOverlay.IsValid())
                    {
                        var centroid = counterflowOverlay.Region.ToList().CalculatePolygonCentroid();
                        // The ushort cast drops any fractional part of the overlay angle.
                        var counterflowAngle = _parent.FromCounterflowAngle((ushort)counterflowOverlay.Angle);
                        var direction = new Direction(centroid, counterflowAngle);
                        var quadrilateral = counterflowOverlay.Region.ToArray();
                        _parent._zoneItem.Direction = new WrongWayZoneDirection
                        {
                            X = direction.Point.X,
                            Y = direction.Point.Y,
                            Angle = direction.Angle,
                        };
                        _parent._zoneItem.Quadrilateral = new WrongWayZonePoint[quadrilateral.Length];
                        for (var loop = 0; loop < quadrilateral.Length; loop++)
                        {
                            _parent._zoneItem.Quadrilateral[loop] = new WrongWayZonePoint
                            {
                                X = quadrilateral[loop].X,
                                Y = quadrilateral[loop].Y,
                            };
                        }
                    }
                }

                return _parent._zoneItem.Serialize();
            }
        }
    }
}
