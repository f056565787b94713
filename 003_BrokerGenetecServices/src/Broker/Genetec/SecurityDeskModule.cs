using Genetec.Sdk;

namespace Broker.Genetec
{
    /// <summary>
    /// The workspace module the Security Desk client loads: starts the entrypoint for its application type.
    /// </summary>
    public sealed class SecurityDeskModule : Entrypoint
    {
        public SecurityDeskModule() : base(typeof(SecurityDeskModule).Assembly.Location)
        {
        }

        protected override ApplicationType AppType => ApplicationType.SecurityDesk;
    }
}
