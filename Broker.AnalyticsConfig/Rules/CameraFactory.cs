using Broker.AnalyticsConfig.Rules.Firmware;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Primitives;
using System.Threading.Tasks;

namespace Broker.AnalyticsConfig.Rules
{
    static class CameraFactory
    {
        /// <summary>
        /// Gets firmware specific object.
        /// </summary>
        /// <returns>Firmware object based on camera firmware, or null if the firmware is not supported.</returns>
        public static async Task<IFirmware> CreateFirmware(IOnvifService onvif)
        {
            IFirmware firmware = null;
            var firmwareType = await onvif.GetFirmwareBase();
            if (firmwareType == Broker.Common.Services.Onvif.Types.Primitives.FirmwareBase.Welneria)
                firmware = new WelneriaFirmware(onvif);
            else if (firmwareType == Broker.Common.Services.Onvif.Types.Primitives.FirmwareBase.Unity)
                firmware = new UnityFirmware(onvif);
            return firmware;
        }
    }
}
