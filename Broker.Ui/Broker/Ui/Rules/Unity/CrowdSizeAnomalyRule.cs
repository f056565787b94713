/*
 * Describes the unusual crowd size analytics rule, built the same way as the crowd growth rule but
 * with its own model, title and XML type name. The constructor sets up the logger, model and
 * manager, then calls Init to load enabled state, duration, sensitivity, timeout and minimum
 * object count from PropertyInterpreter. The nested manager relies on the base for everything
 * except PopulateRuleInfo, which adds the minimum object count.
 */
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Models.Unity;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types;
using Microsoft.Extensions.Logging;
using Strings = Broker.Ui.Resources.Languages.Strings;
using System.Xml;
using Broker.Ui.Types;

namespace Broker.Ui.Rules.Unity
{
	class CrowdSizeAnomalyRule : BaseRule
	{
		private readonly ILogger<CrowdSizeAnomalyRule> _logger;

		public static readonly string FriendlyName = Strings.UnusualCrowdSizeTitle;
		public static readonly XmlQualifiedName[] RuleTypes = new[]
		{
			new XmlQualifiedName("CrowdSizeAnomaly", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
		};

		public CrowdSizeAnomalyRule(Rules.Types.CameraRuleArgs args) : base(args)
		{
			_logger = Utilities.CreateLogger<CrowdSizeAnomalyRule>();
			// Created before Init, which writes into it, and before the forwarding properties are
			// used.
			Model = new CrowdSizeAnomalyModel();
			Manager = new CrowdSizeAnomalyRuleManager(this);

			AnalyticName = FriendlyName;

			Init();
		}

		public CrowdSizeAnomalyModel Model { get; }

		private class CrowdSizeAnomalyRuleManager : BaseRuleManager
		{
			private readonly CrowdSizeAnomalyRule _parent;
			public CrowdSizeAnomalyRuleManager(CrowdSizeAnomalyRule parent) : base(parent._logger, parent) { _parent = parent; }

			protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
			{
				// Expects a CrowdSizeAnomalyModel; for any other type the cast yields null and the
				// next property read throws.
				var castModel = ruleModel as CrowdSizeAnomalyModel;
				base.PopulateRuleInfo(castModel, ixsarioModel);

				// Written after the base call, so it is applied on top of the base fields.
				_parent.PropertyInterpreter.SetMinimumObjectCount(castModel.MinimumObjectCount);
			}
		}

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

		public override void Init()
		{
			base.Init();
			// Person is fixed here; IsEnabled is read from the camera rather than forced on.
			Model.ClassFilter = ClassFilters.Person;

			Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
			Model.Duration = PropertyInterpreter.GetDuration();
			Model.Sensitivity = PropertyInterpreter.GetSensitivity();
			Model.Timeout = PropertyInterpreter.GetTimeout();
			Model.MinimumObjectCount = PropertyInterpreter.GetMinimumObjectCount();
		}
	}
}
