/*
 * Firmware-specific policy for rules and presets. It fetches a camera's rules, decides which
 * presets and rule items the user sees, and maps a preset to the value a rule stores for it. It
 * also reports whether dynamic privacy masks are supported.
 */
using Broker.Common.Services.Onvif.Types.Primitives;
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Ui.Rules.Types.Presets;

namespace Broker.Ui.Rules
{
  internal interface IFirmware
  {
    FirmwareBase FirmwareBase { get; }

    /// <summary>
    /// Should we only show presets that support rules?
    /// </summary>
    bool PresetsFiltered { get; }

    bool HasDynamicPrivacyMaskSupport { get; }

    Task<IReadOnlyList<IRule>> GetRules();

    /// <summary>
    /// Should we show presets in the concrete UI that allows user to copy rules?
    /// </summary>
    Task<bool> ShouldShowPresets();

    /// <summary>
    /// Make a decision on if a rule item should be shown to the user.
    /// </summary>
    /// <param name="ruleItem">The rule item to check</param>
    /// <param name="currentPreset">The currently selected preset</param>
    bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset);

    /// <summary>
    /// Maps the selected preset to the string value a rule uses to refer to it.
    /// </summary>
    string RulePresetValueFromPreset(IPresetItem currentPreset);

    Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules();
  }
}
