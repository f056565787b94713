/*
 * Supplies rules, presets and preset-based filtering for devices whose firmware base is Welneria,
 * using the injected IOnvifService. GetRules maps each device rule info through CreateRule, which
 * knows three Welneria rule types, and keeps those passing IsValid. Each device preset becomes a
 * RealPresetItem. A rule item is shown only when its parent rule's PtzPreset matches the selected
 * preset's index, or in every case when no valid preset is selected.
 */
using System.Collections.Generic;
using Microsoft.Extensions.Logging;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Rules.Welneria;
using System.Linq;
using System.Threading.Tasks;
using System;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Ui.Types;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Extensions;

namespace Broker.Ui.Rules.Firmware
{
    internal class WelneriaFirmware : IFirmware
    {
        private readonly ILogger<WelneriaFirmware> _logger;
        private readonly IOnvifService _onvif;

        public WelneriaFirmware(IOnvifService onvif) 
        {
            _onvif = onvif;
            _logger = Utilities.CreateLogger<WelneriaFirmware>();
        }

        public FirmwareBase FirmwareBase => FirmwareBase.Welneria;
        public bool PresetsFiltered => false;
        public bool HasDynamicPrivacyMaskSupport => false;

        public async Task<IReadOnlyList<IRule>> GetRules() 
        {
            // Rule creation here is synchronous, so the whole list is built in one LINQ pass after
            // a single device query.
            return (await _onvif.GetPelravelRules()).Select(CreateRule).Where(x => x.IsValid()).ToList();
        }
                    
        public string RulePresetValueFromPreset(IPresetItem currentPreset)
        {
            string preset = null;

            if(currentPreset.IsValid())
                preset = currentPreset.Preset.Index.ToString();

            return preset;
        }

        public bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset)
        {
            bool shouldShow = false;

            if (currentPreset.IsValid())
            {
                // A PtzPreset that is empty, non-numeric or above 65535 fails to parse and hides
                // the item; a value of "3" is shown only when the selected preset's Index is 3.
                if (
                    ushort.TryParse(
                        ruleItem.ParentRule.PtzPreset, out ushort presetNumberId))
                {
                    if (currentPreset.Preset.Index == presetNumberId)
                        shouldShow = true;
                }
            }
            else
            {
                shouldShow = true;          // Show everything
            }

            return shouldShow;
        }

        /// <summary>
        /// Only PTZ2 support is checked; unlike the Unity version, no home-position query is made.
        /// </summary>
        public Task<bool> ShouldShowPresets() => _onvif.HasPtz2Support();

        public async Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules()
        {
            return (await _onvif.GetPresets()).OrEmpty().Select(x => new RealPresetItem(_onvif, x)).ToList();
        }
        private IRule CreateRule(RuleInfo ruleInfo)
        {
            IRule rule = null;

            if (!ruleInfo.IsValid())
                return rule;

            // Bounds are not queried for Welneria rules; CameraRuleArgs gets the default value of
            // its bounds parameter.
            var ruleArgs = new CameraRuleArgs(_onvif, ruleInfo, default);

            try
            {
                rule = ruleInfo.RuleType switch
                {
                    RuleInfo.RuleTypes.Welneria_ObjectInZone => new ObjectInZoneRule(ruleArgs),
                    RuleInfo.RuleTypes.Welneria_WrongWayZone => new WrongWayZoneRule(ruleArgs),
                    RuleInfo.RuleTypes.Welneria_ObjectLineCounter => new ObjectLineCounterRule(ruleArgs),
                    _ => throw new NotImplementedException(),
                };
            }
            catch(Exception ex)
            {
                _logger.LogError(ex, "Threw while CreateRule");
            }

            return rule;
        }
    }
}
