/*
 * Defines an auto-track rule for objects in an area, with its settings held in an
 * ObjectsInAreaAutoTrackModel. Init reads the enabled state, duration, sensitivity, timeout and
 * minimum object count from PropertyInterpreter into the model. When rule info is populated, the
 * nested manager writes the minimum object count back. IsEnabled, Name and ClassFilter forward to
 * the model, so the rule and its model never keep separate copies. The constructor must assign the
 * logger, model and manager before it calls Init.
 */
using System.Xml;
using System.Windows;

using Microsoft.Extensions.Logging;

using Broker.Ui.Models.Unity;
using Broker.Ui.Types;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Resources.Languages;


namespace Broker.Ui.Rules.Unity
{
    internal partial class ObjectsInAreaAutoTrackRule : BaseRule
    {
        #region readonly Types
        private readonly ILogger<ObjectsInAreaAutoTrackRule> _logger;
        #endregion

        #region Constructors
        public ObjectsInAreaAutoTrackRule(CameraRuleArgs args) : base(args)
        {
            // Assigned first because the manager built below reads this field and hands it to its
            // base constructor.
            _logger = Utilities.CreateLogger<ObjectsInAreaAutoTrackRule>();
            Model = new ObjectsInAreaAutoTrackModel();
            // The manager keeps this rule as its parent, so both act on the same Model and
            // PropertyInterpreter.
            Manager = new ObjectsInAreaAutoTrackRuleManager(this);
            AnalyticName = FriendlyName;

            // Called last because Init writes into Model, which would still be null if Init ran
            // before it was assigned.
            Init();
        }
        #endregion


        #region Properties
        public ObjectsInAreaAutoTrackModel Model { get; }
        public override IRuleManager Manager { get; protected set; }
        public override string AnalyticName { get; protected set; }

        /// <summary>
        /// Getter and setter go straight to Model, so a value loaded in Init is what callers see
        /// here.
        /// </summary>
        public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
        public override string Name { get => Model.Name; protected set => Model.Name = value; }
        public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

        public static readonly string FriendlyName = Strings.ObjectsInAreaAutoTrackTitle;
        /// <summary>
        /// A single XML qualified type name is tied to this rule class.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes = new XmlQualifiedName[] {
            new("ObjectsInAreaAutotrack", "http://www.galrarel.com/onvif/ver10/galrarel-types")
        };
        #endregion


        #region Methods
        public override void Init()
        {
            base.Init();
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            // Only this field is specific to this rule; the others are the values every rule in
            // this folder reads.
            Model.MinimumObjectCount = PropertyInterpreter.GetMinimumObjectCount();
        }
        #endregion


        #region Classes
        private partial class ObjectsInAreaAutoTrackRuleManager : BaseRuleManager
        {
            #region Variables
            private readonly ObjectsInAreaAutoTrackRule _parent;
            public ObjectsInAreaAutoTrackRuleManager(ObjectsInAreaAutoTrackRule parent) : base(parent._logger, parent) { _parent = parent; }
            #endregion


            #region Methods
            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, Controls.Ixsario.Types.IxsarioModel ixsarioModel)
            {
                var model = ruleModel as ObjectsInAreaAutoTrackModel;
                base.PopulateRuleInfo(model, ixsarioModel);
                // The base call gets the model first, and this line then writes the one field
                // specific to this rule.
                _parent.PropertyInterpreter.SetMinimumObjectCount(model.MinimumObjectCount);
            }
            #endregion
        }
        #endregion
    }
}
