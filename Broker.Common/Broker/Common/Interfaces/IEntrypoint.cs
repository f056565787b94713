/*
 * Contract a plugin implements: it reports its path and name, sets up and tears down
 * asynchronously, and hooks into Prism module and type registration.
 */
namespace Broker.Common.Interfaces {
    using Broker.Common.Services.Injection;
    using Prism.Modularity;
    using System.Threading.Tasks;
    using System.Windows;

    public interface IEntrypoint {
        string PluginPath { get; }
        string PluginName { get; }
        Task Setup();
        Task Teardown();
        void RegisterModules(IModuleCatalog moduleCatalog);
        void RegisterTypes(IInjectionRegistry registry);
        void OnInitialized(IInjectionProvider provider);
    }
}
