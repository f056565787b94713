namespace Broker.Common.Types.Genetec;

/// <summary>
/// Represents a request to elevate a proxy session with specific user credentials.
/// </summary>
/// <remarks>This class is used to request elevated access for a proxy session, typically for administrative or
/// privileged operations. The request must include valid credentials for the elevated account. The serialization
/// method is set to JSON by default.</remarks>
public class ElevateProxyRequest : ProxyRequest
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ElevateProxyRequest"/> class with the default serialization
    /// method set to JSON.
    /// </summary>
    public ElevateProxyRequest()
    {
        SerializeAs = SerializationMethod.Json;
    }

    /// <summary>
    /// Gets the elevate username.
    /// </summary>
    public required string ElevateUsername { get; init; }

    /// <summary>
    /// Gets the elevate password.
    /// </summary>
    public required string ElevatePassword { get; init; }
}
