/*
 * Wraps one counting line of an object line counter rule: its start and end points, an event
 * trigger and an editable model, all copied from the stored line item. Its manager shows the line
 * as a beam overlay, writes edits into the rule's Lines element and sends the whole rule to the
 * device. The stored line item is shared state: Init copies it into Model, Start, End and Trigger,
 * and PopulateCounterItem writes edits into it. Update puts back a ten-field snapshot of the item
 * when the device rejects the change. Start and End stay in the parent rule's coordinate space and
 * are rescaled for display and on reparenting.
 */
using System;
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
	#region ObjectLineCounter RuleItem

	// ReSharper disable once InconsistentNaming
	internal class ObjectLineCounter : BaseRuleItem
	{
		public static readonly string FriendlyName = Strings.ObjectCounterTitle;
		public static readonly XmlQualifiedName[] RuleTypes = { new XmlQualifiedName("ObjectLineCounter", "urn:schemas-dranetia-com:onvif:advanced_analytics:1") };
		private readonly ObjectLineCounterItem _counterItem;
		private readonly ILogPipeService<ObjectLineCounter> _logger;

		public ObjectLineCounter(IRule parentRule, ObjectLineCounterItem counterItem)
			: base(parentRule)
		{
			_counterItem = counterItem;
			_logger = Broker.Common.Types.Utilities.CreateLogger<ObjectLineCounter>();
			Model = new ObjectLineCounterModel();
			Manager = new ObjectLineCounterManager(this);
			AnalyticName = FriendlyName;
			Init();
		}

		public ObjectLineCounterModel Model { get; }
		public EventTrigger Trigger { get; private set; }
		public Point Start { get; private set; }
		public Point End { get; private set; }
		public override string Id { get; protected set; }
		public override IRuleManager Manager { get; protected set; }
		public override string AnalyticName { get; protected set; }
		public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
		public override string Name { get => Model.Name; protected set => Model.Name = value; }
		public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

		private void Init()
		{
			Id = _counterItem.Id;
			// Trigger is rebuilt from the item's event trigger on every Init, and the model's
			// event fields below are read from it, so they follow what was last stored.
			Trigger = new EventTrigger(_counterItem.EventTrigger);
			// The item's StartPoint and EndPoint must be present; their X and Y give the two ends
			// of the line.
			Start = new Point(_counterItem.StartPoint.X, _counterItem.StartPoint.Y);
			End = new Point(_counterItem.EndPoint.X, _counterItem.EndPoint.Y);

			Model.Name = _counterItem.FriendlyName;
			// The item stores enabled as a byte, and only 1 counts as enabled.
			Model.IsEnabled = _counterItem.Enabled == 1;
			Model.ClassFilter = _counterItem.ObjectType.GetClassFilter();
			Model.Severity = _counterItem.Severity;
			Model.LeftLabel = _counterItem.LeftLabel;
			Model.RightLabel = _counterItem.RightLabel;
			Model.Type = _counterItem.Type.GetDirectionType();
			Model.IsEventEnabled = Trigger.IsEnabled;
			Model.EventMaxCountThreshold = Trigger.MaximumCountThreshold;
			Model.EventWindowSeconds = Trigger.EventWindowSeconds;
			Model.EventWindowSecondsSpecified = Trigger.EventWindowSecondsSpecified;
		}

		#region Known RuleManager for this RuleType

		private class ObjectLineCounterManager : IRuleManager, IReparentable
		{
			private readonly ObjectLineCounter _parent;

			public ObjectLineCounterManager(ObjectLineCounter parent) => _parent = parent;

			public void ReparentTo(IRule rule)
			{
				// Index 0 is Start and index 1 is End, in the order of the array passed in.
				// Rescaling uses the old parent's bounds, so it must happen before ParentRule
				// changes.
				var transformedPoints = Utilities.TransformPoints(new[] { _parent.Start, _parent.End }, _parent.ParentRule.MaxBounds, rule.MaxBounds);
				_parent.Start = transformedPoints[0];
				_parent.End = transformedPoints[1];
				_parent.ParentRule = rule;
			}

			public Task<IxsarioModel> GetModel(bool displayOnly = false)
			{
				var ixsarioModel = new IxsarioModel();
				var transformedPoints = Utilities.TransformPoints(new[] { _parent.Start, _parent.End }, _parent.ParentRule.MaxBounds, IxsarioModel.MaxBounds);
				// The model's direction type sets the beam's direction, and its class filter sets
				// the class types shown.
				var beam = new BeamOverlay(transformedPoints[0], transformedPoints[1], _parent.Model.Type.GetBeamDirection(), _parent.Model.ClassFilter.GetClassTypes());
				ixsarioModel.Beams.Add(beam);

				return Task.FromResult(ixsarioModel);
			}

			public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
			{
				var updateModel = ruleModel as ObjectLineCounterModel;
				var rule = _parent.ParentRule as ObjectLineCounterRule;
				var item = _parent._counterItem;
				// Snapshot of every item field PopulateCounterItem can change. EventTrigger,
				// StartPoint and EndPoint are held by reference. That is enough because
				// PopulateCounterItem assigns new objects to them instead of changing the old
				// ones.
				var saved = (item.FriendlyName, item.Enabled, item.ObjectType, item.Severity, item.LeftLabel, item.RightLabel, item.Type, item.EventTrigger, item.StartPoint, item.EndPoint);

				// This sequence is lazy: the other lines are serialized when SetElementValue
				// enumerates it, each through its own manager with a null overlay model. Their
				// fields take updateModel's values only if IsValid accepts that null; otherwise
				// their stored item is written as it is.
				var localLines = rule.Lines.Where(x => x.Id != _parent.Id).Select(x => ((ObjectLineCounterManager)x.Manager).PopulateCounterItem(updateModel, null));
				var xmlElement = PopulateCounterItem(updateModel, ixsarioModel);
				// The edited line is appended last, so a saved update moves it to the end of the
				// list.
				var Lines = localLines.Append(xmlElement);
				rule.Args.RuleInfo.SetElementValue("Lines", Lines, replaceChildren: true);

				// Parameters the device does not list are removed from the rule just before it is
				// sent.
				_parent.TrimUnsupportedParameters();
				var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
				// When adding, the line joins rule.Lines only after the device accepts the rule,
				// and only if no line with the same Id is already there.
				if (outcome.Success && adding && !rule.Lines.Any(x => x.Id == _parent.Id))
				{
					rule.Lines.Add(_parent);
				}

				// On success the item is reloaded into Model, Start, End and Trigger. On failure
				// the tuple assignment puts all ten snapshot fields back.
				if (outcome.Success)
				{
					_parent.Init();
				}
				else
				{
					(item.FriendlyName, item.Enabled, item.ObjectType, item.Severity, item.LeftLabel, item.RightLabel, item.Type, item.EventTrigger, item.StartPoint, item.EndPoint) = saved;
				}

				return outcome;
			}

			public async Task<bool> Delete()
			{
				var rule = _parent.ParentRule as ObjectLineCounterRule;
				// Rewrites Lines with every line except this one, each serialized with this line's
				// model and no overlay model. rule.Lines loses this line only when the device
				// accepts; otherwise the error is logged and false is returned.
				var Lines = rule.Lines.Where(x => x.Id != _parent.Id).Select(x => ((ObjectLineCounterManager)x.Manager).PopulateCounterItem(_parent.Model, null));
				rule.Args.RuleInfo.SetElementValue("Lines", Lines, replaceChildren: true);
				var outcome = await rule.Args.Onvif.UpdateRule(rule.Args.RuleInfo, rule.OriginalName);
				if (outcome.Success)
				{
					rule.Lines.Remove(_parent);
				}
				else
				{
					_parent._logger.LogError($"Failed to delete the rule: {_parent.Name}");
				}

				return outcome.Success;
			}

			private XmlElement PopulateCounterItem(ObjectLineCounterModel ruleModel, IxsarioModel ixsarioModel)
			{
				// Fields are copied only for a valid overlay model, but the item is serialized
				// either way.
				if (ixsarioModel.IsValid())
				{
					_parent._counterItem.FriendlyName = ruleModel.Name;
					_parent._counterItem.Enabled = ruleModel.IsEnabled ? (byte)1 : (byte)0;
					_parent._counterItem.ObjectType = ruleModel.ClassFilter.GetObjectType();
					_parent._counterItem.Severity = ruleModel.Severity;
					_parent._counterItem.LeftLabel = ruleModel.LeftLabel;
					_parent._counterItem.RightLabel = ruleModel.RightLabel;
					_parent._counterItem.Type = ruleModel.Type.GetDirectionType();

					// A new trigger object is built on each call. Enabled becomes 1 or 0, and the
					// window, its specified flag and the threshold come from the model.
					_parent._counterItem.EventTrigger = new ObjectLineCounterEventTrigger
					{
						Enabled = ruleModel.IsEventEnabled ? (byte)1 : (byte)0,
						EventWindowSeconds = ruleModel.EventWindowSeconds,
						MaximumCountThreshold = ruleModel.EventMaxCountThreshold,
						EventWindowSecondsSpecified = ruleModel.EventWindowSecondsSpecified
					};

					// Only the first beam is used. Without a valid beam, the item keeps its
					// previous end points.
					var overlay = ixsarioModel.Beams.FirstOrDefault();
					if (overlay.IsValid())
					{
						_parent._counterItem.StartPoint = new ObjectLineCounterPoint { X = overlay.Start.X, Y = overlay.Start.Y };
						_parent._counterItem.EndPoint = new ObjectLineCounterPoint { X = overlay.End.X, Y = overlay.End.Y };
					}
				}

				return Utilities.Serialize(_parent._counterItem);
			}
		}

		#endregion
	}

	#endregion
}
