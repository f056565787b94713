/*
 * Base for ONVIF proxy requests; its constructor defaults SerializeAs to Xml for every subclass.
 */
namespace Broker.Common.Types.Genetec;

public class OnvifProxyRequest : ProxyRequest
{
    public OnvifProxyRequest()
    {
        SerializeAs = SerializationMethod.Xml;
    }
}
