/*
 * Exposes a camera's limits for dynamic privacy masks, which Init fetches once from the ONVIF
 * service. The constructor starts Init and hands it to RunAsync.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Ui.Rules.Types.Capabilities;
using System.Threading.Tasks;

namespace Broker.Ui.Rules.Unity.Types.Capabilities
{
    internal class DynamicPrivacyMaskCapability : IDynamicPrivacyMaskCapability
    {
        private readonly IOnvifService _onvifService;
        private DynamicObjectMaskOptions _options;

        public DynamicPrivacyMaskCapability(IOnvifService onvifService)
        {
            _onvifService = onvifService;

            Init().RunAsync();
        }

        /// <summary>
        /// Until Init has stored the options, or if the service returned null, each limit reads 0
        /// through the null fallback.
        /// </summary>
        public ushort MaxMasks => _options?.MaxMasks ?? 0;
        public ushort MaxInclusionZones => _options?.MaxInclusionZones ?? 0;
        public ushort MaxExclusionZones => _options?.MaxExclusionZones ?? 0;
        public ushort VertexLimit => _options?.VertexLimit ?? 0;
        public ushort BlurRadiusMin => _options?.BlurRadiusMin ?? 0;
        public ushort BlurRadiusMax => _options?.BlurRadiusMax ?? 0;

        private async Task Init()
        {
            _options = await _onvifService.GetRemovableDynamicObjectMaskOptions();
        }
    }
}
