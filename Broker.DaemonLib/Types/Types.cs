namespace Broker.DaemonLib.Types;

/// <summary>
/// Says how the daemon reads a <see cref="Requests.ServiceRequest" />'s payload.
/// </summary>
public enum RequestType
{
    Ping,
    Log,
    DataStoreGet,
    DataStoreSet,
    DataStoreDelete
}

/// <summary>
/// Ordered from the least to the most severe.
/// </summary>
public enum LogLevel
{
    Trace,
    Debug,
    Info,
    Warning,
    Error,
    Critical
}

/// <summary>
/// A request or response serialized to JSON, carried as a string inside the envelope.
/// </summary>
public record PayloadData(string? Data);

/// <summary>
/// A log line's text and the details of the exception that came with it.
/// </summary>
public record MessageData(string? Text, string? Exception = null)
{
    public override string ToString()
    {
        return string.IsNullOrWhiteSpace(Exception) ? Text ?? string.Empty : $"{Text}{Environment.NewLine}{Exception}";
    }
}
