/*
 * Wraps a preset read from the camera and recalls it by its token. The display name comes from a
 * translation service, which is resolved through the Prism container instead of being injected.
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
    internal class RealPresetItem : IPresetItem
    {
        private readonly IOnvifService _onvif;

        public RealPresetItem(
                    IOnvifService onvif,
            Preset preset)
        {
            _onvif = onvif ?? throw new ArgumentNullException(nameof(onvif));
            Preset = preset ?? throw new ArgumentNullException(nameof(preset));

            var sdkInvoke = ContainerLocator.Container.Resolve<ISdkInvokeService>();

            Token = Preset.Token;

            // The async translation is run with RunSync inside the constructor, so building an
            // item waits for the translated name.
            Name = new Func<Task<string>>(async () => await sdkInvoke.TranslatePresetName(Preset.Name)).RunSync();
        }

        public string Token { get; }

        public string Name { get; }

        public Preset Preset { get; }

        public Task<bool> GoToPreset() => _onvif.GoToPreset(Token);
    }
}
