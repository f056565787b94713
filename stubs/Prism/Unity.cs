// Stand-in for Prism.Unity (not served here): the container extension over Unity and the bootstrapper.
using System;
using System.Linq;
using System.Windows;
using Prism.Events;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Regions;
using Unity;
using Unity.Lifetime;
using Unity.Resolution;

namespace Prism.Unity
{
    public class UnityContainerExtension : IContainerExtension<IUnityContainer>
    {
        public UnityContainerExtension() : this(new UnityContainer())
        {
        }

        public UnityContainerExtension(IUnityContainer container)
        {
            Instance = container;
        }

        public IUnityContainer Instance { get; }

        public void FinalizeExtension()
        {
        }

        public IContainerRegistry RegisterInstance(Type type, object instance) => RegisterInstance(type, instance, null);

        public IContainerRegistry RegisterInstance(Type type, object instance, string name)
        {
            Instance.RegisterInstance(type, name, instance, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type from, Type to) => RegisterSingleton(from, to, null);

        public IContainerRegistry RegisterSingleton(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name, new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry RegisterSingleton(Type type, Func<object> factoryMethod) =>
            RegisterSingleton(type, _ => factoryMethod());

        public IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            Instance.RegisterFactory(type, _ => factoryMethod(this), new ContainerControlledLifetimeManager());
            return this;
        }

        public IContainerRegistry Register(Type from, Type to) => Register(from, to, null);

        public IContainerRegistry Register(Type from, Type to, string name)
        {
            Instance.RegisterType(from, to, name, null);
            return this;
        }

        public IContainerRegistry Register(Type type, Func<object> factoryMethod) => Register(type, _ => factoryMethod());

        public IContainerRegistry Register(Type type, Func<IContainerProvider, object> factoryMethod)
        {
            Instance.RegisterFactory(type, _ => factoryMethod(this));
            return this;
        }

        public bool IsRegistered(Type type) => Instance.IsRegistered(type);

        public bool IsRegistered(Type type, string name) => Instance.IsRegistered(type, name);

        public object Resolve(Type type) => Instance.Resolve(type);

        public object Resolve(Type type, params (Type Type, object Instance)[] parameters) => Resolve(type, null, parameters);

        public object Resolve(Type type, string name) => Instance.Resolve(type, name);

        public object Resolve(Type type, string name, params (Type Type, object Instance)[] parameters) =>
            Instance.Resolve(type, name, parameters.Select(p => (ResolverOverride)new DependencyOverride(p.Type, p.Instance)).ToArray());
    }

    /// <summary>
    /// Run creates the container, publishes it through ContainerLocator and registers the aggregator,
    /// region manager and module catalog/manager, then calls the overrides in Prism's order.
    /// </summary>
    public abstract class PrismBootstrapper
    {
        private IModuleCatalog _moduleCatalog;

        protected DependencyObject Shell { get; private set; }

        /// <summary>
        /// Prism's own Run also configures the view-model locator, the region adapter mappings, the
        /// default region behaviors and the framework exception types; this stub skips those steps.
        /// </summary>
        public void Run()
        {
            var container = CreateContainerExtension();
            ContainerLocator.SetContainerExtension(() => container);
            _moduleCatalog = CreateModuleCatalog();
            RegisterRequiredTypes(container);
            RegisterTypes(container);
            container.FinalizeExtension();
            ConfigureModuleCatalog(_moduleCatalog);
            var shell = CreateShell();
            if (shell != null)
            {
                // Prism's bootstrapper also autowires the shell's view model and calls
                // RegionManager.UpdateRegions before showing the shell; this stub only attaches
                // the region manager.
                RegionManager.SetRegionManager(shell, container.Resolve<IRegionManager>());
                Shell = shell;
            }

            InitializeModules();
            OnInitialized();
        }

        protected virtual IContainerExtension CreateContainerExtension() => new UnityContainerExtension();

        /// <summary>
        /// Prism registers many more framework types here, such as the dialog service and the
        /// region adapters; this stub registers only the module catalog and manager, the event
        /// aggregator and the region manager.
        /// </summary>
        protected virtual void RegisterRequiredTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterInstance(_moduleCatalog);
            containerRegistry.RegisterInstance<IModuleManager>(new ModuleManager(_moduleCatalog, ContainerLocator.Current));
            containerRegistry.RegisterSingleton<IEventAggregator, EventAggregator>();
            containerRegistry.RegisterSingleton<IRegionManager, RegionManager>();
        }

        protected virtual IModuleCatalog CreateModuleCatalog() => new ModuleCatalog();

        protected virtual void ConfigureModuleCatalog(IModuleCatalog moduleCatalog)
        {
        }

        protected abstract void RegisterTypes(IContainerRegistry containerRegistry);

        protected abstract DependencyObject CreateShell();

        protected virtual void InitializeModules() => ContainerLocator.Container.Resolve<IModuleManager>().Run();

        protected virtual void OnInitialized()
        {
            if (Shell != null)
                ShowShell(Shell);
        }

        private static void ShowShell(DependencyObject shell) => (shell as Window)?.Show();
    }
}
