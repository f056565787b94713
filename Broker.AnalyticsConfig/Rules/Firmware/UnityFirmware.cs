/*
 * Supplies the rules, presets and visibility checks for one camera firmware family, sending every
 * camera query through the injected ONVIF service. GetRules turns each rule description from the
 * service into a rule object through CreateRule and drops the ones that fail the validity check.
 * It may also append a privacy mask rule, and it is the only place where
 * HasDynamicPrivacyMaskSupport becomes true. Presets are identified by their token string:
 * RulePresetValueFromPreset produces the token and ShouldShowRuleItem compares it with the preset
 * stored on a rule.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.AnalyticsConfig.Rules.Unity;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using JetBrains.Annotations;

namespace Broker.AnalyticsConfig.Rules.Firmware {
    // ReSharper disable once InconsistentNaming
    internal class UnityFirmware : IFirmware {
        [NotNull] private readonly ILogPipeService<UnityFirmware> _logger;
        [NotNull] private readonly IOnvifService _onvif;

        public UnityFirmware(
            [NotNull] IOnvifService onvif
        ) {
            _logger = Utilities.CreateLogger<UnityFirmware>();

            _onvif = onvif;
        }

        /// <summary>
        /// Starts false and is set to true only inside GetRules, so it reads false until GetRules
        /// has run against a camera that reports the support; nothing here sets it back.
        /// </summary>
        public bool HasDynamicPrivacyMaskSupport { get; private set; }

        public FirmwareBase FirmwareBase {
            get { return FirmwareBase.Unity; }
        }

        public bool PresetsFiltered {
            get { return false; }
        }

        [ItemNotNull]
        public async Task<IReadOnlyList<IRule>> GetRules() {
            var infos = await _onvif.GetPelravelRules().IgnoreContext();

            var rules = new List<IRule>();
            foreach (var ruleInfo in infos) {
                // Rules are built one at a time in list order, and a null or invalid result is
                // left out by the check below, so one unsupported description does not stop the
                // rest.
                var rule = await CreateRule(ruleInfo).IgnoreContext();
                if (rule.IsValid()) {
                    rules.Add(rule);
                }
            }
            if (await _onvif.HasDynamicPrivacyMaskSupport().IgnoreContext()) {
                HasDynamicPrivacyMaskSupport = true;
                // The privacy mask rule has no rule description from the camera, so it gets a
                // placeholder info and a 1 by 1 rectangle at the origin instead of the video
                // source bounds.
                var args = new CameraRuleArgs(
                    _onvif,
                    new DummyRuleInfo(),
                    new Rect(new Size(1, 1)),
                    false
                );
                rules.Add(new DynamicPrivacyMaskRule(args));
            }
            return rules;
        }

        [CanBeNull]
        public string RulePresetValueFromPreset([CanBeNull] IPresetItem currentPreset) {
            string presetToken = null;
            if (currentPreset.IsValid()) {
                presetToken = currentPreset.Token;
            }
            return presetToken;
        }

        public bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset) {
            // With no valid preset selected there is no filtering, so every rule item is shown.
            if (!currentPreset.IsValid()) {
                return true;
            }

            var presetTokenFromRule = ruleItem.ParentRule.PtzPreset;
            // A rule bound to no preset is shown under every preset.
            if (presetTokenFromRule == null) {
                return true;
            }
            // Exact, case-sensitive token comparison: token "P2" matches only a rule whose
            // PtzPreset is "P2".
            return currentPreset.Token == presetTokenFromRule;
        }

        public async Task<bool> ShouldShowPresets() {
            var result = await _onvif.HasPtz2Support();
            if (result) {
                // Home position support is queried only when PTZ2 support is present.
                result = await _onvif.HomePositionSupported();
            }
            // The && short-circuits, so the pano query runs only when both earlier checks passed;
            // presets are hidden when that query reports success.
            result = result && !(await _onvif.IsSpaceshipPano()).Success;
            return result;
        }

        [ItemNotNull]
        public async Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules() {
            var x = await _onvif.GetPresets();
            
            // The home entry always comes first, ahead of the presets read from the camera.
            var presetPresetPresets = new List<IPresetItem> {
                new HomePresetItem(
                    _onvif
                )
            };
            presetPresetPresets.AddRange(
                from value in x.OrEmpty()
                select
                    new RealPresetItem(_onvif, value)
            );
            
            return presetPresetPresets;
        }

        [ItemCanBeNull]
        private async Task<IRule> CreateRule([NotNull] RuleInfo ruleInfo) {
            IRule rule = null;

            // An invalid description yields null, which GetRules leaves out.
            if (!ruleInfo.IsValid()) {
                return rule;
            }

            // Fetched once per rule and outside the try block, so a failure here is not logged
            // below and propagates out of GetRules.
            var rect = await _onvif.GetUnityVideoSourceConfigurationBounds().IgnoreContext();
            var args = new CameraRuleArgs(_onvif, ruleInfo, rect, false);
            try {
                // ReSharper disable PossibleNullReferenceException

                switch(ruleInfo.Namespace) {
                    case RuleInfo.Namespaces.Dranetia_Tavg:
                        // The rule constructor runs on the thread pool through Task.Run.
                        rule = await Task.Run(() => new TavgPolyRule(args)).IgnoreContext();
                        break;
                    case RuleInfo.Namespaces.Dranetia_MotionShockIndex:
                        rule = await Task.Run(() => new PelravelPolyRule(args)).IgnoreContext();
                        break;
                    // Two namespaces map to the same PelravelPolyRule type.
                    case RuleInfo.Namespaces.Dranetia_PelravelWithPolygonJson:
                        rule = await Task.Run(() => new PelravelPolyRule(args)).IgnoreContext();
                        break;
                    default:
                        // An unknown namespace throws into the catch below, so it ends as a logged
                        // error and a null rule instead of an exception for the caller.
                        throw new NotSupportedException();
                }

                // ReSharper restore PossibleNullReferenceException
            } catch (Exception e) {
                // Constructor failures land here too; rule keeps its null value because the
                // assignment never happened.
                _logger.LogError(e, "Threw while CreateRule");
            }
            return rule;
        }
    }
}
