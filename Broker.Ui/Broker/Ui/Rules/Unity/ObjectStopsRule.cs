/*
 * Defines a camera analytics rule backed by an ObjectStopsModel, with only the settings shared by
 * the Unity rules. The constructor creates the logger, the model and a manager with no overrides,
 * then calls Init. Init first lets base Init fill name, class filter, zone id and geometry, then
 * loads enabled, duration, sensitivity and timeout from the interpreter. Name, IsEnabled and
 * ClassFilter read and write the model, so the model holds everything the user edits.
 */
using System.Xml;
using System.Windows;

using Microsoft.Extensions.Logging;

using Broker.Ui.Models.Unity;
using Broker.Ui.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Controls.Ixsario.Overlays.Types;


namespace Broker.Ui.Rules.Unity
{
    internal class ObjectStopsRule : BaseRule
    {
        #region readonly Types
        private readonly ILogger<ObjectStopsRule> _logger;
        #endregion


        #region Constructors
        public ObjectStopsRule(CameraRuleArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectStopsRule>(); 
            // Created before Init runs, since the forwarding properties below dereference Model.
            Model = new ObjectStopsModel();
            Manager = new ObjectStopsRuleManager(this);
            AnalyticName = FriendlyName;

            Init();
        }
        #endregion


        #region Properties
        public ObjectStopsModel Model { get; }
        public override IRuleManager Manager { get; protected set; }
        public override string AnalyticName { get; protected set; }

        public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
        public override string Name { get => Model.Name; protected set => Model.Name = value; }
        public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

        /// <summary>
        /// Static fields are set when the type is initialised, so declaring them after the instance
        /// members does not affect their use as AnalyticName in the constructor.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectStopsInAreaTitle;
        public static readonly XmlQualifiedName[] RuleTypes = new XmlQualifiedName[] {
            new("ObjectStops", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectStopsInZone", "http://www.ralromex.com/onvif/analytics/video")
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
        }
        #endregion


        #region Classes
        private class ObjectStopsRuleManager : BaseRuleManager
        {
            #region Constructors
            /// <summary>
            /// Passes the parent's logger, which the constructor therefore assigns before creating
            /// this manager.
            /// </summary>
            public ObjectStopsRuleManager(ObjectStopsRule parent) : base(parent._logger, parent) { }
            #endregion
        }
        #endregion
    }
}
