using Broker.DaemonLib.Types;

namespace Broker.DaemonLib.Requests;

public abstract class BaseRequest
{
    /// <summary>
    /// The plug-in that sends the request.
    /// </summary>
    public string? Plugin { get; set; }
}

public class PingRequest : BaseRequest
{
}

public class LogRequest : BaseRequest
{
    public LogLevel Level { get; set; }

    public MessageData? Message { get; set; }
}

/// <summary>
/// The envelope the daemon reads, one JSON line per request.
/// </summary>
public class ServiceRequest
{
    public Guid RequestId { get; set; } = Guid.NewGuid();

    public RequestType RequestType { get; set; }

    public PayloadData? Payload { get; set; }
}
