/*
 * Defines a camera analytics rule whose settings live in an ObjectPresentRepeatedModel. The base
 * constructor runs first and picks the property interpreter. This constructor then creates the
 * logger, the model and a manager that adds nothing to BaseRuleManager, and only then calls Init.
 * Init reads enabled, duration, sensitivity and timeout from the interpreter into the model. Name,
 * IsEnabled and ClassFilter forward to the model, so the values base Init writes also land there.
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
    internal class ObjectPresentRepeatedRule : BaseRule
    {
        #region Fields

        public static readonly string FriendlyName = Strings.ObjectAppearsOrEntersAreaTitle;

        /// <summary>
        /// Index 0 is the vendor rule type and index 1 the analytics one; UnityRules.Pick chooses
        /// between them when a rule is created.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        [
            new("ObjectPresentRepeated", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectInZone", "http://www.motorolasolutions.com/onvif/analytics/video")
        ];

        private readonly ILogger<ObjectPresentRepeatedRule> _logger;

        #endregion


        #region Constructors

        public ObjectPresentRepeatedRule(CameraRuleArgs args)
            : base(args)
        {
            // Must be set before the manager is built, because the manager's base constructor
            // receives parent._logger.
            _logger = Utilities.CreateLogger<ObjectPresentRepeatedRule>();

            // Model must exist before Init, because the overridden Name, IsEnabled and ClassFilter
            // setters write straight into it.
            Model       = new ObjectPresentRepeatedModel();
            Manager = new ObjectPresentRepeatedRuleManager(this);

            AnalyticName = FriendlyName;

            Init();
        }

        #endregion


        #region Properties

        public ObjectPresentRepeatedModel Model { get; }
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

        public override void Init()
        {
            base.Init();
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
        }

        #endregion

        #region Concrete rule mgr class

        private class ObjectPresentRepeatedRuleManager(ObjectPresentRepeatedRule parent) : BaseRuleManager(parent._logger, parent)
        {
        }

        #endregion
    }
}
