/*
 * Response type for ONVIF proxy calls, adding nothing to ProxyResponse.
 */
namespace Broker.Common.Types.Genetec;

public class OnvifProxyResponse : ProxyResponse
{
    public OnvifProxyResponse() { }
}
