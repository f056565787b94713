using Broker.Common.Extensions;
using Broker.Common.Types;
using Broker.Common.Services.PipeClient;
using Broker.DaemonLib.Requests;
using Broker.DaemonLib.Services.LogPipe;
using Broker.DaemonLib.Types;
using System;
using System.IO;
using System.Threading.Tasks;

namespace Broker.Common.Services.PipeLogger
{
    using Utilities = Broker.Common.Types.Utilities;

    /// <summary>
    /// Sends all log messages to DaemonBroker via named-pipes. It allows
    /// UnityPlugins to send log messages to DaemonBroker for centralizing
    /// all logging for a reduction in log resources. Log File diagnosing
    /// and statistics.
    /// </summary>
    internal class LogPipeService<T>(IPipeClientService pipeClient) :
        ILogPipeService<T> where T : class
    {
        private readonly IPipeClientService _pipeClient = pipeClient;
        private readonly string _pluginName = typeof(T).FullName;

        public void LogTrace(string message) {
            Log(LogLevel.Trace, message).RunAsync();
        }

        public void LogTrace(Exception ex, string message) {
            Log(LogLevel.Trace, message, ex).RunAsync();
        }

        public void LogDebug(string message) {
            Log(LogLevel.Debug, message).RunAsync();
        }

        public void LogDebug(Exception ex, string message) {
            Log(LogLevel.Debug, message, ex).RunAsync();
        }

        public void LogInfo(string message) {
            Log(LogLevel.Info, message).RunAsync();
        }

        public void LogInfo(Exception ex, string message) {
            Log(LogLevel.Info, message, ex).RunAsync();
        }

        public void LogWarning(string message) {
            Log(LogLevel.Warning, message).RunAsync();
        }

        public void LogWarning(Exception ex, string message) {
            Log(LogLevel.Warning, message, ex).RunAsync();
        }

        public void LogError(string message) {
            Log(LogLevel.Error, message).RunAsync();
        }

        public void LogError(Exception ex, string message) {
            Log(LogLevel.Error, message, ex).RunAsync();
        }

        public void LogCritical(string message) {
            Log(LogLevel.Critical, message).RunAsync();
        }

        public void LogCritical(Exception ex, string message) {
            Log(LogLevel.Critical, message, ex).RunAsync();
        }

        public ILogPipeService<T2> CreateLogger<T2>() where T2 : class {
            return new LogPipeService<T2>(_pipeClient);
        }

        /// <summary>
        /// Sends a new log message to the server.
        /// </summary>
        /// <param name="logLevel">
        /// Indicates the <see cref="LogLevel" /> of the message specified.
        /// </param>
        /// <param name="message">
        /// The log message that should be  sent to the server for LOGGING
        /// with log file.
        /// </param>
        /// <param name="ex">
        /// The exception that was thrown and is to be logged.
        /// <para>
        /// System.Exception
        /// </para>
        /// </param>
        /// <returns>
        /// <see langword="Task" />, a <see langword="Task" /> is returned
        /// for an asynchronous call by the Log method.
        /// </returns>
        async Task Log(LogLevel logLevel,
            string message, Exception ex = null) {
            try {
                message ??= string.Empty;
                var request = new LogRequest {
                    Plugin = _pluginName,
                    Level = logLevel,
                    Message = new MessageData(message,
                        ex?.ToDetailedString())
                };
                // Send logging request to server.
                var response = await _pipeClient.Log(request);
                // Log local if error when attempting to log remote.
                if (!response.Success && logLevel > LogLevel.Trace) {
                    message = _pluginName + Environment.NewLine +
                    $"Level: {logLevel}{Environment.NewLine}" +
                    $"Error: {response.Error}{Environment.NewLine}" +
                    $"Message: {request.Message}";

                    SafeFile.AppendText(
                        Path.Combine(Bootstrapper.LogDir,
                        $"LogPipeService-.log"), message);
                }
            }
            catch (Exception e) {
                Console.WriteLine($"{nameof(LogPipeService<T>)} Log Exception:" +
                    Environment.NewLine + e.ToDetailedString());
            }
        }
    }

    /// <summary>
    /// A plugin that is imported will need to declare this type for 
    /// dependency injection. This is a singleton with the explicit
    /// purpose of obtaining an <see cref="ILogPipeService{T}" /> that
    /// is able to forward log messages to the main process via 
    /// named-pipes.
    /// <example>
    /// (Example)
    /// <code>
    /// public partial class MyClass(ILogPipeService &lt;MyClass> log) {
    ///     private readonly ILogPipeService &lt;MyClass> _log = log;
    ///   
    ///     public void LogMessage() {
    ///         _log.LogDebug("Log Test Message.");
    ///     }
    /// }
    /// </code>
    /// </example>
    /// </summary>
    internal class LogPipeService : ILogPipeService
    {
        private readonly ILogPipeService<LogPipeService> _inner;

        public LogPipeService() {
            _inner = Utilities.Resolve<
                ILogPipeService<LogPipeService>>();
        }

        #region injected ILogPipeService<LogPipeService> methods.
        public void LogTrace(Exception ex, string message) {
            _inner.LogTrace(ex, message);
        }

        public void LogTrace(string message) {
            _inner.LogTrace(message);
        }

        public void LogDebug(Exception ex, string message) {
            _inner.LogDebug(ex, message);
        }

        public void LogDebug(string message) {
            _inner.LogDebug(message);
        }

        public void LogError(Exception ex, string message) {
            _inner.LogError(ex, message);
        }

        public void LogError(string message) {
            _inner.LogError(message);
        }

        public void LogInfo(Exception ex, string message) {
            _inner.LogInfo(ex, message);
        }

        public void LogInfo(string message) {
            _inner.LogInfo(message);
        }

        public void LogWarning(Exception ex, string message) {
            _inner.LogWarning(ex, message);
        }

        public void LogWarning(string message) {
            _inner.LogWarning(message);
        }

        public void LogCritical(Exception ex, string message) {
            _inner.LogCritical(ex, message);
        }

        public void LogCritical(string message) {
            _inner.LogCritical(message);
        }

        public ILogPipeService<T2> CreateLogger<T2>() where T2 : class {
            return _inner.CreateLogger<T2>();
        }
        #endregion
    }
}
