/*
 * Wraps the camera's home position as a preset entry, so it can be listed and recalled like a real
 * preset.
 */
using System;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Prism.Ioc;
using Broker.Common.Services.SdkInvoke;
using Broker.Common.Extensions;

namespace Broker.AnalyticsConfig.Rules.Types.Presets
{
    internal class HomePresetItem : IPresetItem
    {
        private readonly IOnvifService _onvif;

        public HomePresetItem(IOnvifService onvif, string name = null, string token = null)
        {
            _onvif = onvif ?? throw new ArgumentNullException(nameof(onvif));

            // Arguments that fail IsValid fall back to an empty token and the name "Home"; Preset
            // is never set and stays null.
            Token = token.IsValid() ? token : string.Empty;
            Name = name.IsValid() ? name : "Home";
        }

        public string Token { get; }

        public string Name { get; }

        public Preset Preset { get; }

        /// <summary>
        /// Recalls the home position and does not pass Token.
        /// </summary>
        public Task<bool> GoToPreset() => _onvif.GoToHomePosition();
    }
}
