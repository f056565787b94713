/*
 * Models an abandoned-object analytic rule for a camera, with its settings held in an
 * ObjectAbandonedModel. The overridden IsEnabled, Name and ClassFilter properties forward to that
 * model. The constructor creates the logger, model and manager before calling Init. Init reads the
 * enabled state, duration, sensitivity and timeout from PropertyInterpreter and fixes the class
 * filter to Package. The nested manager adds nothing to BaseRuleManager.
 */
#region

using Broker.Ui.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using System.Xml;

using Microsoft.Extensions.Logging;
using Strings = Broker.Ui.Resources.Languages.Strings;

#endregion

namespace Broker.Ui.Rules.Unity
{
    internal class ObjectAbandonedRule : BaseRule
    {
        #region Props

        public static readonly string FriendlyName = Strings.ObjectAbandonedTitle;

        public static readonly XmlQualifiedName[] RuleTypes = new[]
        {
            new XmlQualifiedName("ObjectAbandonedInZone",
                "http://www.pritatrosolutions.com/onvif/analytics/video")
        };

        private readonly ILogger<ObjectAbandonedRule> _logger;

        #endregion

        #region Constructor

        public ObjectAbandonedRule(CameraRuleArgs args) : base(args)
        {
            // The logger is assigned before the manager is created, because
            // ObjectAbandonedRuleManager hands parent._logger to its base constructor.
            _logger = Utilities.CreateLogger<ObjectAbandonedRule>();

            Model = new ObjectAbandonedModel();
            Manager = new ObjectAbandonedRuleManager(this);

            AnalyticName = FriendlyName;

            // Init runs after Model is assigned because it writes straight into the model.
            Init();
        }

        #endregion

        #region Properties

        public ObjectAbandonedModel Model { get; }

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

        public override Primitives.ClassFilters ClassFilter
        {
            get => Model.ClassFilter;
            protected set => Model.ClassFilter = value;
        }

        #endregion

        public override void Init()
        {
            base.Init();

            // Package is set directly, not read from PropertyInterpreter. Unlike the crowd-size
            // rule, there is no object-count setting to load here.
            Model.ClassFilter = Primitives.ClassFilters.Package;
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
        }

        #region Inner Class

        /// <summary>
        /// Manager for the rule.
        /// </summary>
        private class ObjectAbandonedRuleManager : BaseRuleManager
        {
            /// <summary>
            /// The manager keeps no reference to the parent and overrides nothing, so all rule-info
            /// handling comes from BaseRuleManager.
            /// </summary>
            public ObjectAbandonedRuleManager(ObjectAbandonedRule parent) : base(parent._logger, parent)
            {
            }
        }

        #endregion
    }
}
