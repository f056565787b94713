using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Media
{
    /// <summary>
    /// Where the media library logs, once the host has called InitBrokerMedia.
    /// </summary>
    public static class MediaLog
    {
        public static ILogPipeService? Logger { get; internal set; }

        /// <summary>Whether players log each step of their sessions.</summary>
        public static bool Verbose { get; set; }
    }
}

namespace Broker.Media.Extensions
{
    public static class BrokerMediaExtensions
    {
        public static void InitBrokerMedia(this ILogPipeService logger)
        {
            MediaLog.Logger = logger;
            logger.LogDebug("Broker.Media initialized");
        }
    }
}
