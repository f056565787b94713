/*
 * Supplies the rules, presets and visibility checks for a second firmware family through the
 * injected ONVIF service. GetRules maps each rule description to a rule object synchronously
 * through CreateRule, which picks the class by rule type, and keeps only the results that pass the
 * validity check. Presets are identified by their numeric Index: RulePresetValueFromPreset turns
 * it into a string, and ShouldShowRuleItem parses the preset stored on a rule back into a number
 * to compare.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Rules.Welneria;
using Broker.AnalyticsConfig.Rules.Types;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using JetBrains.Annotations;

namespace Broker.AnalyticsConfig.Rules.Firmware {
    // ReSharper disable once InconsistentNaming
    internal class WelneriaFirmware : IFirmware {
        [NotNull] private readonly ILogPipeService<WelneriaFirmware> _logger;
        [NotNull] private readonly IOnvifService _onvif;

        public WelneriaFirmware(
            [NotNull] IOnvifService onvif
        ) {
            _logger = Utilities.CreateLogger<WelneriaFirmware>();

            _onvif = onvif;
        }

        public FirmwareBase FirmwareBase {
            get { return FirmwareBase.Welneria; }
        }

        public bool PresetsFiltered {
            get { return false; }
        }

        /// <summary>
        /// Fixed at false, and GetRules never appends a privacy mask rule for this firmware.
        /// </summary>
        public bool HasDynamicPrivacyMaskSupport {
            get { return false; }
        }

        [ItemNotNull]
        public async Task<IReadOnlyList<IRule>> GetRules() {
            var infos = await _onvif.GetPelravelRules();

            var rules = new List<IRule>();
            // Null or invalid results from CreateRule are filtered out, and the last Select passes
            // items through unchanged.
            rules.AddRange(
                infos.
                Select(CreateRule).
                Where(x => x.IsValid()).
                Select(x => x)
            );
            return rules;
        }

        [CanBeNull]
        public string RulePresetValueFromPreset(
            [CanBeNull] IPresetItem currentPreset
        ) {
            string presetIndexAsString = null;
            if (currentPreset.IsValid()) {
                // The preset index becomes the stored string, so index 3 gives "3", which
                // ShouldShowRuleItem later parses back.
                presetIndexAsString = currentPreset.Preset.Index.ToString();
            }
            return presetIndexAsString;
        }

        public bool ShouldShowRuleItem(
            [NotNull] IRuleItem ruleItem,
            [CanBeNull] IPresetItem currentPreset
        ) {
            if (!currentPreset.IsValid()) {
                return true;
            }
            ushort presetIndexFromRule;
            // Invariant culture keeps parsing independent of the machine locale, and
            // NumberStyles.Any also accepts surrounding whitespace.
            if (!ushort.TryParse(
                    ruleItem.ParentRule.PtzPreset,
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out presetIndexFromRule)) {
                // When a valid preset is selected, a rule with no preset, or with a value that is
                // not a whole number from 0 to 65535, is hidden, unlike UnityFirmware, which shows
                // rules that have no preset.
                return false;
            }
            return (currentPreset.Preset.Index == presetIndexFromRule);
        }

        public Task<bool> ShouldShowPresets() {
            // Only PTZ2 support decides; there is no home position or pano check.
            return _onvif.HasPtz2Support();
        }

        [ItemNotNull]
        public async Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules() {
            // Only the presets read from the camera are listed, with no home entry in front.
            return (
                    from x in (await _onvif.GetPresets()).OrEmpty()
                    select
                        new RealPresetItem(_onvif, x)
                ).
                ToList();
        }

        [CanBeNull]
        private IRule CreateRule([NotNull] RuleInfo ruleInfo) {
            IRule rule = null;

            if (!ruleInfo.IsValid()) {
                return rule;
            }

            // Built with the default bounds value instead of bounds fetched from the camera, and
            // construction stays synchronous.
            var m = new CameraRuleArgs(_onvif, ruleInfo, default, false);
            try {
                // ReSharper disable PossibleNullReferenceException

                switch(ruleInfo.RuleType) {
                    case RuleInfo.RuleTypes.RuleEngine_ObjectInZone_KeyPoint:
                        rule = new ObjectInZoneRule(m);
                        break;

                    case RuleInfo.RuleTypes.RuleEngine_WrongWayZone:
                        rule = new WrongWayZoneRule(m);
                        break;

                    case RuleInfo.RuleTypes.RuleEngine_ObjectLineCounter:
                        rule = new ObjectLineCounterRule(m);
                        break;
                    default:
                        // Unsupported rule types throw into the catch below, end as a logged error
                        // with a null result, and are then filtered out by GetRules.
                        throw new NotSupportedException();
                }

                // ReSharper restore PossibleNullReferenceException
            } catch (Exception e) {
                _logger.LogError(e, "Threw while CreateRule");
            }
            return rule;
        }
    }
}
