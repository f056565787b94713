/*
 * Carries an RTSP address and its credentials; HasCredentials is true only when both the username
 * and the password pass IsValid.
 */
using Broker.Common.Extensions;

namespace Broker.Common.Services.Rtsp.Types {
    public class RtspEndpointInfo {
        public string Endpoint { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>RTP over the RTSP connection rather than over UDP.</summary>
        public bool PreferTcp { get; set; } = true;

        public bool HasCredentials => Username.IsValid() && Password.IsValid();

        public override string ToString() => $"{Endpoint}.{Username}.{Password?.Fnv1a64()}.{PreferTcp}";
    }
}
