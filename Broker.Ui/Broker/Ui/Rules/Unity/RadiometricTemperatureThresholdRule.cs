/*
 * Configures a radiometric temperature-threshold rule that, like the change rule, measures over a
 * box area or at a single spot. Init resets Aoi and SpotPoint, then loads shared measurement
 * settings and threshold-specific values into a RadiometricTemperatureThresholdModel from
 * PropertyInterpreter. The nested manager's GetModel presents Aoi and SpotPoint as region and spot
 * overlays, scaled from the rule's bounds to IxsarioModel bounds. PopulateRuleInfo writes model
 * values and, when the overlays are valid, the edited geometry back through PropertyInterpreter.
 * The rule and its manager share state through the manager's _parent reference.
 */
using System.Xml;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using System.Collections.Generic;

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
    internal partial class RadiometricTemperatureThresholdRule : BaseRule
    {
        #region Variables
        private readonly ILogger<RadiometricTemperatureThresholdRule> _logger;
        #endregion

        #region Constructors
        public RadiometricTemperatureThresholdRule(CameraRuleArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<RadiometricTemperatureThresholdRule>();
            Model = new RadiometricTemperatureThresholdModel();
            // Built after _logger is assigned, because the manager's constructor passes the
            // parent's _logger to its base.
            Manager = new RadiometricTemperatureThresholdRuleManager(this);
            Aoi = new List<Point>();
            AnalyticName = FriendlyName;

            // Runs last, once Model and Aoi exist, because Init empties Aoi and fills Model.
            Init();
        }
        #endregion


        #region Properties
        public RadiometricTemperatureThresholdModel Model { get; }
        /// <summary>
        /// Area points in the rule's bounds; the list itself is fixed and only its contents change
        /// in Init.
        /// </summary>
        public List<Point> Aoi { get; }
        /// <summary>
        /// Spot in the rule's bounds; Init resets it and falls back to (50, 50) if the stored value
        /// is not valid.
        /// </summary>
        public Point SpotPoint { get; set; }

        public override IRuleManager Manager { get; protected set; }
        public override string AnalyticName { get; protected set; }

        public override bool IsEnabled { get => Model.IsEnabled; protected set => Model.IsEnabled = value; }
        public override string Name { get => Model.Name; protected set => Model.Name = value; }
        public override ClassFilters ClassFilter { get => Model.ClassFilter; protected set => Model.ClassFilter = value; }

        public static readonly string FriendlyName = Strings.RadiometricTemperatureThresholdTitle;
        public static readonly XmlQualifiedName[] RuleTypes = new XmlQualifiedName[] {
            new("RadiometricTemperatureThreshold", "http://www.galrarel.com/onvif/ver10/galrarel-types")
        };
        #endregion


        #region Methods
        public override void Init()
        {
            base.Init();
            // Emptied before AddRange refills it, so calling Init again does not stack the stored
            // points on top of the old ones.
            Aoi.Clear();
            SpotPoint = default;
            Id = OriginalName;

            // Reset to Temperature each time Init runs, regardless of any earlier filter.
            Model.ClassFilter = ClassFilters.Temperature;
            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            Model.MinDuration = PropertyInterpreter.GetMinDuration();
            Model.BoxTemperatureType = PropertyInterpreter.GetBoxTemperatureType();
            Model.MeasurementMode = PropertyInterpreter.GetMeasurementMode();
            Model.Hysteresis = PropertyInterpreter.GetHysteresis();
            Model.MaxTimeToIgnore = PropertyInterpreter.GetMaxTimeToIgnore();
            Model.MinUpdateThrottle = PropertyInterpreter.GetMinUpdateThrottle();

            // Threshold-specific values are loaded after the measurement settings shared with the
            // change rule.
            Model.Temperature = PropertyInterpreter.GetTemperature();
            Model.ThresholdType = PropertyInterpreter.GetThresholdType();
            Model.MatchRange = PropertyInterpreter.GetMatchRange();
            Model.SignificantTemperatureChange = PropertyInterpreter.GetSignificantTemperatureChange();
            Model.SignificantTemperatureChangeAbsolute = PropertyInterpreter.GetSignificantTemperatureChangeAbsolute();
            Model.SignificantPixelCountChange = PropertyInterpreter.GetSignificantPixelCountChange();
            Model.SignificantPixelCountChangeAbsolute = PropertyInterpreter.GetSignificantPixelCountChangeAbsolute();

            Aoi.AddRange(PropertyInterpreter.GetAoi());
            SpotPoint = PropertyInterpreter.GetSpotPoint();

            // When the stored spot fails IsValid, (50, 50) is used instead, so Init does not leave
            // an invalid spot behind.
            if (!SpotPoint.IsValid())
            {
                SpotPoint = new Point(50, 50);
            }
        }
        #endregion


        #region Classes
        private partial class RadiometricTemperatureThresholdRuleManager : BaseRuleManager
        {
            #region Variables
            private readonly RadiometricTemperatureThresholdRule _parent;
            public RadiometricTemperatureThresholdRuleManager(RadiometricTemperatureThresholdRule parent) : base(parent._logger, parent) { _parent = parent; }
            #endregion


            #region Methods
            public override Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                // Converted once before the branches, so this runs even when only a spot overlay
                // is produced.
                var aoi = Utilities.TransformPoints(_parent.Aoi, _parent.Args.MaxBounds, IxsarioModel.MaxBounds);

                // displayOnly false builds both overlays. displayOnly true builds only the overlay
                // for the current MeasurementMode, for example a single spot and no region when
                // the mode is Spot.
                if (!displayOnly || _parent.Model.MeasurementMode == MeasurementModes.Box)
                {
                    var region = new RegionOverlay(aoi, _parent.ClassFilter.GetClassTypes());
                    // Caps the region at four vertices and disables point deletion.
                    region.Capabilities.MaxVertices = 4;
                    region.Capabilities.CanDeletePoints = false;
                    model.Regions.Add(region);
                }

                if (!displayOnly || _parent.Model.MeasurementMode == MeasurementModes.Spot)
                {
                    // A one-element list lets the spot go through the same TransformPoints call as
                    // the area, and FirstOrDefault extracts the single converted point.
                    var spot = new SpotOverlay(Utilities.TransformPoints(
                        new List<Point>(1) { _parent.SpotPoint }, _parent.Args.MaxBounds, IxsarioModel.MaxBounds).FirstOrDefault()
                    );
                    model.Spots.Add(spot);
                }

                return Task.FromResult(model);
            }

            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, Controls.Ixsario.Types.IxsarioModel ixsarioModel)
            {
                var model = ruleModel as RadiometricTemperatureThresholdModel;
                // Shared fields go through the base call first, and the lines below write the
                // measurement and threshold values.
                base.PopulateRuleInfo(model, ixsarioModel);

                _parent.PropertyInterpreter.SetMinDuration(model.MinDuration);
                _parent.PropertyInterpreter.SetBoxTemperatureType(model.BoxTemperatureType);
                _parent.PropertyInterpreter.SetMeasurementMode(model.MeasurementMode);
                _parent.PropertyInterpreter.SetHysteresis(model.Hysteresis);
                _parent.PropertyInterpreter.SetMaxTimeToIgnore(model.MaxTimeToIgnore);
                _parent.PropertyInterpreter.SetMinUpdateThrottle(model.MinUpdateThrottle);

                // Threshold-specific values are written in the same group order in which Init
                // reads them.
                _parent.PropertyInterpreter.SetTemperature(model.Temperature);
                _parent.PropertyInterpreter.SetThresholdType(model.ThresholdType);
                _parent.PropertyInterpreter.SetMatchRange(model.MatchRange);
                _parent.PropertyInterpreter.SetSignificantTemperatureChange(model.SignificantTemperatureChange);
                _parent.PropertyInterpreter.SetSignificantTemperatureChangeAbsolute(model.SignificantTemperatureChangeAbsolute);
                _parent.PropertyInterpreter.SetSignificantPixelCountChange(model.SignificantPixelCountChange);
                _parent.PropertyInterpreter.SetSignificantPixelCountChangeAbsolute(model.SignificantPixelCountChangeAbsolute);

                // Geometry is saved only if the overlay model passes IsValid, taking the first
                // region and the first spot. If the check fails, this method writes no area and no
                // spot.
                if (ixsarioModel.IsValid())
                {
                    var region = ixsarioModel.Regions.FirstOrDefault();
                    var spot = ixsarioModel.Spots.FirstOrDefault();
                    _parent.PropertyInterpreter.SetAoi(region.Region);
                    _parent.PropertyInterpreter.SetSpotPoint(spot.Spot);
                }
            }
            #endregion
        }
        #endregion
    }
}
