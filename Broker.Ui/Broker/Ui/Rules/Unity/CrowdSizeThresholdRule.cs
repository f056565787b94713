/*
 * Models a crowd-size analytic rule for a camera and keeps its settings in a
 * CrowdSizeThresholdModel. The overridden IsEnabled, Name and ClassFilter properties read and
 * write that model. The constructor builds the logger, model and nested manager, then calls Init,
 * which fills the model from PropertyInterpreter and fixes the class filter to Person. The manager
 * works the other way: it writes the model's MinimumObjectCount back through the same interpreter
 * when rule info is populated.
 */
#region

using System.Xml;
using Broker.Common.Extensions;
using Broker.Ui.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Controls.Ixsario.Types;

using Microsoft.Extensions.Logging;
using Primitives = Broker.Ui.Rules.Types.Primitives;
using Strings = Broker.Ui.Resources.Languages.Strings;

#endregion

namespace Broker.Ui.Rules.Unity
{
    internal class CrowdSizeThresholdRule : BaseRule
    {
        #region Props

        public static readonly string FriendlyName = Strings.CrowdSizeTitle;

        /// <summary>
        /// Qualified XML name for the rule type this class represents; it is static, so it can be
        /// read without an instance.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes = new[]
        {
            new XmlQualifiedName("CrowdSizeThreshold", "http://www.galrarel.com/onvif/ver10/galrarel-types")
        };

        private readonly ILogger<CrowdSizeThresholdRule> _logger;

        #endregion

        #region Constructor

        public CrowdSizeThresholdRule(CameraRuleArgs args) : base(args)
        {
            // This must run before the manager is built, because the manager's constructor passes
            // parent._logger to its base.
            _logger = Utilities.CreateLogger<CrowdSizeThresholdRule>();

            Model = new CrowdSizeThresholdModel();
            Manager = new CrowdSizeThresholdRuleManager(this);

            AnalyticName = FriendlyName;

            // Init is called last so that Model already exists when Init writes into it.
            Init();
        }

        #endregion

        #region Properties

        public CrowdSizeThresholdModel Model { get; }

        public override IRuleManager Manager { get; protected set; }

        public override string AnalyticName { get; protected set; }

        /// <summary>
        /// The value is forwarded to the model, so the base class and the model share one stored
        /// value.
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

        public override Primitives.ClassFilters ClassFilter
        {
            get => Model.ClassFilter;
            protected set => Model.ClassFilter = value;
        }

        #endregion

        public override void Init()
        {
            base.Init();

            // The filter is fixed to Person rather than read from PropertyInterpreter; only the
            // settings below come from the interpreter.
            Model.ClassFilter = Primitives.ClassFilters.Person;
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            Model.MinimumObjectCount = PropertyInterpreter.GetMinimumObjectCount();
        }

        #region Inner Class

        /// <summary>
        ///     Manager for the CrowdSizeThreshold rule.
        /// </summary>
        private class CrowdSizeThresholdRuleManager : BaseRuleManager
        {
            private readonly CrowdSizeThresholdRule _parent;
            public CrowdSizeThresholdRuleManager(CrowdSizeThresholdRule parent) : base(parent._logger, parent) { _parent = parent; }

            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
            {
                var model = ruleModel as CrowdSizeThresholdModel;

                base.PopulateRuleInfo(model, ixsarioModel);
                // Mirrors GetMinimumObjectCount in Init: after the base step, the model's
                // threshold is written back through the parent's interpreter, which is why the
                // manager keeps _parent.
                _parent.PropertyInterpreter.SetMinimumObjectCount(model.MinimumObjectCount);
            }
        }

        #endregion
    }
}
