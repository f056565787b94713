// Stand-in for Prism's modularity (Prism is not served here).
using System;
using System.Collections.Generic;
using System.Linq;
using Prism.Ioc;

namespace Prism.Modularity
{
    /// <summary>
    /// A module catalog and manager that resolve each module through the container and call
    /// RegisterTypes, then OnInitialized. Unlike Prism, there are no module dependencies or load
    /// events, and errors surface as the thrown exception itself.
    /// </summary>
    public interface IModule
    {
        void RegisterTypes(IContainerRegistry containerRegistry);

        void OnInitialized(IContainerProvider containerProvider);
    }

    public enum InitializationMode
    {
        WhenAvailable,
        OnDemand,
    }

    public enum ModuleState
    {
        NotStarted,
        Initializing,
        Initialized,
    }

    public interface IModuleInfo
    {
        string ModuleName { get; }

        string ModuleType { get; }

        InitializationMode InitializationMode { get; }

        ModuleState State { get; set; }
    }

    public class ModuleInfo : IModuleInfo
    {
        public ModuleInfo(Type moduleType, InitializationMode initializationMode = InitializationMode.WhenAvailable)
        {
            Type = moduleType;
            ModuleName = moduleType.Name;
            ModuleType = moduleType.AssemblyQualifiedName;
            InitializationMode = initializationMode;
        }

        /// <summary>Kept so modules of assemblies loaded from a plug-in path are found without probing.</summary>
        internal Type Type { get; }

        public string ModuleName { get; }

        public string ModuleType { get; }

        public InitializationMode InitializationMode { get; }

        public ModuleState State { get; set; }
    }

    public interface IModuleCatalog
    {
        IEnumerable<IModuleInfo> Modules { get; }

        IModuleCatalog AddModule(IModuleInfo moduleInfo);
    }

    public class ModuleCatalog : IModuleCatalog
    {
        private readonly List<IModuleInfo> _modules = new();

        public IEnumerable<IModuleInfo> Modules
        {
            get
            {
                lock (_modules)
                    return _modules.ToList();
            }
        }

        public IModuleCatalog AddModule(IModuleInfo moduleInfo)
        {
            lock (_modules)
                _modules.Add(moduleInfo);
            return this;
        }
    }

    public static class ModuleCatalogExtensions
    {
        public static IModuleCatalog AddModule<T>(this IModuleCatalog catalog, InitializationMode mode = InitializationMode.WhenAvailable)
            where T : IModule =>
            catalog.AddModule(new ModuleInfo(typeof(T), mode));
    }

    public interface IModuleManager
    {
        void Run();

        void LoadModule(string moduleName);
    }

    /// <summary>Creates each module through the container once, then calls RegisterTypes and OnInitialized.</summary>
    public class ModuleManager : IModuleManager
    {
        private readonly IModuleCatalog _catalog;
        private readonly IContainerExtension _container;

        public ModuleManager(IModuleCatalog catalog, IContainerExtension container)
        {
            _catalog = catalog;
            _container = container;
        }

        public void Run()
        {
            foreach (var module in _catalog.Modules.Where(m => m.InitializationMode == InitializationMode.WhenAvailable))
                Load(module);
        }

        public void LoadModule(string moduleName)
        {
            // An unknown name throws InvalidOperationException here; Prism throws
            // ModuleNotFoundException.
            var module = _catalog.Modules.FirstOrDefault(m => m.ModuleName == moduleName)
                         ?? throw new InvalidOperationException($"Module '{moduleName}' is not in the module catalog.");
            Load(module);
        }

        private void Load(IModuleInfo info)
        {
            lock (info)
            {
                if (info.State != ModuleState.NotStarted)
                    return;
                info.State = ModuleState.Initializing;
            }

            try
            {
                var type = (info as ModuleInfo)?.Type ?? Type.GetType(info.ModuleType, true);
                var module = (IModule)_container.Resolve(type);
                module.RegisterTypes(_container);
                module.OnInitialized(_container);
                info.State = ModuleState.Initialized;
            }
            catch
            {
                // The original exception is rethrown unwrapped, while Prism wraps initialization
                // failures in ModuleInitializeException.
                info.State = ModuleState.NotStarted;
                throw;
            }
        }
    }
}
