/*
 * Adapts a camera reached through the ONVIF service to the IFirmware contract used by the rules
 * UI. GetRules fetches the camera's rule descriptions and turns each one into a concrete rule
 * object through CreateRule. Presets are read from the same service, and a rule's PtzPreset text
 * is matched against a preset's numeric index to decide which rule items are visible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Rules.Dranetia;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;

namespace Broker.Ui.Rules.Brands
{
    internal class DranetiaCameraBrand : IFirmware
    {
        private readonly IOnvifService _onvif;
        private readonly ILogger<DranetiaCameraBrand> _logger;

        public FirmwareBase FirmwareBase => FirmwareBase.Welneria;
        public bool HasDynamicPrivacyMaskSupport => false;
        public bool PresetsFiltered => false;

        public DranetiaCameraBrand(IOnvifService onvif)
        {
            _onvif = onvif;
            _logger = Utilities.CreateLogger<DranetiaCameraBrand>();
        }

        public async Task<IReadOnlyList<IRule>> GetRules()
        {
            var supportedRules = await _onvif.GetPelravelRules();
            // CreateRule returns null for invalid input, an unlisted rule type or a throwing
            // constructor; only results that pass IsValid reach the caller.
            var returnValue = supportedRules.Select(x => CreateRule(x)).Where(x => x.IsValid()).ToList();
            return returnValue;
        }

        public string RulePresetValueFromPreset(IPresetItem currentPreset)
        {
            string returnValue = null;
            if (currentPreset.IsValid())
            {
                // The preset value is the index as decimal text, so index 3 gives "3", the same
                // form that ShouldShowRuleItem parses back; an invalid preset gives null.
                returnValue = currentPreset.Preset.Index.ToString();
            }

            return returnValue;
        }

        public bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset)
        {
            bool returnValue = false;
            if (currentPreset.IsValid())
            {
                // A PtzPreset that is empty, non-numeric or outside 0 to 65535 fails TryParse and
                // keeps the item hidden. For example, "3" with preset index 3 shows the item,
                // while "-1" or "abc" does not.
                if (ushort.TryParse(ruleItem.ParentRule.PtzPreset, out var result))
                {
                    if (currentPreset.Preset.Index == result)
                    {
                        returnValue = true;
                    }
                }
            }
            else
            {
                // With no valid preset selected there is nothing to match against, so the item is
                // shown.
                returnValue = true;
            }

            return returnValue;
        }

        public Task<bool> ShouldShowPresets()
        {
            return _onvif.HasPtz2Support();
        }

        public async Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules()
        {
            // Each preset becomes a RealPresetItem that shares this service, and none is dropped
            // here, which matches PresetsFiltered being false.
            return (await _onvif.GetPresets()).OrEmpty().Select(x => new RealPresetItem(_onvif, x)).ToList();
        }

        /// <summary>
        /// Creates a corresponding rule from RuleInfo.RuleType
        /// </summary>
        private IRule CreateRule(RuleInfo ruleInfo)
        {
            IRule returnValue = null;
            if (!ruleInfo.IsValid())
            {
                return returnValue;
            }

            // Built outside the try, so an ArgumentNullException from CameraBrandArgs leaves
            // CreateRule and GetRules instead of being logged; MaxBounds stays the default Rect.
            var ruleTypeArgs = new CameraBrandArgs(_onvif, ruleInfo);
            try
            {
                // Any rule type not listed here leaves returnValue null.
                switch (ruleInfo.RuleType)
                {
                    case RuleInfo.RuleTypes.ObjectInZone:
                        returnValue = new ObjectInZoneRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.WrongWayZone:
                        returnValue = new WrongWayZoneRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectLineCounter:
                        returnValue = new ObjectLineCounterRule(ruleTypeArgs);
                        break;
                }
            }
            catch (System.Exception e)
            {
                // A rule constructor that throws is logged, and null is returned for that rule.
                _logger.LogError(e, $"Threw while {nameof(CreateRule)}");
            }

            return returnValue;
        }
    }
}
