using System.Threading.Tasks;

namespace Broker.Common.Services.Utilities
{
    /// <summary>
    /// Serialization and network checks shared by the services; failures give default, not exceptions.
    /// </summary>
    public interface IUtilitiesService
    {
        T? FromJson<T>(string json);

        string? ToJson<T>(T value);

        /// <summary>
        /// A JSON array of the values, each with the full name of its runtime type, so the other
        /// side of a proxied call can rebuild the arguments.
        /// </summary>
        string? ToJsonTypeSpecific(params object?[] values);

        T? FromXml<T>(string xml);

        string? ToXml<T>(T value);

        Task<bool> IsPortOpen(string host, int port);
    }
}
