/*
 * Asks the camera which firmware base it reports and wraps the same ONVIF service in the matching
 * firmware implementation.
 */
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Ui.Rules.Firmware;
using System.Threading.Tasks;

namespace Broker.Ui.Rules
{
	static class CameraFactory
	{
		public static async Task<IFirmware> CreateFirmware(IOnvifService onvif)
		{
			IFirmware firmware = null;
			var fw = await onvif.GetFirmwareBase();
			if (fw == FirmwareBase.Welneria)
			{
				firmware = new WelneriaFirmware(onvif);
			}
			else if (fw == FirmwareBase.Unity)
			{
				firmware = new UnityFirmware(onvif);
			}

			// Still null when the reported base is neither Welneria nor Unity, so callers get no
			// firmware object in that case.
			return firmware;
		}
	}
}
