/*
 * Defines a rule that flags movement in a forbidden direction within a zone. Besides the shared
 * settings, Init reads a prohibited angle, which the rule keeps in its own property rather than in
 * the model. For editing, the nested manager builds an overlay model with one counterflow overlay
 * for the zone and one exclusion overlay per rod. All of these are rescaled from the camera's
 * bounds to the overlay bounds, and the counterflow angle is converted by ToCounterflowAngle. On
 * save, the manager converts the first counterflow's angle back with FromCounterflowAngle and
 * writes it through the interpreter.
 */
using System;
using System.Xml;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;

using Microsoft.Extensions.Logging;

using Broker.Common.Extensions;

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
    internal partial class ProhibitedDirectionRule : BaseRule
    {
        #region Variables
        private readonly ILogger<ProhibitedDirectionRule> _logger;
        #endregion

        #region Constructors
        public ProhibitedDirectionRule(CameraRuleArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<ProhibitedDirectionRule>();
            Model = new ProhibitedDirectionModel();
            Manager = new ProhibitedDirectionManager(this);
            AnalyticName = FriendlyName;

            Init();
        }
        #endregion


        #region Properties
        public ProhibitedDirectionModel Model { get; }
        /// <summary>
        /// Held in the interpreter's convention, not the overlay's; the two conversion methods
        /// below map between them.
        /// </summary>
        public short ProhibitedAngle { get; private set; }

        public override IRuleManager Manager { get; protected set; }
        public override string AnalyticName { get; protected set; }

        public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
        public override string Name { get => Model.Name; protected set => Model.Name = value; }
        public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

        public static readonly string FriendlyName = Strings.DirectionViolatedTitle;
        public static readonly XmlQualifiedName[] RuleTypes = new XmlQualifiedName[] {
            new("ProhibitedDirection", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectMovingDirectionInZone", "http://www.ralromex.com/onvif/analytics/video")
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
            ProhibitedAngle = PropertyInterpreter.GetProhibitedAngle();
        }

        /// <summary>
        /// Maps a prohibited angle to the overlay's angle: zero or negative values are negated, and
        /// positive ones are subtracted from 360. For example, -90 gives 90, 0 gives 0 and 45 gives
        /// 315.
        /// </summary>
        private short ToCounterflowAngle(short angle)
        {
            if (angle <= 0)
            {
                return (short)(angle * -1);
            }
            else
            {
                return (short)(360 - angle);
            }
        }

        /// <summary>
        /// Inverse of ToCounterflowAngle: values of 180 or more give 360 minus the value, and
        /// smaller ones give their negation. For example, 315 gives 45 and 90 gives -90, so those
        /// round trips return their start, while -180 comes back as 180.
        /// </summary>
        private short FromCounterflowAngle(short counterflowAngle)
        {
            if (counterflowAngle >= 180)
            {
                return (short)(360 - counterflowAngle);
            }
            else
            {
                return (short)(counterflowAngle * -1);
            }
        }
        #endregion


        #region Classes
        private partial class ProhibitedDirectionManager : BaseRuleManager
        {
            #region Variables
            private readonly ProhibitedDirectionRule _parent;
            public ProhibitedDirectionManager(ProhibitedDirectionRule parent) : base(parent._logger, parent) { _parent = parent; }
            #endregion


            #region Methods
            public override Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();

                // Zone points are rescaled from the camera's MaxBounds to the overlay's fixed
                // bounds, the same way each rod is rescaled below.
                var counterflow = new CounterflowOverlay(
                    Utilities.TransformPoints(_parent.Region, _parent.Args.MaxBounds, IxsarioModel.MaxBounds),
                    _parent.ToCounterflowAngle(_parent.ProhibitedAngle),
                    _parent.ClassFilter.GetClassTypes()
                );
                model.Counterflows.Add(counterflow);

                foreach (var rod in _parent.Rods)
                {
                    var exRegion = new ExRegionOverlay(Utilities.TransformPoints(rod, _parent.Args.MaxBounds, IxsarioModel.MaxBounds));
                    model.ExRegions.Add(exRegion);
                }

                return Task.FromResult(model);
            }


            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, Controls.Ixsario.Types.IxsarioModel ixsarioModel)
            {
                // Base fields are written first; the angle is the only extra value this rule
                // stores.
                base.PopulateRuleInfo(ruleModel, ixsarioModel);

                // Only the first counterflow is read; without one, the stored prohibited angle is
                // left unchanged.
                var counterflow = ixsarioModel.Counterflows.FirstOrDefault();
                if (counterflow.IsValid())
                {
                    // Convert.ToInt16 turns the overlay angle into the short that the conversion
                    // method takes.
                    var prohibitedAngle = _parent.FromCounterflowAngle(Convert.ToInt16(counterflow.Angle));
                    _parent.PropertyInterpreter.SetProhibitedAngle(prohibitedAngle);
                }
            }
            #endregion
        }
        #endregion
    }
}
