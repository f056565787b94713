/*
 * Wraps one ObjectInZoneItem from an ObjectInZoneRule's Zones element, copying its fields and
 * polygon into editable properties. The nested manager reloads the zone from the camera, builds
 * the overlay model for the editor, and on update or delete rewrites the rule's whole Zones
 * element from every sibling zone before sending it with UpdateRule. The base constructor starts
 * fetching the camera's supported rules in the background, and TrimUnsupportedParameters blocks
 * until that fetch finishes.
 */
using Broker.Common.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Rules.Dranetia.Types.AnalyticTypes;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Point = System.Windows.Point;

namespace Broker.Ui.Rules.Dranetia.Types
{
    internal class DetectionZone : BaseRuleItem
    {
        public static readonly string FriendlyName = Strings.ObjectInZoneTitle;
        private readonly ILogger<DetectionZone> _logger;

        /// <summary>
        /// The raw camera item; Serialize writes the property values back into it in place, and
        /// Reload replaces it with a freshly fetched one.
        /// </summary>
        private ObjectInZoneItem _zoneItem;

        /// <summary>
        /// TrimUnsupportedParameters deletes each name in this list that the camera's supported
        /// rule does not describe.
        /// </summary>
        protected override IEnumerable<string> AllRuleParameters => DranetiaRules.ObjectInZoneParameters;

        public override string AnalyticName { get; protected set; }

        public override string Id { get; protected set; }

        public override string Name { get; set; }

        public override bool IsEnabled { get; set; }

        public override ClassFilters ObjectType { get; set; }

        public override IRuleManager Manager { get; protected set; }

        public ushort Sensitivity { get; set; }

        public ushort Severity { get; set; }

        public List<Point> Polygon { get; }

        /// <summary>
        /// The base constructor runs first, so the supported-rules fetch is already under way when
        /// Init copies the item.
        /// </summary>
        public DetectionZone(IRule parentRule, ObjectInZoneItem zoneItem) : base(parentRule)
        {
            _zoneItem = zoneItem;
            _logger = Utilities.CreateLogger<DetectionZone>();
            Manager = new DetectionZoneManager(this);
            AnalyticName = FriendlyName;
            Polygon = new List<Point>();
            Init();
        }

        private void Init()
        {
            // Cleared first because Reload calls Init again on the same instance, which would
            // otherwise append the points a second time.
            Polygon.Clear();

            Id = _zoneItem.Id;
            Name = _zoneItem.FriendlyName;
            // Only the byte value 1 means enabled; 0 or any other value reads as disabled.
            IsEnabled = _zoneItem.Enabled == 1;
            Sensitivity = _zoneItem.Sensitivity;
            Severity = _zoneItem.Severity;
            ObjectType = _zoneItem.ObjectType.GetClassFilter();

            foreach (var point in _zoneItem.Polygon)
                Polygon.Add(new Point(point.x, point.y));
        }

        private class DetectionZoneManager : IRuleManager, IReparentable
        {
            private readonly DetectionZone _parent;

            public DetectionZoneManager(DetectionZone parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// The points are mapped from the old parent's MaxBounds to the new rule's bounds
            /// before ParentRule is swapped, since TransformPoints reads the old bounds through
            /// _parent.ParentRule.
            /// </summary>
            public void ReparentTo(IRule rule)
            {
                var polygon = Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, rule.MaxBounds);

                _parent.Polygon.ClearAndAddRange(polygon);
                _parent.ParentRule = rule;
            }

            /// <summary>
            /// Fetches every rule, builds an ObjectInZoneRule for each of that type, and takes the
            /// zone with this Id from the first rule that holds it; returns false when none
            /// matches.
            /// </summary>
            public async Task<bool> Reload()
            {
                var rule = _parent.ParentRule as ObjectInZoneRule;
                var parent = (await rule.Args.Onvif.GetRules())
                    .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectInZone)
                    .Select(x => new ObjectInZoneRule(new CameraBrandArgs(rule.Args.Onvif, x)))
                    .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id))
                    ?.Zones.FirstOrDefault(x => x.Id == _parent.Id);

                if (parent == null)
                    return false;

                // Adopts the fetched item and reruns Init, so this same instance refreshes in
                // place and the fetched DetectionZone is dropped.
                _parent._zoneItem = parent._zoneItem;
                _parent.Init();
                return true;
            }

            /// <summary>
            /// Wraps the polygon, mapped from the rule's bounds into IxsarioModel.MaxBounds, in one
            /// RegionOverlay tagged with the zone's class types.
            /// </summary>
            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                var region = new RegionOverlay(Utilities.TransformPoints(_parent.Polygon, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds)
                    , _parent.ObjectType.GetClassTypes());

                model.Regions.Add(region);
                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var rule = _parent.ParentRule as ObjectInZoneRule;
                // Every other zone is serialized with a null model, and this zone from the edited
                // model is appended last, so after saving it sits at the end of the list.
                var elements = rule.Zones.Where(x => x.Id != _parent.Id)
                    .Select(x => ((DetectionZoneManager)x.Manager).Serialize(null));
                var element = Serialize(ixsarioModel);
                elements = elements.Append(element);

                rule.Args.RuleInfo.SetElementValue("Zones", elements, true);
                // Runs after the Zones element is written, removing every parameter the camera
                // does not support before the rule is sent.
                _parent.TrimUnsupportedParameters();

                var success = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                if (success.Success && adding)
                {
                    // The Id check keeps a zone that is already listed from being added twice.
                    if (!rule.Zones.Any(x => x.Id == _parent.Id))
                        rule.Zones.Add(_parent);
                }

                return success;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent.ParentRule as ObjectInZoneRule;
                // Writes the Zones element without this zone; the local list is changed only if
                // the camera accepts it, and otherwise the failure is logged.
                var elements = rule.Zones.Where(x => x.Id != _parent.Id)
                    .Select(x => ((DetectionZoneManager)x.Manager).Serialize(null));
                rule.Args.RuleInfo.SetElementValue("Zones", elements, true);

                var success = (await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName)).Success;
                if (success)
                    rule.Zones.Remove(_parent);
                else
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);

                return success;
            }

            private XmlElement Serialize(IxsarioModel model)
            {
                // The property values are always written into the item; the polygon is replaced
                // only when the model and its first region both pass IsValid, so sibling zones
                // passed null keep their stored points.
                _parent._zoneItem.FriendlyName = _parent.Name;
                _parent._zoneItem.Enabled = (byte) (_parent.IsEnabled ? 1 : 0);
                _parent._zoneItem.ObjectType = _parent.ObjectType.GetObjectType();
                _parent._zoneItem.Severity = _parent.Severity;
                _parent._zoneItem.Sensitivity = _parent.Sensitivity;

                if (model.IsValid())
                {
                    var overlay = model.Regions.FirstOrDefault();
                    if (overlay.IsValid())
                    {
                        _parent.Polygon.Clear();
                        _parent.Polygon.AddRange(overlay.Region);

                        // A new array sized to the point count; for example, four editor points
                        // give four ObjectInZonePoint entries holding their X and Y.
                        _parent._zoneItem.Polygon = new ObjectInZonePoint[_parent.Polygon.Count];

                        for (var them = 0; them < _parent.Polygon.Count; them++)
                        {
                            _parent._zoneItem.Polygon[them] = new ObjectInZonePoint();
                            _parent._zoneItem.Polygon[them].x = _parent.Polygon[them].X;
                            _parent._zoneItem.Polygon[them].y = _parent.Polygon[them].Y;
                        }
                    }
                }

                return _parent._zoneItem.Serialize();
            }
        }
    }
}
