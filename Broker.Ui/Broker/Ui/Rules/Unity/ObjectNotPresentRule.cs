/*
 * Handles an object-not-present rule. The constructor sets the model, manager and AnalyticName and
 * then calls Init. Init runs the base reset and reloads the enabled flag, duration, sensitivity,
 * timeout and maximum object count through PropertyInterpreter. The nested manager adds only the
 * maximum object count to what the base manager writes back.
 */
using System.Xml;
using Broker.Common.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

// ReSharper disable VirtualMemberCallInConstructor
namespace Broker.Ui.Rules.Unity
{
    internal class ObjectNotPresentRule : BaseRule
    {
        #region Fields

        /// <summary>
        /// Display title, used as AnalyticName.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectNotPresentInAreaTitle;

        /// <summary>
        /// Qualified rule type names linked to this object-not-present rule.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        [
            new("ObjectNotPresent", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectsNotInZone", "http://www.motorolasolutions.com/onvif/analytics/video")
        ];

        private readonly ILogger<ObjectNotPresentRule> _logger;

        #endregion


        #region Constructors

        /// <summary>
        /// Model and Manager are set before Init because Init writes into Model.
        /// </summary>
        public ObjectNotPresentRule(CameraRuleArgs args)
            : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectNotPresentRule>();

            Model       = new ObjectNotPresentModel();
            Manager = new ObjectNotPresentRuleManager(this);

            AnalyticName = FriendlyName;

            Init();
        }

        #endregion


        #region Properties

        public ObjectNotPresentModel Model { get; }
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

        #endregion


        #region Implementation of IRule

        /// <summary>
        /// The base reset runs first. This rule reads a maximum object count where the entry and
        /// exit rules read a minimum.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            Model.MaximumObjectCount = PropertyInterpreter.GetMaximumObjectCount();
        }

        #endregion


        #region Concrete rule mgr class

        /// <summary>
        /// Only PopulateRuleInfo is overridden; everything else comes from BaseRuleManager.
        /// </summary>
        private class ObjectNotPresentRuleManager(ObjectNotPresentRule parent) : BaseRuleManager(parent._logger, parent)
        {
            private readonly ObjectNotPresentRule _parent = parent;
            #region Overrides of BaseRuleMgr
            /// <summary>
            /// The base writes the shared fields first, then the maximum object count is added.
            /// </summary>
            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
            {
                var model = ruleModel as ObjectNotPresentModel;

                base.PopulateRuleInfo(model, ixsarioModel);

                _parent.PropertyInterpreter.SetMaximumObjectCount(model!.MaximumObjectCount);
            }

            #endregion
        }

        #endregion
    }
}
