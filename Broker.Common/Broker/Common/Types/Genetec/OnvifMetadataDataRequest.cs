/*
 * ONVIF proxy request that carries one metadata string, serialized as XML.
 */
namespace Broker.Common.Types.Genetec;

public class OnvifMetadataDataRequest : OnvifProxyRequest
{
    public required string Metadata { get; init; }

    public OnvifMetadataDataRequest() { }
}
