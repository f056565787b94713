/*
 * Response to an elevation request, adding nothing to ProxyResponse.
 */
namespace Broker.Common.Types.Genetec;

public class ElevateProxyResponse : ProxyResponse
{
    public ElevateProxyResponse() { }
}
