/*
 * Wraps one counting line of a multi-line counter rule as an editable item. Its fields are loaded
 * from an ObjectLineCounterItem and written back to it on save. The nested manager shows the line
 * to the editor as a single beam overlay. On update or delete it rebuilds the parent rule's whole
 * Lines element from every sibling line and uploads the rule over ONVIF. Edits stay in the public
 * properties until Serialize copies them into the shared item record, so a Reload that swaps the
 * record discards unsaved edits.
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

namespace Broker.Ui.Rules.Dranetia.Types
{
    internal class ObjectLineCounter : BaseRuleItem
    {
        /// <summary>
        /// Localized title that the constructor assigns to AnalyticName for every instance.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectCounterTitle;
        private readonly ILogger<ObjectLineCounter> _logger;

        /// <summary>
        /// Backing record that Init reads from and the manager's Serialize mutates in place; Reload
        /// swaps it for the record of a freshly fetched rule.
        /// </summary>
        private ObjectLineCounterItem _counterItem;

        protected override IEnumerable<string> AllRuleParameters => DranetiaRules.ObjectLineCounterParameters;
        public override string AnalyticName { get; protected set; }

        public override string Id { get; protected set; }

        public override string Name { get; set; }

        public override bool IsEnabled { get; set; }

        public override ClassFilters ObjectType { get; set; }

        public override IRuleManager Manager { get; protected set; }

        public ushort Severity { get; set; }

        public WelneriaDirectionTypes Type { get; set; }

        public string LeftLabel { get; set; }

        public string RightLabel { get; set; }

        public EventTrigger Trigger { get; private set; }

        public Point Start { get; private set; }

        public Point End { get; private set; }


        public ObjectLineCounter(IRule parentRule, ObjectLineCounterItem counterItem) : base(parentRule)
        {
            _counterItem = counterItem;
            _logger = Utilities.CreateLogger<ObjectLineCounter>();
            // The manager keeps a reference back to this item and reads and writes its private
            // state, including _counterItem, directly.
            Manager = new ObjectLineCounterManager(this);
            AnalyticName = FriendlyName;

            // Init must run after _counterItem is set, since it copies every property from it.
            Init();
        }

        private void Init()
        {
            Id = _counterItem.Id;
            Name = _counterItem.FriendlyName;
            // Only a stored value of exactly 1 counts as enabled; 0 or any other byte reads as
            // disabled.
            IsEnabled = _counterItem.Enabled == 1;
            Severity = _counterItem.Severity;

            LeftLabel = _counterItem.LeftLabel;
            RightLabel = _counterItem.RightLabel;
            Trigger = new EventTrigger(_counterItem.EventTrigger);

            Start = new Point(_counterItem.StartPoint.x, _counterItem.StartPoint.y);
            End = new Point(_counterItem.EndPoint.x, _counterItem.EndPoint.y);
            ObjectType = _counterItem.ObjectType.GetClassFilter();
            Type = _counterItem.Type.GetDirectionType();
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
                // The end points are rescaled from the current parent's bounds into the new rule's
                // bounds, so this must happen before ParentRule is replaced, because the transform
                // reads the old parent's MaxBounds.
                var beam = Utilities.TransformPoints(new[] {_parent.Start, _parent.End}, _parent.ParentRule.MaxBounds, rule.MaxBounds);

                _parent.Start = beam[0];
                _parent.End = beam[1];
                _parent.ParentRule = rule;
            }

            public async Task<bool> Reload()
            {
                // Fetches every rule from the camera and rebuilds the counter rules of this type.
                // It takes the line with the same Id from the first rule that holds it, matching
                // by Id only, not by rule name.
                var rule = _parent.ParentRule as ObjectLineCounterRule;
                var parent = (await rule.Args.Onvif.GetRules())
                    .Where(x => x.RuleType == RuleInfo.RuleTypes.ObjectLineCounter)
                    .Select(x => new ObjectLineCounterRule(new CameraBrandArgs(rule.Args.Onvif, x)))
                    .FirstOrDefault(x => x.GetItems().Any(xx => xx.Id == _parent.Id))
                    ?.Lines.FirstOrDefault(x => x.Id == _parent.Id);

                // Null means no fetched rule holds this Id, so the item is left unchanged and
                // false is returned.
                if (parent == null)
                    return false;

                // Adopting the fetched record and rerunning Init overwrites any edits made since
                // the last save.
                _parent._counterItem = parent._counterItem;
                _parent.Init();
                return true;
            }

            public Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                // The overlay works in the editor's fixed IxsarioModel bounds, so the stored end
                // points are mapped out of the rule's bounds first.
                var beam = Utilities.TransformPoints(new[] {_parent.Start, _parent.End}, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds);
                var overlay = new BeamOverlay(beam[0], beam[1], _parent.Type.GetBeamDirection(), _parent.ObjectType.GetClassTypes());

                model.Beams.Add(overlay);
                return Task.FromResult(model);
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var rule = _parent.ParentRule as ObjectLineCounterRule;
                // Sibling lines are serialized with no model, so their stored records supply their
                // geometry. The sibling Select is deferred, while this line's Serialize runs at
                // once, and its element is appended as the last entry of Lines.
                var elements = rule.Lines.Where(x => x.Id != _parent.Id)
                    .Select(x => ((ObjectLineCounterManager)x.Manager).Serialize(null));
                var element = Serialize(ixsarioModel);
                elements = elements.Append(element);

                rule.Args.RuleInfo.SetElementValue("Lines", elements, true);
                // Trimming runs after the new list is written and before the upload, so the camera
                // receives the trimmed rule.
                _parent.TrimUnsupportedParameters();

                // The whole rule is uploaded under its original name, so changing one line
                // rewrites every line in the rule.
                var success = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);

                if (success.Success && adding)
                {
                    // A new line joins the local Lines list only when adding succeeds, and the Id
                    // check stops the same line being added twice.
                    if (!rule.Lines.Any(x => x.Id == _parent.Id))
                        rule.Lines.Add(_parent);
                }

                return success;
            }

            public async Task<bool> Delete()
            {
                var rule = _parent.ParentRule as ObjectLineCounterRule;
                // Leaving this line out of the rebuilt list is what removes it on the camera; the
                // local list drops it only if the upload succeeds, otherwise the failure is logged
                // and the item stays.
                var elements = rule.Lines.Where(x => x.Id != _parent.Id)
                    .Select(x => ((ObjectLineCounterManager) x.Manager).Serialize(null));
                rule.Args.RuleInfo.SetElementValue("Lines", elements, true);

                var success = (await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName)).Success;
                if (success)
                    rule.Lines.Remove(_parent);
                else
                    _parent._logger.LogError("Failed to delete the rule: {Rule}", _parent.Name);

                return success;
            }

            private XmlElement Serialize(IxsarioModel model)
            {
                // Copies the edited properties into the shared record first, so the XML reflects
                // current values even when no geometry is written.
                _parent._counterItem.FriendlyName = _parent.Name;
                _parent._counterItem.Enabled = (byte) (_parent.IsEnabled ? 1 : 0);
                _parent._counterItem.ObjectType = _parent.ObjectType.GetObjectType();
                _parent._counterItem.Severity = _parent.Severity;
                _parent._counterItem.LeftLabel = _parent.LeftLabel;
                _parent._counterItem.RightLabel = _parent.RightLabel;
                _parent._counterItem.Type = _parent.Type.GetDirectionType();

                _parent._counterItem.EventTrigger = new ObjectLineCounterEventTrigger
                {
                    Enabled = (byte) (_parent.Trigger.IsEnabled ? 1 : 0),
                    EventWindowSeconds = _parent.Trigger.EventWindowSeconds,
                    MaximumCountThreshold = _parent.Trigger.MaximumCountThreshold
                };

                // Follows the XmlSerializer Specified pattern, so a window of 0 seconds is left
                // out of the output instead of being written as 0.
                _parent._counterItem.EventTrigger.EventWindowSecondsSpecified
                    = _parent._counterItem.EventTrigger.EventWindowSeconds != 0;

                // Geometry is replaced only when the model and its first beam are valid; otherwise
                // the record keeps its previous start and end points.
                if (model.IsValid())
                {
                    var beam = model.Beams.FirstOrDefault();
                    if (beam.IsValid())
                    {
                        _parent.Start = beam.Start;
                        _parent.End = beam.End;

                        _parent._counterItem.StartPoint = new ObjectLineCounterPoint { x = _parent.Start.X, y = _parent.Start.Y};
                        _parent._counterItem.EndPoint = new ObjectLineCounterPoint { x = _parent.End.X, y = _parent.End.Y};
                    }
                }

                return _parent._counterItem.Serialize();
            }
        }
    }
}
