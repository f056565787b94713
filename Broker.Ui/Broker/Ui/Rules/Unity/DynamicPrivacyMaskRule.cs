/*
 * Presents a camera's dynamic privacy mask as a rule that cannot be deleted. Init reads the first
 * removable dynamic object mask from the device through Args.Onvif. It copies the mask's token,
 * enabled flag, blur radius and class filters into the model, its inclusion zones into Regions and
 * its exclusion zones into Rods. The nested manager turns those point lists into overlays scaled
 * from the rule's bounds to the editor's bounds. Update builds a new mask from the edited overlays
 * and the model, sends it to the device and calls Init again on success. GetModel awaits the task
 * Init stores, so it does not read the zones before loading has finished.
 */
#region

using System;
using System.Windows;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.Generic;

using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Ui.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Models.Unity;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Unity.Types;
using Broker.Ui.Rules.Unity.Types.Capabilities;
using Broker.Ui.Controls.Ixsario.Types;
using Broker.Ui.Controls.Ixsario.Overlays.Types;

using Microsoft.Extensions.Logging;
using Primitives = Broker.Ui.Rules.Types.Primitives;
using Strings = Broker.Ui.Resources.Languages.Strings;
using po = Broker.Common.Services.Onvif.Types.DynamicPrivacy;

#endregion

namespace Broker.Ui.Rules.Unity
{
    internal class DynamicPrivacyMaskRule : BaseRule
    {
        #region Props

        /// <summary>
        /// Display title, also used as AnalyticName, OriginalName and Name in the constructor.
        /// </summary>
        public static readonly string FriendlyName = Strings.DynamicPrivacyMaskTitle;

        /// <summary>
        /// List of regions.
        /// </summary>
        public List<List<Point>> Regions { get; }

        /// <summary>
        /// Also handed to the nested manager's base constructor through parent._logger.
        /// </summary>
        private readonly ILogger<DynamicPrivacyMaskRule> _logger;

        /// <summary>
        /// Replaced at the start of every Init, before its first await, so a GetModel that starts
        /// after Init has been called awaits that Init's load.
        /// </summary>
        private Task _initTask;

        #endregion

        #region Constructor

        /// <summary>
        /// Init is async void, so the constructor returns before the device replies and the rule
        /// starts out empty and disabled.
        /// </summary>
        public DynamicPrivacyMaskRule(CameraRuleArgs args) : base(args)
        {
            _logger = Utilities.CreateLogger<DynamicPrivacyMaskRule>();

            Model = new DynamicPrivacyMaskModel();
            Manager = new DynamicPrivacyMaskRuleManager(this);
            Capabilities.DynamicPrivacyMask = new DynamicPrivacyMaskCapability(Args.Onvif);
            Regions = new List<List<Point>>();

            AnalyticName = FriendlyName;
            OriginalName = FriendlyName;
            Name = FriendlyName;
            // Matches the manager's Delete, which always reports false.
            CanDeleteRule = false;

            Init();
        }

        #endregion

        #region Properties

        public DynamicPrivacyMaskModel Model { get; }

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

        /// <summary>
        /// Reloads all state from the device. Each call resets the state first, so a call after a
        /// successful Update replaces the old zones instead of adding to them.
        /// </summary>
        public override async void Init()
        {
            // The completion source lives for the whole method body and is disposed on both the
            // early return and the normal end, so GetModel can wait on its task.
            using var initTcs = new DisposableTaskCompletionSource();

            _initTask = initTcs.Task;

            // Cleared before loading, otherwise a reload would add the device's zones again after
            // the old ones.
            Regions.Clear();
            Region.Clear();
            Rods.Clear();

            // A fresh identifier is kept when the device has no valid mask; otherwise it is
            // replaced by the mask token below.
            Id = Guid.NewGuid().ToString();
            Model.IsEnabled = false;
            // Reset so the OR loop below builds the filter only from this load's class names.
            Model.ClassFilter = Primitives.ClassFilters.Unknown;

            var masks = await Args.Onvif.GetRemovableDynamicObjectMasks();
            // Only the first mask is used; a null list gives a null mask, which the validity check
            // then rejects.
            var mask = masks?.FirstOrDefault();

            // On an invalid mask the rule stays disabled with the reset values, and no property
            // change is raised.
            if (!mask.IsValid()) return;

            Id = mask.Token;
            Model.IsEnabled = mask.IsEnabled;
            Model.BlurRadius = mask.BlurRadius;

            // Each zone's points are copied into a new list; inclusion zones feed Regions and
            // exclusion zones feed Rods.
            foreach (var w in mask.InclusionZones) Regions.Add(w.Points.ToList());
            foreach (var w in mask.ExclustionZones) Rods.Add(w.Points.ToList());

            foreach (var classFilter in mask.ClassFilters)
            {
                // Flags are ORed across all names, so ["Human", "Vehicle"] gives Person | Vehicle;
                // any other name ORs in Unknown.
                Model.ClassFilter |= classFilter switch
                {
                    "Human" => Primitives.ClassFilters.Person,
                    "Vehicle" => Primitives.ClassFilters.Vehicle,
                    _ => Primitives.ClassFilters.Unknown
                };
            }

            // Tells bindings to re-read the three properties that read from the model.
            RaisePropertiesChanged();
        }

        private void RaisePropertiesChanged()
        {
            OnPropertyChanged(nameof(IsEnabled));
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(ClassFilter));
        }

        #region Inner Class

        /// <summary>
        ///     Manager for the rule.
        /// </summary>
        private class DynamicPrivacyMaskRuleManager : BaseRuleManager
        {
            private readonly DynamicPrivacyMaskRule _parent;
            public DynamicPrivacyMaskRuleManager(DynamicPrivacyMaskRule parent) : base(parent._logger, parent) { _parent = parent; }

            /// <summary>
            /// Builds the editor view: one deletable region overlay per inclusion zone, carrying
            /// the rule's class types, and one exclusion overlay per zone in Rods.
            /// </summary>
            public override async Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var rModel = new IxsarioModel();

                // Waits for the latest Init so Regions and Rods are fully loaded before they are
                // read.
                await _parent._initTask;

                foreach (var w in _parent.Regions)
                {
                    // Points are scaled from the rule's MaxBounds to the editor's MaxBounds.
                    var overlayDrawing = new RegionOverlay(Utilities.TransformPoints(w,
                            _parent.MaxBounds, IxsarioModel.MaxBounds),
                        _parent.Model.ClassFilter.GetClassTypes()) { Capabilities = { CanDeleteOverlay = true } };

                    rModel.Regions.Add(overlayDrawing);
                }

                foreach (var w in _parent.Rods)
                {
                    var overlayDrawing = new ExRegionOverlay(Utilities.TransformPoints(w, _parent.MaxBounds,
                        IxsarioModel.MaxBounds));

                    rModel.ExRegions.Add(overlayDrawing);
                }

                return rModel;
            }

            /// <summary>
            /// Validates both models, maps the class filter to names, builds the mask from the
            /// editor overlays and the model, and sends it to the device.
            /// </summary>
            public override async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel,
                bool adding = false)
            {
                var outcome = new Outcome();

                var model = ruleModel as DynamicPrivacyMaskModel;

                if (!ixsarioModel.IsValid())
                {
                    outcome.Error = "IxsarioModel is not valid";
                    _logger.LogError(outcome.Error);

                    return outcome;
                }

                if (!model.IsValid())
                {
                    outcome.Error = "DynamicPrivacyMaskModel is not valid";
                    _logger.LogError(outcome.Error);

                    return outcome;
                }

                // The device is queried again to reuse the first mask's token, so the existing
                // mask is the one updated; with no mask the token is null.
                var masks = await _parent.Args.Onvif.GetRemovableDynamicObjectMasks();
                var maskToken = masks?.FirstOrDefault()?.Token;

                // Only three filter values are accepted: Person gives ["Human"], Vehicle gives
                // ["Vehicle"], and both together give both names; anything else gives null and
                // fails the check below.
                var classFilters = model.ClassFilter switch
                {
                    Primitives.ClassFilters.Person | Primitives.ClassFilters.Vehicle => new[]
                        { "Human", "Vehicle" },
                    Primitives.ClassFilters.Person => new[] { "Human" },
                    Primitives.ClassFilters.Vehicle => new[] { "Vehicle" },
                    _ => null
                };

                if (!classFilters.IsValid())
                {
                    outcome.Error = "Class filters are invalid";
                    _logger.LogError(outcome.Error);

                    return outcome;
                }

                // Blur intensity is fixed here, while the blur radius comes from the edited model.
                var iMask = new po.NewDynamicObjectMask
                {
                    Token = maskToken,
                    IsEnabled = model.IsEnabled,
                    BlurIntensity = 2,
                    BlurRadius = model.BlurRadius,
                    ClassFilters = classFilters,
                    InclusionZones = new List<Polygon>(ixsarioModel.Regions.Select(x =>
                    {
                        // The overlay's points are copied in order into an array, which the
                        // Polygon is built from.
                        var region = x.Region;
                        var i = 0;
                        var points = new Point[region.Count];
                        foreach (var p in region) points[i++] = p;

                        return new Polygon(points);
                    })).ToArray(),
                    ExclustionZones = new List<Polygon>(ixsarioModel.ExRegions.Select(x =>
                    {
                        var region = x.ExRegion;
                        var i = 0;
                        var points = new Point[region.Count];
                        foreach (var p in region) points[i++] = p;

                        return new Polygon(points);
                    })).ToArray()
                };
                // Success is whatever the device update reports; no local state changes on
                // failure.
                outcome.Success = await _parent.Args.Onvif.UpdateDynamicObjectMask(iMask);

                // Init is not awaited, but it replaces _initTask right away, so later GetModel
                // calls wait for the reload.
                if (outcome.Success) _parent.Init();

                return outcome;
            }

            public override Task<bool> Delete() => Task.FromResult(false);
        }

        #endregion
    }
}
