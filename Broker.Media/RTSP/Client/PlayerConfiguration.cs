/*
 * Immutable settings VxMetadataPlayer opens a session with: endpoint URI, credentials, connect
 * timeout in seconds and transport. The player uses UDP only for SessionType_UDP and TCP for every
 * other value.
 */
namespace Broker.Media.RTSP.Client
{
    public sealed class PlayerConfiguration
    {
        public const int SessionType_TCP = 0;
        public const int SessionType_UDP = 1;

        public PlayerConfiguration(string endpoint, int connectTimeoutSeconds, string username, string password, int sessionType)
        {
            Endpoint = endpoint;
            ConnectTimeoutSeconds = connectTimeoutSeconds;
            Username = username;
            Password = password;
            SessionType = sessionType;
        }

        public string Endpoint { get; }

        public int ConnectTimeoutSeconds { get; }

        public string Username { get; }

        public string Password { get; }

        public int SessionType { get; }
    }
}
