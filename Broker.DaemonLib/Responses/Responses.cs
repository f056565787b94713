using Broker.DaemonLib.Types;

namespace Broker.DaemonLib.Responses;

public class LogResponse
{
}

/// <summary>
/// The envelope the daemon answers with, one JSON line per response.
/// </summary>
public class ServiceResponse
{
    /// <summary>
    /// The <see cref="Requests.ServiceRequest.RequestId" /> answered.
    /// </summary>
    public Guid RequestId { get; set; }

    public bool Succeeded { get; set; }

    public string? Error { get; set; }

    public PayloadData? Payload { get; set; }
}
