using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.AnalyticsConfig.Rules.Types.Presets;
using Broker.Common.Services.Onvif.Types.Primitives;

namespace Broker.AnalyticsConfig.Rules
{
    /// <summary>
    /// Represents an Axis firmware implementing support for analytic rules,
    /// such as ObjectCountingDemo_7_00.
    /// </summary>
    interface IFirmware
    {
        /// <summary>
        /// The Axis firmware base type.
        /// </summary>
        FirmwareBase FirmwareBase { get; }

        /// <summary>
        /// Indicates if results were filtered due to configuration.
        /// </summary>
        bool PresetsFiltered { get; }

        /// <summary>
        /// Indicates if dynamic privacy masking is supported.
        /// </summary>
        bool HasDynamicPrivacyMaskSupport { get; }

        /// <summary>
        /// Gets firmware analytic rules.
        /// </summary>
        /// <returns>An instance of <see cref="IReadOnlyList{IRule}" /> on success,
        /// otherwise an empty list.</returns>
        Task<IReadOnlyList<IRule>> GetRules();

        /// <summary>
        /// Determines if UI should display presets.
        /// </summary>
        /// <returns>True or false.</returns>
        Task<bool> ShouldShowPresets();

        /// <summary>
        /// Determines if UI should display rule item.
        /// </summary>
        /// <param name="ruleItem">An instance of <see cref="IRuleItem"/>.</param>
        /// <param name="currentPreset">An instance of <see cref="IPresetItem"/>.</param>
        /// <returns>True or false.</returns>
        bool ShouldShowRuleItem(IRuleItem ruleItem, IPresetItem currentPreset);

        /// <summary>
        /// Gets the firmware preset, which is used for visualization.
        /// </summary>
        /// <param name="currentPreset">An instance of <see cref="IPresetItem"/>.</param>
        /// <returns>A preset to visualize.</returns>
        string RulePresetValueFromPreset(IPresetItem currentPreset);

        /// <summary>
        /// Gets a list of presets that supports any type of analytic rules.
        /// </summary>
        /// <returns>An instance of <see cref="IReadOnlyList{PresetItem}"/> on success, otherwise an empty list.</returns>
        Task<IReadOnlyList<IPresetItem>> GetPresetsWhichSupportRules();
    }
}
