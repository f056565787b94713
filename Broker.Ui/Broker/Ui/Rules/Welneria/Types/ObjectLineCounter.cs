/*
 * Represents one counting line inside an object line counter rule and handles editing it. The
 * deserialized counter item is copied by Init into a view model, start and end points, and an
 * event trigger. The nested manager draws the line as a beam overlay whose direction comes from
 * the model, moves it between rules with different bounds, and writes changes by rebuilding the
 * parent rule's whole Lines element from every line and sending the rule to the device. After a
 * successful update, Init runs again so the in-memory state matches what was sent.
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
    /// Each instance wraps one ObjectLineCounterItem and writes edits into that same object.
    /// </summary>
    internal class ObjectLineCounter : BaseRuleItem
    {
        public static readonly string FriendlyName = Strings.ObjectCounterTitle;

        /// <summary>
        /// The qualified rule type this item handles.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        {
            new XmlQualifiedName("ObjectLineCounter", "urn:schemas-dranetia-com:onvif:advanced_analytics:1")
        };
        
        private readonly ObjectLineCounterItem _counterItem;
        private readonly ILogger _logger;

        /// <summary>
        /// Model and Manager are created before Init, because Init fills the model.
        /// </summary>
        public ObjectLineCounter(IRule parentRule, ObjectLineCounterItem counterItem) : base(parentRule)
        {
            _counterItem = counterItem;
            _logger = Utilities.CreateLogger<ObjectLineCounter>();
            Model = new ObjectLineCounterModel();
            Manager = new ObjectLineCounterManager(this);
            AnalyticName = FriendlyName;
            Init();
        }
        
        private class ObjectLineCounterManager : IRuleManager, IReparentable
        {
            private readonly ObjectLineCounter _parent;

            public ObjectLineCounterManager(ObjectLineCounter parent)
            {
                _parent = parent;
            }

            public void ReparentTo(IRule rule)
            {
                // Start and End are rescaled together from the current parent's bounds to the new
                // parent's bounds. This has to happen before ParentRule is replaced, because it
                // reads the old bounds. Index 0 is the start point and index 1 is the end point.
                var newPoints = Utilities.TransformPoints(new List<Point>(2) {_parent.Start, _parent.End}, _parent.ParentRule.MaxBounds, rule.MaxBounds);
                _parent.Start = newPoints[0];
                _parent.End = newPoints[1];
                _parent.ParentRule = rule;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                
                // Points are kept in rule coordinates, so they are rescaled to the overlay
                // control's fixed bounds for display.
                var newPoints = Utilities.TransformPoints(new List<Point>(2) {_parent.Start, _parent.End}, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds);
                
                // The counting type chosen in the model sets the beam direction, and the class
                // filter sets which object classes are shown.
                var overlay = new BeamOverlay(newPoints[0], newPoints[1], _parent.Model.Type.GetBeamDirection(), _parent.Model.ClassFilter.GetClassTypes());

                model.Beams.Add(overlay);

                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var updateModel = ruleModel as ObjectLineCounterModel;

                // The parent must be an ObjectLineCounterRule, since the rule's full line list is
                // needed to rebuild the Lines element.
                var rule = _parent.ParentRule as ObjectLineCounterRule;

                // For every other line, its stored item is refreshed from its own model. Passing
                // null as the overlay model means those lines get no new points from any overlay.
                // The query is lazy, so this runs when the sequence is enumerated.
                var existingLines = rule.Lines
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((ObjectLineCounterManager) x.Manager).PopulateCounterItem(x.Model, null));

                // PopulateCounterItem assigns new point objects instead of changing these ones, so
                // the saved references keep the old coordinates for the rollback below.
                var previousStart = _parent._counterItem.StartPoint;
                var previousEnd = _parent._counterItem.EndPoint;

                var item = PopulateCounterItem(updateModel, ixsarioModel);

                // The edited line goes at the end of the rebuilt list, whatever its earlier
                // position was.
                var lines = existingLines.Append(item);
                
                rule.Args.RuleInfo.SetElementValue("Lines", lines, true);

                // Parameters the device does not list are removed before sending, so the request
                // only carries names it reports.
                _parent.TrimUnsupportedParameters();
                
                // The rule is identified by the name it had when it was loaded.
                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                // A new line joins the rule's list only after the device accepts it, and only once
                // per Id.
                if (outcome.Success && adding && !rule.Lines.Any(x => x.Id == _parent.Id))
                {
                    rule.Lines.Add(_parent);
                }

                if (outcome.Success)
                {
                    // Reloads Start, End, Trigger and Model from the item that was just sent.
                    _parent.Init();
                }
                else
                {
                    // Only the two end points are rolled back. The other fields written by
                    // PopulateCounterItem stay in the item.
                    _parent._counterItem.StartPoint = previousStart;
                    _parent._counterItem.EndPoint = previousEnd;
                }

                return outcome;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent.ParentRule as ObjectLineCounterRule;

                // Rebuilds the Lines element without this line. The other lines are written out
                // from their current models.
                var lines = rule.Lines
                    .Where(x => x.Id != _parent.Id)
                    .Select(x => ((ObjectLineCounterManager) x.Manager).PopulateCounterItem(x.Model, null));

                rule.Args.RuleInfo.SetElementValue("Lines", lines, true);

                var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                if (outcome.Success)
                {
                    // The line leaves the in-memory list only after the device confirms the
                    // change.
                    rule.Lines.Remove(_parent);
                }
                else
                {
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);
                }

                return outcome.Success;
            }
            
            /// <summary>
            /// Writes the model's values into this manager's counter item and serializes it.
            /// Enabled flags are stored as 1 or 0. The end points change only when an overlay model
            /// with a usable first beam is given.
            /// </summary>
            private XmlElement PopulateCounterItem(ObjectLineCounterModel ruleModel, IxsarioModel ixsarioModel)
            {
                _parent._counterItem.FriendlyName = ruleModel.Name;
                _parent._counterItem.Enabled = (byte) (ruleModel.IsEnabled ? 1 : 0);
                _parent._counterItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
                _parent._counterItem.Severity = ruleModel.Severity;
                _parent._counterItem.LeftLabel = ruleModel.LeftLabel;
                _parent._counterItem.RightLabel = ruleModel.RightLabel;
                // Converts the model's counting type into the item's direction value. Init turns
                // it back the same way.
                _parent._counterItem.Type = ruleModel.Type.GetDirectionType();

                // A new trigger object is built on every call, so any trigger settings not set
                // here are dropped from the item.
                _parent._counterItem.EventTrigger = new ObjectLineCounterEventTrigger
                {
                    Enabled = (byte) (ruleModel.IsEventEnabled ? 1 : 0),
                    EventWindowSeconds = ruleModel.EventWindowSeconds,
                    MaximumCountThreshold = ruleModel.EventMaxCountThreshold,
                    EventWindowSecondsSpecified = ruleModel.EventWindowSecondsSpecified,
                };

                if (ixsarioModel.IsValid())
                {
                    var overlay = ixsarioModel.Beams.FirstOrDefault();

                    if (overlay.IsValid())
                    {
                        // For example, a beam from 4000,4000 to 6000,6000 stores those two values
                        // as StartPoint and EndPoint.
                        _parent._counterItem.StartPoint = new ObjectLineCounterPoint
                        {
                            X = overlay.Start.X,
                            Y = overlay.Start.Y
                        };

                        _parent._counterItem.EndPoint = new ObjectLineCounterPoint
                        {
                            X = overlay.End.X,
                            Y = overlay.End.Y
                        };
                    }
                }

                // The serialized element is what is placed into the rule's Lines element.
                return Utilities.Serialize(_parent._counterItem);
            }
        }

        public ObjectLineCounterModel Model { get; }
        
        /// <summary>
        /// Built from the item's trigger on each Init, and used to fill the model's event fields.
        /// </summary>
        public EventTrigger Trigger { get; private set; }

        /// <summary>
        /// Start and End are in the parent rule's coordinate space.
        /// </summary>
        public Point Start { get; private set; }
        
        public Point End { get; private set; }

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
            Id = _counterItem.Id;
            Trigger = new EventTrigger(_counterItem.EventTrigger);
            // Requires the item to have both a start point and an end point, since their
            // coordinates are read directly.
            Start = new Point(_counterItem.StartPoint.X, _counterItem.StartPoint.Y);
            End = new Point(_counterItem.EndPoint.X, _counterItem.EndPoint.Y);
            
            Model.Name = _counterItem.FriendlyName;
            // Only the byte value 1 counts as enabled.
            Model.IsEnabled = _counterItem.Enabled == 1;
            Model.ClassFilter = _counterItem.ObjectType.GetClassFilter();
            Model.Severity = _counterItem.Severity;
            Model.LeftLabel = _counterItem.LeftLabel;
            Model.RightLabel = _counterItem.RightLabel;
            Model.Type = _counterItem.Type.GetDirectionType();
            // The event settings are copied from Trigger rather than from the raw item, so the
            // model shows the trigger's reading of them.
            Model.IsEventEnabled = Trigger.IsEnabled;
            Model.EventMaxCountThreshold = Trigger.MaximumCountThreshold;
            Model.EventWindowSeconds = Trigger.EventWindowSeconds;
            Model.EventWindowSecondsSpecified = Trigger.EventWindowSecondsSpecified;
        }
    }
}
