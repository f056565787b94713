using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Broker.Common.Extensions;

namespace Broker.Common.Types
{
    /// <summary>
    /// How to reach a camera's web API, by default over TLS on port 443. Settable and with a
    /// parameterless constructor so it passes through XML (e.g. inside OnvifCredential).
    /// </summary>
    public record CameraEndpointInfo(string Host, string User, string Password, bool TlsEnabled = true, ushort Port = 443)
    {
        public CameraEndpointInfo() : this(null!, null!, null!)
        {
        }

        public string Host { get; set; } = Host;

        public string User { get; set; } = User;

        public string Password { get; set; } = Password;

        public bool TlsEnabled { get; set; } = TlsEnabled;

        public ushort Port { get; set; } = Port;

        /// <summary>
        /// The camera's path for its Elevate settings, once found.
        /// </summary>
        public string? CameraElevateSettingsPath { get; set; }

        [XmlIgnore]
        [MemberNotNullWhen(true, nameof(Host), nameof(User), nameof(Password))]
        public bool IsValid => Host.IsValid() && User.IsValid() && Password.IsValid();
    }
}
