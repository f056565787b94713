/*
 * Represents one detection zone inside an object-in-zone rule and handles editing it. The
 * deserialized zone item is copied into a view model and a polygon by Init. The nested manager
 * draws the polygon as a region overlay, moves it between rules with different coordinate bounds,
 * and writes changes back by rebuilding the parent rule's whole Zones element from every zone and
 * sending the rule to the device. After a successful update, Init runs again so the model matches
 * what was sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Overlays;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Welneria;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Welneria.Types.AnalyticTypes;
using Broker.Ui.Rules.Welneria.Types.Capabilities;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Welneria.Types
{
    /// <summary>
    /// Each instance wraps one ObjectInZoneItem and writes edits into that same object.
    /// </summary>
    internal class DetectionZone : BaseRuleItem
    {
        public static readonly string FriendlyName = Strings.ObjectInZoneTitle;

        /// <summary>
        /// The qualified rule type this item handles.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        {
            new XmlQualifiedName("ObjectInZone", "urn:schemas-dranetia-com:onvif:advanced_analytics:1")
        };
        
        private readonly ILogger _logger;
        private readonly ObjectInZoneItem _zoneItem;
        
        /// <summary>
        /// Model, Manager and Polygon are created before Init, because Init fills Model and
        /// Polygon.
        /// </summary>
        public DetectionZone(IRule parentRule, ObjectInZoneItem zoneItem) : base(parentRule)
        {
            _zoneItem = zoneItem;
            _logger = Utilities.CreateLogger<DetectionZone>();
            Model = new DetectionZoneModel();
            Manager = new DetectionZoneManager(this);
            AnalyticName = FriendlyName;
            Polygon = new List<Point>();
            Init();
        }

        private class DetectionZoneManager : IRuleManager, IReparentable
        {
            private readonly DetectionZone _parent;

            public DetectionZoneManager(DetectionZone parent)
            {
                _parent = parent;
            }

            public void ReparentTo(IRule rule)
            {
                // Rescales the polygon from the current parent's bounds to the new parent's
                // bounds. This has to happen before ParentRule is replaced, because it reads the
                // old bounds. For example, a point at 5000,5000 in a 10000 by 10000 rule maps to
                // the matching position in the new bounds.
                var newPoints = Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, rule.MaxBounds);
                _parent.Polygon.ClearAndAddRange(newPoints);
                _parent.ParentRule = rule;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();

                // Polygon points are kept in rule coordinates, so they are rescaled to the overlay
                // control's fixed bounds for display.
                var overlay = new RegionOverlay(Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds), _parent.Model.ClassFilter.GetClassTypes());

                model.Regions.Add(overlay);

                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var updateModel = ruleModel as DetectionZoneModel;
                
                // The parent must be an ObjectInZoneRule, since the rule's full zone list is
                // needed to rebuild the Zones element.
                var rule = _parent.ParentRule as ObjectInZoneRule;

                // For every other zone, its stored item is refreshed from its own model. Passing
                // null as the overlay model means those zones get no new polygon from any overlay.
                // The query is lazy, so this runs when the sequence is enumerated.
                var existingZones = rule.Zones
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((DetectionZoneManager) x.Manager).PopulateZoneItem(x.Model, null));

                // PopulateZoneItem replaces the Polygon array with a new one, so this saved
                // reference still holds the old points for the rollback below.
                var previousPolygon = _parent._zoneItem.Polygon;

                var item = PopulateZoneItem(updateModel, ixsarioModel);

                // The edited zone goes at the end of the rebuilt list, whatever its earlier
                // position was.
                var zones = existingZones.Append(item);
                
                rule.Args.RuleInfo.SetElementValue("Zones", zones, true);

                // Parameters the device does not list are removed before sending, so the request
                // only carries names it reports.
                _parent.TrimUnsupportedParameters();

                // The rule is identified by the name it had when it was loaded.
                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                // A new zone joins the rule's list only after the device accepts it, and only once
                // per Id.
                if (outcome.Success && adding && !rule.Zones.Any(x => x.Id == _parent.Id))
                {
                    rule.Zones.Add(_parent);
                }

                if (outcome.Success)
                {
                    // Reloads Model and Polygon from the item that was just sent.
                    _parent.Init();
                }
                else
                {
                    // Only the polygon is rolled back here. The name, state and filter written by
                    // PopulateZoneItem stay in the item.
                    _parent._zoneItem.Polygon = previousPolygon;
                }

                return outcome;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent.ParentRule as ObjectInZoneRule;

                // Rebuilds the Zones element without this zone. The other zones are written out
                // from their current models.
                var zones = rule.Zones
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((DetectionZoneManager) x.Manager).PopulateZoneItem(x.Model, null));
                
                rule.Args.RuleInfo.SetElementValue("Zones", zones, true);
                
                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                if (outcome.Success)
                {
                    // The zone leaves the in-memory list only after the device confirms the
                    // change.
                    rule.Zones.Remove(_parent);
                }
                else
                {
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                }

                return outcome.Success;
            }

            /// <summary>
            /// Writes the model's values into this manager's zone item and serializes it. Enabled
            /// is stored as 1 or 0. The polygon is replaced only when an overlay model with a
            /// usable first region is given. For example, a four-point region produces a new
            /// four-element Polygon array.
            /// </summary>
            private XmlElement PopulateZoneItem(DetectionZoneModel ruleModel, IxsarioModel ixsarioModel)
            { 
                _parent._zoneItem.FriendlyName = ruleModel.Name;
                _parent._zoneItem.Enabled = (byte) (ruleModel.IsEnabled ? 1 : 0);
                _parent._zoneItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
                _parent._zoneItem.Severity = ruleModel.Severity;
                _parent._zoneItem.Sensitivity = ruleModel.Sensitivity;

                if (ixsarioModel.IsValid())
                {
                    var overlay = ixsarioModel.Regions.FirstOrDefault();

                    if (overlay.IsValid())
                    {
                        var points = overlay.Region.ToArray();
                        _parent._zoneItem.Polygon = new ObjectInZonePoint[points.Length];
                        for (int i = 0; i < points.Length; i++)
                        {
                            _parent._zoneItem.Polygon[i] = new ObjectInZonePoint
                            {
                                X = points[i].X,
                                Y = points[i].Y
                            };
                        }                        
                    }
                }

                // The serialized element is what is placed into the rule's Zones element.
                return Utilities.Serialize(_parent._zoneItem);
            }
        }

        public DetectionZoneModel Model { get; }

        /// <summary>
        /// Zone corners in the parent rule's coordinate space.
        /// </summary>
        public List<Point> Polygon { get; }

        public override string Id { get; protected set; }

        public override IRuleManager Manager { get; protected set; }

        public override string AnalyticName { get; protected set; }

        /// <summary>
        /// These overrides read and write the model, so edits to the model show up on the item at
        /// once.
        /// </summary>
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

        private void Init()
        {
            // Cleared first so that calling Init again after an update replaces the points instead
            // of adding to them.
            Polygon.Clear();
            
            Id = _zoneItem.Id;
            Model.Name = _zoneItem.FriendlyName;
            // Only the byte value 1 counts as enabled.
            Model.IsEnabled = _zoneItem.Enabled == 1;
            
            Model.ClassFilter = _zoneItem.ObjectType.GetClassFilter();
            Model.Sensitivity = _zoneItem.Sensitivity;
            Model.Severity = _zoneItem.Severity;

            // A missing polygon gives an empty point list.
            foreach (var i in _zoneItem.Polygon.OrEmpty())
            {
                Polygon.Add(new Point(i.X, i.Y));
            }
        }
    }
}
