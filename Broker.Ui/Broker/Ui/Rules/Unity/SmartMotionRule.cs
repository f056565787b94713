/*
 * Defines the smart motion rule, whose model holds only the enabled state, duration and
 * sensitivity, read from PropertyInterpreter in Init. The constructor marks the rule as not
 * deletable. Its manager adds no overrides, so building and saving overlays follow BaseRuleManager
 * as it is. RuleTypes lists two XML qualified names, in two namespaces, that both map to this one
 * rule class.
 */
using System.Xml;

using Microsoft.Extensions.Logging;

using Broker.Ui.Models.Unity;
using Broker.Ui.Types;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Resources.Languages;


namespace Broker.Ui.Rules.Unity
{
    internal class SmartMotionRule : BaseRule
    {
        #region Variables
        private readonly ILogger<SmartMotionRule> _logger;
        #endregion

        #region Constructors
        public SmartMotionRule(CameraRuleArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<SmartMotionRule>();
            Model = new SmartMotionModel();
            Manager = new SmartMotionRuleManager(this);
            // Makes this rule non-deletable; the other rules in this folder leave CanDeleteRule as
            // it is.
            CanDeleteRule = false;
            AnalyticName = FriendlyName;

            Init();
        }
        #endregion


        #region Properties
        public SmartMotionModel Model { get; }
        public override IRuleManager Manager { get; protected set; }
        public override string AnalyticName { get; protected set; }

        public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
        public override string Name { get => Model.Name; protected set => Model.Name = value; }
        public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

        public static readonly string FriendlyName = Strings.SmartMotionTitle;
        public static readonly XmlQualifiedName[] RuleTypes = new XmlQualifiedName[] {
            new("SmartMotion", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectMovingInZone", "http://www.ralromex.com/onvif/analytics/video")
        };
        #endregion


        #region Methods
        public override void Init()
        {
            base.Init();
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            // Unlike the area and temperature rules, no timeout or other extra settings are loaded
            // here.
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
        }
        #endregion


        #region Classes
        private class SmartMotionRuleManager : BaseRuleManager
        {
            #region Constructors
            /// <summary>
            /// Passes only the parent's logger and the parent itself to the base. Unlike the other
            /// managers it keeps no _parent field, since it writes no rule-specific values.
            /// </summary>
            public SmartMotionRuleManager(SmartMotionRule parent) : base(parent._logger, parent) { }
            #endregion
        }
        #endregion
    }
}
