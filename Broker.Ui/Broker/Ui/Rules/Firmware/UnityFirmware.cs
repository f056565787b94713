/*
 * Builds the rule list, preset list and display filters for devices whose firmware base is Unity,
 * reading everything through the injected IOnvifService. GetRules fetches the device's rule
 * descriptions and turns each one into a rule object through CreateRule, keeping those that pass
 * IsValid. When the device reports dynamic privacy mask support, it also appends one
 * DynamicPrivacyMaskRule and records that support in a property. Presets are limited to a single
 * home preset, offered only when the device supports both PTZ2 and a home position, and rule items
 * are not filtered by preset.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Broker.Ui.Types;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Rules.Unity;
using System.Threading.Tasks;
using System;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Extensions;

namespace Broker.Ui.Rules.Firmware
{
    internal class UnityFirmware : IFirmware
    {
        private readonly ILogger<UnityFirmware> _logger;
        private readonly IOnvifService _onvif;

        public UnityFirmware(IOnvifService onvif)
        {
            _onvif = onvif;
            _logger = Utilities.CreateLogger<UnityFirmware>();
        }

        /// <summary>
        /// Starts false and is set to true only inside GetRules, so it reflects the device only
        /// after GetRules has run; nothing here sets it back to false.
        /// </summary>
        public bool HasDynamicPrivacyMaskSupport { get; private set; }
        public FirmwareBase FirmwareBase => FirmwareBase.Unity;
        public bool PresetsFiltered => true;
        public async Task<IReadOnlyList<IRule>> GetRules()
        {
            // Rule infos are handled one at a time in the order the device returns them, and each
            // CreateRule call awaits its own bounds query before the next rule is built.
            var ruleInfos = await _onvif.GetPelravelRules();
            var rules = new List<IRule>();
            foreach (var ruleInfo in ruleInfos)
            {
                var rule = await CreateRule(ruleInfo);
                if (rule.IsValid())
                {
                    rules.Add(rule);
                }
            }

            // Check for dynamic privacy masks
            if (await _onvif.HasDynamicPrivacyMaskSupport())
            {
                HasDynamicPrivacyMaskSupport = true;
                // The privacy mask rule is not backed by a device rule info: it gets a
                // DummyRuleInfo and a 1-by-1 Rect as bounds. It is appended after all device
                // rules, so when present it is the last entry.
                var dpmRule = new DynamicPrivacyMaskRule(new CameraRuleArgs(_onvif, new DummyRuleInfo(), new System.Windows.Rect(new System.Windows.Size(1, 1))));
                rules.Add(dpmRule);
            }

            return rules;
        }

        public string RulePresetValueFromPreset(IPresetItem currentPreset)
        {
            // Returns null for any preset, valid or not; the Welneria version returns the preset
            // index instead.
            return null;
        }

        public bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset)
        {
            // Every rule item is shown for every preset, including a null or invalid one, since
            // neither argument is read.
            return true;
        }

        public async Task<bool> ShouldShowPresets()
        {
            // The home-position query runs only when PTZ2 support is reported, so a device without
            // PTZ2 gets one call and a false result.
            var should = await _onvif.HasPtz2Support();
            
            // Check if home position is supported as well, otherwise no presets
            if (should)
                should = await _onvif.HomePositionSupported();

            return should;
        }

        public async Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules()
        {
            // The list holds exactly one HomePresetItem and no device preset list is read; the
            // value goes through Task.FromResult and is awaited, so the method completes without
            // any device call.
            var presetList = new IPresetItem[]
            {
                new HomePresetItem(_onvif)
            };

            return await Task.FromResult(new List<IPresetItem>(presetList));
        }

        private async Task<IRule> CreateRule(RuleInfo ruleInfo)
        {
            IRule rule = null;

            // An invalid info yields null before any device call, so no bounds query is made for
            // it.
            if (!ruleInfo.IsValid())
                return rule;

            // Bounds come from a fresh device query on every CreateRule call and are passed with
            // the rule info into the CameraRuleArgs that each rule constructor receives.
            var bounds = await _onvif.GetUnityVideoSourceConfigurationBounds();
            var ruleArgs = new CameraRuleArgs(_onvif, ruleInfo, bounds);

            try
            {
                // Several device rule types share one rule class. Each Crossing and Crossing2
                // variant of the same check maps to the same class, and the MultipleSegments,
                // EntersDirection and LeavesDirection variants fall back to the plain crosses,
                // enters and leaves classes. Both smart motion types build SmartMotionRule.
                rule = ruleInfo.RuleType switch
                {
                    RuleInfo.RuleTypes.Unity_AudioDetector => new AudioDetectorRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_CrowdGrowthAnomaly => new CrowdGrowthAnomalyRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_CrowdSizeAnomaly => new CrowdSizeAnomalyRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_CrowdSizeThreshold => new CrowdSizeThresholdRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectCrosses => new ObjectCrossesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectEnters => new ObjectEntersRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectLeaves => new ObjectLeavesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectLoitering => new ObjectLoiteringRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectNotPresent => new ObjectNotPresentRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectPresentRepeated => new ObjectPresentRepeatedRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectPresent => new ObjectPresentRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectsInAreaAutoTrack => new ObjectsInAreaAutoTrackRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ObjectStops => new ObjectStopsRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing_ProhibitedDirection => new ProhibitedDirectionRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_RadiometricTemperatureChange => new RadiometricTemperatureChangeRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_RadiometricThreshold => new RadiometricTemperatureThresholdRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_SmartMotion => new SmartMotionRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_OETC_SmartMotionDetection => new SmartMotionRule(ruleArgs),  
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectPresent => new ObjectPresentRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectPresentRepeated => new ObjectPresentRepeatedRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectNotPresent => new ObjectNotPresentRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectLoitering => new ObjectLoiteringRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectCrosses => new ObjectCrossesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectCrossesMultipleSegments => new ObjectCrossesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectEnters => new ObjectEntersRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectEntersDirection => new ObjectEntersRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectLeaves => new ObjectLeavesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectLeavesDirection => new ObjectLeavesRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectStops => new ObjectStopsRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ProhibitedDirection => new ProhibitedDirectionRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectAbandoned => new ObjectAbandonedRule(ruleArgs),
                    RuleInfo.RuleTypes.Unity_Crossing2_ObjectRemoved => new ObjectRemovedRule(ruleArgs),
                    _ => throw new NotImplementedException(),
                };
            }
            catch(Exception ex)
            {
                // An unmapped rule type throws NotImplementedException from the default arm. That
                // exception and any exception from a rule constructor are logged here, and the
                // method returns null instead of failing the whole rule list.
                _logger.LogError(ex, "Threw while CreateRule");
            }

            return rule;
        }
    }
}
