/*
 * Outcome of a proxied call; only Error can be set after the response is created.
 */
namespace Broker.Common.Types.Genetec;

public class ProxyResponse
{
    public string Result { get; init; }//Xml/JSON

    public string Error { get; set; }
}
