namespace Broker.DaemonLib.Services.LogPipe;

/// <summary>
/// Logs a plug-in's messages; the plug-in side sends them to the daemon over the pipe.
/// </summary>
public interface ILogPipeService
{
    void LogTrace(string message);
    void LogTrace(Exception ex, string message);
    void LogDebug(string message);
    void LogDebug(Exception ex, string message);
    void LogInfo(string message);
    void LogInfo(Exception ex, string message);
    void LogWarning(string message);
    void LogWarning(Exception ex, string message);
    void LogError(string message);
    void LogError(Exception ex, string message);
    void LogCritical(string message);
    void LogCritical(Exception ex, string message);

    ILogPipeService<T2> CreateLogger<T2>() where T2 : class;
}

/// <summary>
/// A logger named after <typeparamref name="T" />.
/// </summary>
public interface ILogPipeService<T> : ILogPipeService
{
}
