/*
 * Handles a zone-entry rule. The constructor sets the model, manager and AnalyticName and then
 * calls Init. Init runs the base reset and reloads the enabled flag, duration, sensitivity,
 * timeout and minimum object count through PropertyInterpreter. The nested manager keeps the base
 * manager's behaviour and only adds writing the minimum object count back after the base has
 * written its fields.
 */
using System.Xml;
using Broker.Common.Types;
using Broker.Ui.Models.Unity;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

// ReSharper disable VirtualMemberCallInConstructor
namespace Broker.Ui.Rules.Unity
{
    internal class ObjectEntersRule : BaseRule
    {
        #region Fields

        /// <summary>
        /// Display title, used as AnalyticName.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectsEnterAreaTitle;

        /// <summary>
        /// Qualified rule type names linked to this zone-entry rule.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        [
            new("ObjectEnters", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectsEnterZone", "http://www.motorolasolutions.com/onvif/analytics/video"),
            new("ObjectEntersZone", "http://www.motorolasolutions.com/onvif/analytics/video")
        ];

        private readonly ILogger<ObjectEntersRule> _logger;

        #endregion


        #region Constructors

        /// <summary>
        /// Model and Manager are set before Init because Init writes into Model.
        /// </summary>
        public ObjectEntersRule(CameraRuleArgs args)
            : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectEntersRule>();

            Model       = new ObjectEntersModel();
            Manager = new ObjectEntersRuleManager(this);

            AnalyticName = FriendlyName;

            Init();
        }

        #endregion


        #region Properties

        public ObjectEntersModel Model { get; }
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
        /// The base reset runs first; the model fields are then read from the rule properties.
        /// </summary>
        public override void Init()
        {
            base.Init();
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            Model.MinimumObjectCount = PropertyInterpreter.GetMinimumObjectCount();
        }

        #endregion

        #region Concrete rule mgr class

        /// <summary>
        /// Only PopulateRuleInfo is overridden; everything else comes from BaseRuleManager.
        /// </summary>
        private class ObjectEntersRuleManager(ObjectEntersRule parent) : BaseRuleManager(parent._logger, parent)
        {
            private readonly ObjectEntersRule _parent = parent;
            #region Overrides of BaseRuleMgr

            /// <summary>
            /// The base writes the shared fields first, then the minimum object count is added.
            /// </summary>
            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
            {
                var model = ruleModel as ObjectEntersModel;

                base.PopulateRuleInfo(model, ixsarioModel);

                _parent.PropertyInterpreter.SetMinimumObjectCount(model.MinimumObjectCount);
            }

            #endregion
        }

        #endregion
    }
}
