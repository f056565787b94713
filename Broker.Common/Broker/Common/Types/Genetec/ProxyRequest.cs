/*
 * Describes one proxied method call on a camera: the method to call, its parameters as a JSON
 * string, and how the call is serialized.
 */
using System;
using System.Net.NetworkInformation;

namespace Broker.Common.Types.Genetec;

public class ProxyRequest
{
    public Guid CameraId { get; init; }
    public required string MethodName { get; init; }
    public string MethodParamsJson { get; init; }
    public required SerializationMethod SerializeAs { get; init; }

}
