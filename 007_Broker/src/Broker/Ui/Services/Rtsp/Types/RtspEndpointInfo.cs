/*
 * Carries an RTSP address and its credentials; HasCredentials is true only when both the username
 * and the password pass IsValid.
 */
using Broker.Ui.Extensions;

namespace Broker.Ui.Services.Rtsp.Types {
    internal class RtspEndpointInfo {
        public string Endpoint { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }

        public bool HasCredentials => Username.IsValid() && Password.IsValid();
    }
}
