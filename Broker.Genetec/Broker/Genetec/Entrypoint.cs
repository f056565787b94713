/*
 * Base for a Genetec workspace module that turns itself on only inside the application type a
 * subclass declares. Load compares AppType with the workspace, runs a Bootstrapper built from this
 * instance, then starts Setup. Unload repeats the same check before starting Teardown.
 * RegisterTypes keeps the registry and registers the Genetec-specific services, and OnInitialized
 * stores the provider that Engine falls back on. Setup subscribes to SDK login events so that
 * subclasses can react through the LoggedIn and LoggedOut hooks.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Broker.Common.Services.SdkInvoke;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Genetec.Services.Elevate;
using Broker.Genetec.Services.Gip;
using Broker.Genetec.Services.ImageSearcher;
using Broker.Genetec.Services.Onvif;
using Broker.Genetec.Services.SdkInvoke;
using Genetec.Sdk;
using Genetec.Sdk.Workspace;
using Genetec.Sdk.Workspace.Modules;
using Prism.Modularity;

namespace Broker.Genetec
{
    public abstract class Entrypoint : Module, IEntrypoint
    {
        #region Private Fields

        /// <summary>
        /// Null until OnInitialized runs, and Engine resolves from it when the workspace SDK is
        /// absent.
        /// </summary>
        protected IInjectionProvider _provider;
        protected IInjectionRegistry _registry;

        #endregion Private Fields

        #region Protected Constructors

        protected Entrypoint(string pluginPath)
        {
            PluginPath = pluginPath;
        }

        #endregion Protected Constructors

        #region Public Properties

        /// <summary>
        /// Uses the workspace SDK first, and only when Workspace or its Sdk is null does it resolve
        /// IEngine from the provider saved by OnInitialized.
        /// </summary>
        public IEngine Engine => Workspace?.Sdk ?? _provider.Resolve<IEngine>();

        public string PluginPath { get; }

        public string PluginName => Path.GetFileNameWithoutExtension(PluginPath);

        #endregion Public Properties

        #region Protected Abstract Properties

        protected abstract ApplicationType AppType { get; }

        #endregion Protected Abstract Properties

        #region Public Methods

        public virtual void RegisterModules(IModuleCatalog moduleCatalog)
        {
        }

        /// <summary>
        /// An override that skips this base call leaves _registry unset and none of these services
        /// registered.
        /// </summary>
        public virtual void RegisterTypes(IInjectionRegistry registry)
        {
            _registry = registry;

            registry.Register<ISnapshotService, GenetecSnapshotService>();
            registry.RegisterSingletonOnce<ISdkInvokeService, SdkInvokeService>();
            registry.RegisterSingletonOnce<IImageSearcherService, ImageSearcherService>();
            // The factory reads Workspace.Sdk only when it is invoked, not at the moment of
            // registration.
            registry.RegisterSingletonOnce<IEngine>(_ => Workspace.Sdk);

            registry.Register<IGipService>(provider =>
            {
                var logPipe = provider.Resolve<ILogPipeService<GipService>>();
                var utilitiesService = provider.Resolve<IUtilitiesService>();
                // Takes the Engine property instead of resolving IEngine, so the workspace SDK is
                // used first.
                var gipService = new GipService(logPipe, Engine, utilitiesService);

                return gipService;
            });

            // Both are registered under explicit names and are resolved by those keys.
            registry.Register<IOnvifService, GenetecOnvifService>("CustomOnvifService");
            registry.Register<IElevateService, GenetecElevateService>("CustomElevateService");
        }

        public virtual void OnInitialized(IInjectionProvider provider)
        {
            _provider = provider;
        }

        public virtual Task Setup()
        {
            // A module without an application type subscribes to nothing, and Teardown checks the
            // same condition, so its unsubscribes match these subscriptions.
            if (AppType == ApplicationType.Undefined) return Task.CompletedTask;

            Engine.LoginManager.LoggedOn += OnLoggedOn;
            Engine.LoginManager.LoggedOff += OnLoggedOff;
            return Task.CompletedTask;
        }

        public virtual Task Teardown()
        {
            if (AppType == ApplicationType.Undefined) return Task.CompletedTask;

            Engine.LoginManager.LoggedOn -= OnLoggedOn;
            Engine.LoginManager.LoggedOff -= OnLoggedOff;
            return Task.CompletedTask;
        }

        public virtual Task LoggedIn()
        {
            return Task.CompletedTask;
        }

        public virtual Task LoggedOut()
        {
            return Task.CompletedTask;
        }

        public sealed override void Load()
        {
            // With a valid workspace, the module loads only in the application that matches its
            // AppType. Without one, only modules whose AppType is Undefined load.
            var isCurrentApp = Workspace.IsValid()
                ? AppType == Workspace.ApplicationType
                : AppType == ApplicationType.Undefined;

            if (!isCurrentApp) return;

            // Runs before Setup, so if bootstrapping throws, Setup is never reached.
            InitBootstrapper();

            Setup().RunAsync();
        }

        public sealed override void Unload()
        {
            var isCurrentApp = Workspace.IsValid()
                ? AppType == Workspace.ApplicationType
                : AppType == ApplicationType.Undefined;

            if (!isCurrentApp) return;

            Teardown().RunAsync();
        }

        #endregion Public Methods

        #region Private Methods

        private void OnLoggedOn(object sender, LoggedOnEventArgs e)
        {
            // Connects the SDK's synchronous event to the overridable async hook.
            TskExtensions.RunSync(LoggedIn);
        }

        private void OnLoggedOff(object sender, LoggedOffEventArgs e)
        {
            TskExtensions.RunSync(LoggedOut);
        }

        private void InitBootstrapper()
        {
            try
            {
                new Bootstrapper(this).
                    Run();
            }
            catch (Exception e)
            {
                // Lists every non-dynamic assembly in the domain as "name - version - location"
                // and writes the list under the exception details.
                var assemblyDetails = AppDomain.CurrentDomain.
                    GetAssemblies().
                    Where(assembly => assembly.IsDynamic == false).
                    Select(assembly => $"{assembly.GetName()?.Name} - " +
                        $"{assembly.GetName()?.Version} - " +
                        $"{assembly.Location}").
                    ToList();

                SafeFile.AppendText(
                    Path.Combine(Bootstrapper.LogDir, $"Entrypoint-.log"),
                    e.ToDetailedString() + Environment.NewLine +
                    string.Join(Environment.NewLine, assemblyDetails));

                // Rethrown after logging, so Load still fails instead of continuing
                // half-initialised.
                throw;
            }
        }

        #endregion Private Methods
    }
}
