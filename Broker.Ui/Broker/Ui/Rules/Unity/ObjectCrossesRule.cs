/*
 * Handles a beam-crossing rule. Init reads the enabled flag, duration, sensitivity, timeout,
 * minimum object count, direction flag, id and the beam's two endpoints through
 * PropertyInterpreter. The nested manager draws the beam as one BeamOverlay scaled from
 * Args.MaxBounds to the editor's bounds, with its ends swapped. Update writes the model and the
 * edited beam back, swapping the ends again. An ONVIF-namespace rule is then reshaped into one of
 * two rule types chosen by the minimum object count. The rule is sent through
 * Args.Onvif.UpdateRule and reloaded on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;
using Broker.Ui.Resources.Languages;
using Broker.Ui.Controls.Ixsario.Overlays.Interfaces;
using Broker.Ui.Controls.Ixsario.Overlays.Types;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Rules.Types;
using static Broker.Ui.Rules.Types.Primitives;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
// ReSharper disable VirtualMemberCallInConstructor

namespace Broker.Ui.Rules.Unity
{
    internal class ObjectCrossesRule : BaseRule
    {
        #region Fields

        /// <summary>
        /// Display title, used as AnalyticName.
        /// </summary>
        public static readonly string FriendlyName = Strings.ObjectsCrossingBeamTitle;

        /// <summary>
        /// The two video-analytics names here are the rule types Update writes when it reshapes an
        /// ONVIF-namespace rule.
        /// </summary>
        public static readonly XmlQualifiedName[] RuleTypes =
        [
            new("ObjectCrosses", "http://www.galrarel.com/onvif/ver10/galrarel-types"),
            new("ObjectsCrossLine", "http://www.motorolasolutions.com/onvif/analytics/video"),
            new("ObjectCrossesLine", "http://www.motorolasolutions.com/onvif/analytics/video")
        ];

        private readonly ILogger<ObjectCrossesRule> _logger;

        #endregion


        #region Constructors

        /// <summary>
        /// Model and Manager are assigned before Init because Init writes into Model.
        /// </summary>
        public ObjectCrossesRule(CameraRuleArgs args)
            : base(args)
        {
            _logger = Utilities.CreateLogger<ObjectCrossesRule>();

            Model       = new ObjectCrossesModel();
            Manager = new ObjectCrossesRuleManager(this);

            AnalyticName = FriendlyName;

            Init();
        }

        #endregion


        #region Properties

        public ObjectCrossesModel Model { get; }

        /// <summary>
        /// Beam start in the rule's own coordinate space; GetModel scales it from Args.MaxBounds.
        /// </summary>
        public Point Start { get; private set; }

        public Point End { get; private set; }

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
        /// Reloads the model from the rule properties after the base reset. The beam ends stay at
        /// the origin unless exactly two points are stored.
        /// </summary>
        public override void Init()
        {
            base.Init();

            Start = new Point();
            End = new Point();

            Model.IsEnabled = PropertyInterpreter.GetIsEnabled();
            Model.Duration = PropertyInterpreter.GetDuration();
            Model.Sensitivity = PropertyInterpreter.GetSensitivity();
            Model.Timeout = PropertyInterpreter.GetTimeout();
            Model.MinimumObjectCount = PropertyInterpreter.GetMinimumObjectCount();
            Model.IsDirectional = PropertyInterpreter.GetIsBeamDirectional();

            // A stored count that fails IsValid is replaced by 1.
            Model.MinimumObjectCount = Model.MinimumObjectCount.IsValid()
                ? Model.MinimumObjectCount
                : (ushort) 1u;

            Id = PropertyInterpreter.GetBeamId();
            var points = PropertyInterpreter.GetBeamPoints();
            // Any other point count leaves both ends at (0, 0).
            if (points.Count == 2)
            {
                Start = points[0];
                End   = points[1];
            }
        }

        /// <summary>
        /// Swaps the ends for display: (A, B) becomes (B, A). FromBeamStartEnd swaps again, so a
        /// saved beam comes back in the stored order.
        /// </summary>
        private (Point, Point) ToBeamStartEnd(Point start, Point end)
        {
            return (end, start);
        }

        private (Point, Point) FromBeamStartEnd(Point start, Point end)
        {
            return (end, start);
        }

        #endregion

        /// <summary>
        /// Adds Duration and MinimumCount to the supported parameter names, but only for a rule in
        /// the ONVIF namespace.
        /// </summary>
        protected override void AddExtraSupportedRuleParamNames()
        {
            base.AddExtraSupportedRuleParamNames();
            if (!Args.RuleInfo.IsRule)
                return;

            if (Args.RuleInfo.Namespace != RuleInfo.Namespaces.ONVIF)
                return;

            Capabilities.OnvifRule.ExtraSupportedRuleParamNames.AddRange([
                "Duration",
                "MinimumCount"
            ]);
        }

        #region Concrete rule mgr class

        private class ObjectCrossesRuleManager(ObjectCrossesRule parent) : BaseRuleManager(parent._logger, parent)
        {
            private readonly ObjectCrossesRule _parent = parent;
            #region Implementation of IRuleMgr

            /// <summary>
            /// Completes at once. The two stored points are scaled to editor bounds, swapped, and
            /// drawn with the direction and class types from the model.
            /// </summary>
            public override Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                IxsarioModel model = new();

                var clippedPoints = new List<Point>(2) { _parent.Start, _parent.End };
                var displayPoints = Utilities.TransformPoints(clippedPoints, _parent.Args.MaxBounds, IxsarioModel.MaxBounds);
                var (start, end) = _parent.ToBeamStartEnd(displayPoints[0], displayPoints[1]);

                BeamOverlay beam = new(start, end, _parent.Model.IsDirectional.GetBeamDirection(), _parent.Model.ClassFilter.GetClassTypes());
                model.Beams.Add(beam);

                return Task.FromResult(model);
            }

            /// <summary>
            /// The order is validate, write the properties, reshape or trim the rule, send it, then
            /// reload. Returns an error outcome without contacting the device when either model is
            /// invalid.
            /// </summary>
            public override async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                Outcome ret = new();

                var model = ruleModel as ObjectCrossesModel;

                if (!ixsarioModel.IsValid())
                {
                    ret.Error = $"{nameof(IxsarioModel)} is not valid";
                    _logger.LogError(ret.Error);
                    return ret;
                }

                if (!model.IsValid())
                {
                    ret.Error = $"{nameof(ObjectCrossesModel)} is not valid";
                    _logger.LogError(ret.Error);
                    return ret;
                }

                // Properties are written before reshaping, so the pruning below removes any
                // parameter the chosen rule type does not allow.
                PopulateRuleInfo(model, ixsarioModel);

                // For ONVIF rules, a count of 1 gives ObjectCrossesLine, which drops Duration and
                // MinimumCount; a count of 3 gives ObjectsCrossLine, which keeps both.
                var isVidLine = _parent.Args.RuleInfo.Namespace == RuleInfo.Namespaces.ONVIF;
                if (isVidLine)
                {
                    if (model.MinimumObjectCount == 1)
                    {
                        EnsurePelravelAnaVidObjectCrossesLine();
                    }
                    else
                    {
                        EnsurePelravelAnaVidObjectsCrossLineRule();
                    }
                }
                else
                {
                    _parent.TrimUnsupportedParameters();
                }

                // When adding, a null original name is passed; otherwise the name the rule was
                // loaded with is passed.
                ret = await _parent.Args.Onvif.UpdateRule(_parent.Args.RuleInfo, adding ? null : _parent.OriginalName);
                if (ret.Success)
                {
                    // Reloads the rule from the updated rule info.
                    _parent.Init();
                }

                return ret;
            }

            /// <summary>
            /// Adds the minimum count, the direction flag and the beam points to what the base
            /// writes.
            /// </summary>
            protected override void PopulateRuleInfo(UnityRuleBaseModel ruleModel, IxsarioModel ixsarioModel)
            {
                var model = ruleModel as ObjectCrossesModel;

                base.PopulateRuleInfo(model, ixsarioModel);

                _parent.PropertyInterpreter.SetMinimumObjectCount(model.MinimumObjectCount);
                _parent.PropertyInterpreter.SetIsBeamDirectional(model.IsDirectional);

                // Beam points are only replaced when the editor model is valid and has a valid
                // first beam; otherwise the stored points stay.
                if (!ixsarioModel.IsValid())
                    return;

                var beam = ixsarioModel.Beams.FirstOrDefault();
                if (!beam.IsValid())
                    return;

                var (start, end) = _parent.FromBeamStartEnd(beam.Start, beam.End);
                _parent.PropertyInterpreter.SetBeamPoints([start, end]);
            }

            /// <summary>
            /// Deletes every rule parameter outside the allowed names, as both a simple and an
            /// element value, then sets the single-object line type.
            /// </summary>
            private void EnsurePelravelAnaVidObjectCrossesLine()
            {
                var allowed = new List<string> {
                    "Armed",
                    "ClassFilter",
                    "MinimumConfidence",
                    "Timeout",
                    "Direction",
                    "Segments"
                };

                // ToList fixes the names to delete before the loop removes anything.
                foreach (var name in _parent.AllRuleParameters.Except(allowed).ToList())
                {
                    _parent.Args.RuleInfo.DeleteSimpleValue(name);
                    _parent.Args.RuleInfo.DeleteElementValue(name);
                }

                _parent.Args.RuleInfo.Rule.Type = new XmlQualifiedName("ObjectCrossesLine", "http://www.motorolasolutions.com/onvif/analytics/video");
            }

            /// <summary>
            /// Same pruning as the single-object case, but Duration and MinimumCount are also
            /// allowed, and the multi-object line type is set.
            /// </summary>
            private void EnsurePelravelAnaVidObjectsCrossLineRule()
            {
                var allowed = new List<string> {
                    "Armed",
                    "ClassFilter",
                    "MinimumConfidence",
                    "Duration",
                    "Timeout",
                    "MinimumCount",
                    "Direction",
                    "Segments"
                };

                foreach (var name in _parent.AllRuleParameters.Except(allowed).ToList())
                {
                    _parent.Args.RuleInfo.DeleteSimpleValue(name);
                    _parent.Args.RuleInfo.DeleteElementValue(name);
                }

                _parent.Args.RuleInfo.Rule.Type = new XmlQualifiedName("ObjectsCrossLine", "http://www.motorolasolutions.com/onvif/analytics/video");
            }
            #endregion
        }

        #endregion
    }
}
