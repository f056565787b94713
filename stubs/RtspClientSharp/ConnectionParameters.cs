// Stand-in for the RtspClientSharp fork: where and how to connect.
using System;
using System.Net;

namespace RtspClientSharp
{
    public enum RequiredTracks
    {
        /// <summary>The first application (metadata) stream of the session.</summary>
        Metadata
    }

    public enum RtpTransportProtocol
    {
        TCP,
        UDP
    }

    public class ConnectionParameters
    {
        public ConnectionParameters(Uri connectionUri, NetworkCredential credentials)
        {
            ConnectionUri = connectionUri ?? throw new ArgumentNullException(nameof(connectionUri));
            Credentials = credentials ?? new NetworkCredential();
        }

        public Uri ConnectionUri { get; }

        public NetworkCredential Credentials { get; }

        public RequiredTracks RequiredTracks { get; set; } = RequiredTracks.Metadata;

        public RtpTransportProtocol RtpTransport { get; set; } = RtpTransportProtocol.TCP;
    }
}
