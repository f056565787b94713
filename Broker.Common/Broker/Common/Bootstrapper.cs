/*
 * Builds a Prism/Unity container for a host that may create this bootstrapper more than once, and
 * adds a plug-in entrypoint's types and modules to it. Run checks whether a container already
 * exists. On the first run it loads styles, lets Prism's base Run call the overrides below in its
 * usual order (catalog, types, module catalog, shell, modules, initialized), and then replaces the
 * event aggregator's synchronization context. On later runs it calls the same overrides by hand
 * against the existing container. The module catalog is static, so every instance adds to and
 * loads from one shared catalog.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Interfaces;
using Broker.Common.Services.Annex;
using Broker.Common.Services.ConfigInfo;
using Broker.Common.Services.Crypto;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Http;
using Broker.Common.Services.ImageManip;
using Broker.Common.Services.Injection;
using Broker.Common.Services.MetadataParser;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Broker.Common.Services.PipeClient;
using Broker.Common.Services.PipeLogger;
using Broker.Common.Services.Rtsp;
using Broker.Common.Services.Updates;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Media.Extensions;
using Microsoft.Xaml.Behaviors;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;

namespace Broker.Common
{
    public sealed class Bootstrapper : PrismBootstrapper
    {
        /// <summary>
        /// Static so a second bootstrapper sees the catalog the first one filled.
        /// CreateModuleCatalog only creates it when it is still null and returns the same object
        /// after that.
        /// </summary>
        private static IModuleCatalog _moduleCatalog;
        private readonly IEntrypoint _entrypoint;

        private readonly AssemblyLoader _loader;

        /// <summary>
        /// Runs before any instance exists, so LogDir is set before any logging. CreateDirectory
        /// does nothing if the folder already exists.
        /// </summary>
        static Bootstrapper()
        {
            LogDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                "Dranetia", "Broker");
            Directory.CreateDirectory(LogDir);
        }


        public Bootstrapper()
        {
            // Each instance subscribes on its own, so every bootstrapper that is built adds
            // another handler to the AppDomain.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
        }

        public Bootstrapper(IEntrypoint entrypoint) : this()
        {
            _entrypoint = entrypoint;
            // Dereferences the entrypoint, so this constructor needs a non-null argument. The
            // parameterless constructor leaves _entrypoint null, which is why later calls use ?.
            // on it.
            _loader = new AssemblyLoader(_entrypoint.PluginPath);
        }

        public bool IsFirstRun { get; private set; }

        public static string LogDir { get; }


        public void Run()
        {
            // A container that does not pass IsValid means nothing has been built yet. The result
            // also picks the branch in each override below.
            IsFirstRun = !ContainerLocator.Container.IsValid();
            if (IsFirstRun)
            {
                LoadStyles();
                base.Run();
                // Must come after base.Run, because the container that supplies IEventAggregator
                // exists only after that call.
                SetEventAggregatorSyncContext();
            }
            else
            {
                // Repeats base.Run's sequence without creating a container or a shell, so the new
                // entrypoint's types and modules go into the container and catalog already in use.
                CreateModuleCatalog();
                RegisterTypes(ContainerLocator.Current);
                ConfigureModuleCatalog(_moduleCatalog);
                InitializeModules();
                OnInitialized();
            }
        }

        private static void SetEventAggregatorSyncContext()
        {
            var eventAggregator = ContainerLocator.Container.Resolve<IEventAggregator>();
            // Reads a private field by name through reflection. If the EventAggregator type has no
            // field with that name, GetField returns null and the startup stops with the error
            // below.
            var syncContextField = typeof(EventAggregator).GetField("syncContext", BindingFlags.Instance | BindingFlags.NonPublic);
            if (!syncContextField.IsValid())
            {
                ContainerLocator.Container.Resolve<ILogPipeService<Bootstrapper>>().LogError("Failed to update the EventAggregator SynchronizationContext, exiting");
                throw new InvalidOperationException("Field 'syncContext' not found.");
            }
            // Prism's EventAggregator uses this field to dispatch UIThread subscriptions, so those
            // subscriptions post through the context set here.
            syncContextField.SetValue(eventAggregator, new System.Windows.Threading.DispatcherSynchronizationContext(Application.Current.Dispatcher));
        }

        protected override IModuleCatalog CreateModuleCatalog()
        {
            return _moduleCatalog ?? (_moduleCatalog = new ModuleCatalog());
        }

        protected override void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
            if (IsFirstRun)
            {
                base.ConfigureModuleCatalog(moduleCatalog);
                // ApplicationModule is added only on the first run. Later runs add only the
                // entrypoint's modules.
                moduleCatalog.AddModule<ApplicationModule>();
                _entrypoint?.RegisterModules(moduleCatalog);
            }
            else
            {
                _entrypoint?.RegisterModules(moduleCatalog);
            }
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            if (IsFirstRun)
            {
                containerRegistry
                    .RegisterInstanceOnce<IContainerRegistry>(ContainerLocator.Current);

                containerRegistry
                    .RegisterInstanceOnce<IContainerProvider>(ContainerLocator.Current);

                // Unity can build the concrete InjectionService before it is registered. That one
                // object is then registered under its own type and both interfaces, so all three
                // resolve to the same instance.
                var inj = ContainerLocator.Container.Resolve<InjectionService>();

                containerRegistry
                    .RegisterInstanceOnce(inj)
                    .RegisterInstanceOnce<IInjectionProvider>(inj)
                    .RegisterInstanceOnce<IInjectionRegistry>(inj);

                containerRegistry
                    .RegisterInstanceOnce<IHttpClientFactory>(new
                        StaticHttpClientFactory());

                containerRegistry
                    .RegisterSingletonOnce<IPipeClientService, PipeClientService>()
                    .RegisterSingletonOnce<IConfigInfoService, ConfigInfoService>()
                    .RegisterSingletonOnce<IUtilitiesService, UtilitiesService>()
                    .RegisterSingletonOnce<IUpdateService, UpdateService>()
                    .RegisterSingletonOnce<IMetadataParserService, MetadataParserService>()
                    .RegisterSingletonOnce<IImageManipService, ImageManipService>();

                containerRegistry
                    .RegisterOnce<ILogPipeService, LogPipeService>()
                    .RegisterOnce(typeof(ILogPipeService<>), typeof(LogPipeService<>));

                // Each interface gets an unnamed default. ElevateService and the ONVIF
                // alternatives are also registered under a name, so callers that resolve by that
                // name get the other implementation.
                containerRegistry
                    .RegisterOnce<IElevateService, ElevateService>()
                    .RegisterOnce<IElevateService, ElevateService>("CustomElevateService")
                    .RegisterOnce<IRtspService, RtspService>()
                    .RegisterOnce<IAnnexService, AnnexService>()
                    .RegisterOnce<ICryptoService, CryptoService>()
                    .RegisterOnce<ISnapshotService, JpegSnapshotService>()
                    .RegisterOnce<IOnvifService, OnvifProxyService>()
                    .RegisterOnce<IOnvifService, DirectOnvifService>("DirectOnvifService")
                    .RegisterOnce<IOnvifService, DummyOnvifService>("CustomOnvifService");

                _entrypoint?.RegisterTypes(inj);
            }
            else
            {
                // Later runs add only the entrypoint's types, through the InjectionService
                // registered on the first run.
                _entrypoint?.RegisterTypes(ContainerLocator.Container.Resolve<InjectionService>());
            }
        }

        private void LoadStyles()
        {
            ResourceDictionary[] res = {
                new ResourceDictionary {Source = new Uri("pack://application:,,,/Broker.Common;component/Themes/Styles/Global.xaml")},
            };

            foreach (var resourceDictionary in res)
            {
                resourceDictionary.AddToCurrentApplication();
            }
        }


        protected override void OnInitialized()
        {
            if (IsFirstRun)
            {
                base.OnInitialized();
                // Resolving it here creates the singleton during startup instead of on first use.
                ContainerLocator.Container.Resolve<IConfigInfoService>();
                _entrypoint?.OnInitialized(ContainerLocator.Container.Resolve<IInjectionProvider>());
            }
            else
            {
                _entrypoint?.OnInitialized(ContainerLocator.Container.Resolve<IInjectionProvider>());
            }
        }

        /// <summary>
        /// On the first run the base call loads modules as Prism normally does. The loop then loads
        /// every module in the shared catalog by name, including those added by later entrypoints.
        /// </summary>
        protected override void InitializeModules()
        {
            if (IsFirstRun)
                base.InitializeModules();
            var manager = ContainerLocator.Container.Resolve<IModuleManager>();
            foreach (var module in _moduleCatalog.Modules) manager.LoadModule(module.ModuleName);
        }

        /// <summary>
        /// Returning null makes Prism skip shell setup, so the bootstrapper opens no window.
        /// </summary>
        protected override DependencyObject CreateShell()
        {
            return null;
        }

        #region Unhandled Exception Handler

        /// <summary>
        /// Logs through the container, picking the message by what was thrown: an Exception with
        /// its message, a string as is, any other object by its type, or the sender's type when the
        /// object is null.
        /// </summary>
        private void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            var log = ContainerLocator.Container.Resolve<ILogPipeService<Bootstrapper>>();
            switch (e.ExceptionObject)
            {
                case Exception exception:
                    log.LogError(exception, "Threw an unhandled exception! - Message - " + exception.Message);
                    break;
                case string str:
                    log.LogError("Threw an unhandled exception! - String - " + str);
                    break;
                default:
                    if (e.ExceptionObject != null)
                        log.LogError($"Threw an unhandled exception! - Type - {e.ExceptionObject.GetType()}");
                    else if (sender != null)
                        log.LogError($"Threw an unhandled exception - Sender - {sender.GetType()}");
                    else
                        log.LogError("Threw an unhandled exception! - No more info available.");
                    break;
            }
        }

        #endregion

        #region Nested type: ApplicationModule

        /// <summary>
        /// Registered only on the first run. It makes sure a WPF Application exists and starts the
        /// media logging.
        /// </summary>
        private class ApplicationModule : IModule
        {
            [SuppressMessage("ReSharper", "PossibleNullReferenceException")]
            [SuppressMessage("ReSharper", "UnusedParameter.Local")]
            public void OnInitialized(IContainerProvider containerProvider)
            {
                if (Application.Current.IsValid() == false)
                {
                    // Creating an Application sets Application.Current. The instance itself is
                    // discarded.
                    var _ = new Application();            
                }

                var logger = containerProvider.Resolve<ILogPipeService<ApplicationModule>>();
                logger.LogInfo("ApplicationModule initialized");
                // Runs after the info line so the log records that the module initialized first.
                logger.InitBrokerMedia();
            }

            public void RegisterTypes(IContainerRegistry containerRegistry)
            {
            }
        }

        #endregion
    }
}
