using Broker.AnalyticsConfig.Onvif.Device;

namespace Broker.Common.Services.Onvif.Types;

/// <summary>
/// A service the device offers: its namespace, its address and, when asked for, its capabilities.
/// </summary>
public class OnvifService
{
    public OnvifService(string @namespace, string xAddr, ServiceCapabilities capabilities)
    {
        Namespace = @namespace;
        XAddr = xAddr;
        Capabilities = capabilities;
    }

    public OnvifService() { }

    public string Namespace { get; set; }

    public string XAddr { get; set; }

    public ServiceCapabilities Capabilities { get; set; }
}
