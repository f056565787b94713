using Broker.Common.Services.Onvif.Types;
using Broker.Milestone.Services.Mip.Types;

namespace Broker.Milestone.Extensions
{
    public static class MipCameraExtensions
    {
        /// <summary>
        /// The ONVIF endpoint of the camera's hardware, as the VMS holds it; the default (not valid) when the hardware has none.
        /// </summary>
        public static OnvifEndpointInfo ToOnvifEndpointInfo(this MipCamera camera)
        {
            var hardware = camera.Hardware;
            if (!hardware.IsValid)
                return default;

            return new OnvifEndpointInfo
            {
                Host = hardware.EndpointAddress.Host,
                Port = (ushort)hardware.EndpointAddress.Port,
                Username = hardware.EndpointUsername,
                Password = hardware.EndpointPassword,
                DeviceId = camera.ObjectId.ToString()
            };
        }
    }
}
