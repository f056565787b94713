using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types;

namespace Broker.AnalyticsConfig.Rules.Types.Presets
{
    interface IPresetItem
    {
        string Token { get; }

        /// <summary>
        ///   The 'Name' element value.
        /// </summary>
        string Name { get; }

        Preset Preset { get; }

        /// <summary>
        /// Performs PTZ 'GotoPreset'.
        /// </summary>
        /// <returns>True if successful.</returns>
        Task<bool> GoToPreset();
    }
}
