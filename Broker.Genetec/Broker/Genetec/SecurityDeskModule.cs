using System.Threading.Tasks;
using Broker.AnalyticsConfig;
using Broker.Genetec.Pages;
using Genetec.Sdk;
using Prism.Modularity;

namespace Broker.Genetec
{
    /// <summary>
    /// The workspace module the Security Desk client loads: starts the entrypoint for its application type,
    /// adds the analytics configuration module in the Genetec theme and registers its page.
    /// </summary>
    public sealed class SecurityDeskModule : Entrypoint
    {
        #region Public Constructors

        public SecurityDeskModule() : base(typeof(SecurityDeskModule).Assembly.Location)
        {
        }

        #endregion Public Constructors

        #region Protected Properties

        protected override ApplicationType AppType => ApplicationType.SecurityDesk;

        #endregion Protected Properties

        #region Public Methods

        public override void RegisterModules(IModuleCatalog moduleCatalog)
        {
            base.RegisterModules(moduleCatalog);
            AnalyticsConfigModule.Theme = AnalyticsConfigModule.Themes.Lantedor;
            moduleCatalog.AddModule<AnalyticsConfigModule>(InitializationMode.WhenAvailable);
        }

        public override Task Setup()
        {
            Workspace.Pages.Add(new AnalyticsConfigPageDescriptor());
            return base.Setup();
        }

        #endregion Public Methods
    }
}
