/*
 * Mirrors the camera's first removable dynamic object mask as one editable rule that is also its
 * own item and parent. The constructor starts Load in the background through Init. Load resets the
 * zone lists and the model, then fills Regions from the mask's inclusion zones, Rods from its
 * exclusion zones, and the model's enabled flag, blur radius and class filter. The nested manager
 * waits for that load before it builds the editor model. Update turns the edited model back into a
 * mask that carries the first mask's token, sends it, and reloads on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.AnalyticsConfig.Controls.Ixsario.Overlays.Types;
using Broker.AnalyticsConfig.Controls.Ixsario.Types;
using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.Models.Unity;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Unity.Types.Capabilities;
using Broker.AnalyticsConfig.Types;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using static Broker.AnalyticsConfig.Rules.Types.Primitives;
using Strings = Broker.AnalyticsConfig.Resources.Languages.Strings;

namespace Broker.AnalyticsConfig.Rules.Unity
{
    /// <summary>
    /// The camera's removable dynamic privacy mask: inclusion and exclusion zones, class filter and
    /// blur radius. It is edited in place and never deleted.
    /// </summary>
    internal class DynamicPrivacyMaskRule : IRule, IRuleItem
    {
        public static readonly string FriendlyName = Strings.DynamicPrivacyMaskTitle;

        private readonly ILogPipeService<DynamicPrivacyMaskRule> _logger;
        /// <summary>
        /// Starts completed, so awaiting it before Init has run returns at once; each Init replaces
        /// it with the task of the latest Load.
        /// </summary>
        private Task _initTask = Task.CompletedTask;

        public DynamicPrivacyMaskRule(CameraRuleArgs args)
        {
            _logger = Broker.Common.Types.Utilities.CreateLogger<DynamicPrivacyMaskRule>();
            Args = args;
            Model = new DynamicPrivacyMaskModel { Name = FriendlyName };
            Capabilities = new SupportedCapabilities { DynamicPrivacyMaskCapability = new DynamicPrivacyMaskCapability(args) };
            Manager = new DynamicPrivacyMaskRuleManager(this);
            // Init runs last so that Load finds Args, Model and both lists already set.
            Init();
        }

        public CameraRuleArgs Args { get; }
        public DynamicPrivacyMaskModel Model { get; }
        /// <summary>
        /// Polygons in camera coordinates (MaxBounds): Regions holds inclusion zones and Rods holds
        /// exclusion zones, and Load clears and refills both.
        /// </summary>
        public List<List<Point>> Regions { get; } = new();
        public List<List<Point>> Rods { get; } = new();

        #region IRule

        public string OriginalName => FriendlyName;
        public Rect MaxBounds => Args.MaxBounds;
        public string PtzPreset => null;
        public System.Xml.XmlQualifiedName FQRTN => System.Xml.XmlQualifiedName.Empty;
        /// <summary>
        /// The rule is its own only item, just as ParentRule returns the rule itself.
        /// </summary>
        public IReadOnlyList<IRuleItem> GetItems() => [this];

        #endregion

        #region IRuleItem

        public IRule ParentRule => this;
        public string AnalyticName => FriendlyName;
        public string Id { get; private set; }
        public bool IsEnabled => Model.IsEnabled;
        public bool CanDeleteRule => false;
        public ClassFilters ClassFilter => Model.ClassFilter;
        public string Name => Model.Name;
        public IRuleManager Manager { get; }
        public SupportedCapabilities Capabilities { get; }

        #endregion

        /// <summary>
        /// Reads the first removable mask from the camera into the zones and the model.
        /// </summary>
        public void Init() => _initTask = Load();

        private async Task Load()
        {
            // Resetting first means a camera without a valid mask leaves a disabled rule with no
            // zones and an Unknown filter, not data from an earlier load.
            Regions.Clear();
            Rods.Clear();
            Model.IsEnabled = false;
            Model.ClassFilter = ClassFilters.Unknown;

            var masks = await Args.Onvif.GetRemovableDynamicObjectMasks();
            var mask = masks?.FirstOrDefault();
            // With a null or empty list, or an invalid first mask, Load returns with the reset
            // values and Id keeps whatever it held before.
            if (!mask.IsValid()) return;

            Id = mask.Token;
            Model.IsEnabled = mask.IsEnabled;
            Model.BlurRadius = mask.BlurRadius;

            foreach (var zone in mask.InclusionZones.OrEmpty()) Regions.Add(zone.Points.ToList());
            foreach (var zone in mask.ExclustionZones.OrEmpty()) Rods.Add(zone.Points.ToList());

            foreach (var classFilter in mask.ClassFilters.OrEmpty())
            {
                // The names are ORed together, so ["Human", "Vehicle"] gives Person | Vehicle, and
                // any other name maps to Unknown.
                Model.ClassFilter |= classFilter switch
                {
                    "Human" => ClassFilters.Person,
                    "Vehicle" => ClassFilters.Vehicle,
                    _ => ClassFilters.Unknown
                };
            }
        }

        private class DynamicPrivacyMaskRuleManager : IRuleManager
        {
            private readonly DynamicPrivacyMaskRule _parent;

            public DynamicPrivacyMaskRuleManager(DynamicPrivacyMaskRule parent) => _parent = parent;

            public async Task<IxsarioModel> GetModel(bool displayOnly = false)
            {
                var model = new IxsarioModel();
                // Awaiting the load makes the zones match the latest read, including the reload
                // that a successful Update starts.
                await _parent._initTask;

                foreach (var region in _parent.Regions)
                {
                    // Each inclusion zone is scaled from the rule's MaxBounds to
                    // IxsarioModel.MaxBounds, carries the class types of the current filter, and
                    // may be deleted in the editor.
                    model.Regions.Add(new RegionOverlay(region.TransformPoints(_parent.MaxBounds, IxsarioModel.MaxBounds),
                        _parent.Model.ClassFilter.GetClassTypes()) { Capabilities = { CanDeleteOverlay = true } });
                }

                foreach (var region in _parent.Rods)
                {
                    model.ExRegions.Add(new ExRegionOverlay(region.TransformPoints(_parent.MaxBounds, IxsarioModel.MaxBounds)));
                }

                return model;
            }

            public async Task<Outcome> Update(IxsarioModel ixsarioModel, ICloneable ruleModel, bool adding = false)
            {
                var outcome = new Outcome();

                if (!ixsarioModel.IsValid() || ruleModel is not DynamicPrivacyMaskModel model)
                {
                    outcome.Error = "IxsarioModel or DynamicPrivacyMaskModel is not valid";
                    _parent._logger.LogError(outcome.Error);
                    return outcome;
                }

                // Only Person, Vehicle or both together map to class names; any other value,
                // Unknown included, gives null.
                string[] classFilters = model.ClassFilter switch
                {
                    ClassFilters.Person | ClassFilters.Vehicle => ["Human", "Vehicle"],
                    ClassFilters.Person => ["Human"],
                    ClassFilters.Vehicle => ["Vehicle"],
                    _ => null
                };

                if (!classFilters.IsValid())
                {
                    outcome.Error = "Class filters are invalid";
                    _parent._logger.LogError(outcome.Error);
                    return outcome;
                }

                // The token is read again from the camera, not taken from Id, so the update
                // addresses the current first mask; if the camera has none, the token is null.
                var masks = await _parent.Args.Onvif.GetRemovableDynamicObjectMasks();
                var mask = new NewDynamicObjectMask
                {
                    Token = masks?.FirstOrDefault()?.Token,
                    IsEnabled = model.IsEnabled,
                    BlurIntensity = 2,
                    BlurRadius = model.BlurRadius,
                    ClassFilters = classFilters,
                    InclusionZones = ixsarioModel.Regions.Select(x => new Polygon(x.Region.ToArray())).ToArray(),
                    ExclustionZones = ixsarioModel.ExRegions.Select(x => new Polygon(x.ExRegion.ToArray())).ToArray()
                };

                outcome.Success = await _parent.Args.Onvif.UpdateDynamicObjectMask(mask);
                // A successful update restarts Load so that the next GetModel shows what the
                // camera now holds.
                if (outcome.Success) _parent.Init();

                return outcome;
            }

            /// <summary>
            /// The mask cannot be removed, so Delete reports failure every time, in line with
            /// CanDeleteRule.
            /// </summary>
            public Task<bool> Delete() => Task.FromResult(false);
        }
    }
}
