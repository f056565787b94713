/*
 * Adapts a camera whose rule configuration holds no preset value to the IFirmware contract used by
 * the rules UI. Rules come from the ONVIF rule query, and CreateRule builds each one together with
 * the video source configuration bounds. Only results that pass IsValid are kept. Preset handling
 * offers a single home preset item and is shown only when the camera reports both PTZ2 and
 * home-position support. ShouldShowRuleItem returns true whatever preset is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Broker.Ui.Extensions;
using Broker.Ui.Interfaces;
using Broker.Ui.Rules.Galrarel;
using Broker.Ui.Rules.Types;
using Broker.Ui.Rules.Types.Presets;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Types;
using Microsoft.Extensions.Logging;
using Enumerable = System.Linq.Enumerable;

namespace Broker.Ui.Rules.Brands
{
    internal class GalrarelCameraBrand : IFirmware
    {
        private readonly IOnvifService _onvif;
        private readonly ILogger<GalrarelCameraBrand> _logger;

        public FirmwareBase FirmwareBase => FirmwareBase.Unity;
        public bool HasDynamicPrivacyMaskSupport => false;
        public bool PresetsFiltered => true;

        public GalrarelCameraBrand(IOnvifService onvif)
        {
            _onvif = onvif;
            _logger = Utilities.CreateLogger<GalrarelCameraBrand>();
        }

        public async Task<IReadOnlyList<IRule>> GetRules()
        {
            // The static Enumerable calls, through the alias at the top, form the usual Select,
            // Where, ToList pipeline. Each RuleInfo goes through CreateRule, and results that fail
            // IsValid are left out.
            return Enumerable.ToList(Enumerable.Where(Enumerable.Select((IEnumerable<RuleInfo>) await _onvif.GetPelravelRules(), x => CreateRule(x)), x => x.IsValid()));
        }

        public string RulePresetValueFromPreset(IPresetItem currentPreset)
        {
            //This camera brand doesn't support supply a preset value in the rule config
            return null;
        }

        public bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset)
        {
            //This camera brand doesn't support displaying configured items based on their configured presets, so always show
            return true;
        }

        public async Task<bool> ShouldShowPresets()
        {
            // HomePositionSupported is queried only after PTZ2 support is reported, so both must
            // hold. For example, PTZ2 true with home false gives false.
            var result = await _onvif.HasPtz2Support();
            if (result)
            {
                result = await _onvif.HomePositionSupported();
            }

            return result;
        }

        public Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules()
        {
            //For this camera brand we can only go back to the home preset, so don't include any others
            return Task.FromResult((IReadOnlyList<IPresetItem>)new List<IPresetItem>{new HomePresetItem(_onvif, null, null)});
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

            // RunSync fetches the bounds once for every valid RuleInfo, so a query returning five
            // valid rules makes five bounds requests. This call is outside the try, so its
            // exceptions propagate out of GetRules rather than being logged.
            System.Windows.Rect maxBounds = TskExtensions.RunSync<System.Windows.Rect>(_onvif.GetUnityVideoSourceConfigurationBounds);
            // Unlike the other brand, the bounds are passed in, so rules built here receive the
            // video source limits as MaxBounds. An ArgumentNullException from this constructor
            // also escapes the try.
            var ruleTypeArgs = new CameraBrandArgs(_onvif, ruleInfo, maxBounds);
            try
            {
                // Types not listed here, such as ObjectInZone, leave returnValue null, and the
                // IsValid filter in GetRules then decides whether that result is kept.
                switch (ruleInfo.RuleType)
                {
                    case RuleInfo.RuleTypes.ObjectCrosses:
                        returnValue = new ObjectCrossesRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectEnters:
                        returnValue = new ObjectEntersRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectLeaves:
                        returnValue = new ObjectLeavesRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectLoitering:
                        returnValue = new ObjectLoiteringRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectNotPresent:
                        returnValue = new ObjectNotPresentRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectPresentRepeated:
                        returnValue = new ObjectPresentRepeatedRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectPresent:
                        returnValue = new ObjectPresentRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ObjectStops:
                        returnValue = new ObjectStopsRule(ruleTypeArgs);
                        break;
                    case RuleInfo.RuleTypes.ProhibitedDirection:
                        returnValue = new ProhibitedDirectionRule(ruleTypeArgs);
                        break;
                }
            }
            catch (System.Exception e)
            {
                // A rule constructor that throws is logged, and this RuleInfo yields null.
                _logger.LogError(e, $"Threw while {nameof(CreateRule)}");
            }

            return returnValue;
        }
    }
}
