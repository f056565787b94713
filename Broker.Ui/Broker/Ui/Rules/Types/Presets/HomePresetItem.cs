/*
 * Represents the camera's home position as a preset entry. GoToPreset calls GoToHomePosition and
 * ignores Token, and Preset is never assigned, so it stays null.
 */
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Ui.Rules.Types.Presets
{
    internal class HomePresetItem : IPresetItem
    {

        private readonly IOnvifService _onvif;

        public HomePresetItem(IOnvifService onvif, string? name = null, string? token = null)
        {
            _onvif = onvif ?? throw new ArgumentNullException(nameof(onvif));
            // Falls back to "token" and "Home" when the given values fail IsValid.
            Token = token.IsValid() ? token : "token";
            Name = name.IsValid() ? name : "Home";
        }

        public string Token { get; }
        public string Name { get; }
        public Preset? Preset { get; }
        public Task<bool> GoToPreset()
        {
            return _onvif.GoToHomePosition();
        }
    }
}
