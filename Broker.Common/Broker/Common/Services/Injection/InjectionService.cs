/*
 * Wraps a Prism container registry and provider behind the plug-in injection interfaces, mapping
 * an optional plug-in id to a named registration or resolution. A null id uses the unnamed
 * registration, and any other id goes to Prism's named overloads. Factory registrations receive
 * this wrapper, so the factories resolve through the same id rules.
 */
namespace Broker.Common.Services.Injection
{
    using System;
    using Prism.Ioc;

    /// <summary>
    /// The container as the plug-ins see it: a plug-in id is the registration name, and no id
    /// means the default registration.
    /// </summary>
    public class InjectionService : IInjectionProvider, IInjectionRegistry
    {
        private readonly IContainerProvider _provider;
        private readonly IContainerRegistry _registry;

        public InjectionService(IContainerRegistry registry, IContainerProvider provider)
        {
            _registry = registry;
            _provider = provider;
        }

        public T Resolve<T>(string pluginId = null)
        {
            return pluginId == null ? _provider.Resolve<T>() : _provider.Resolve<T>(pluginId);
        }

        public bool IsRegistered<T>(string pluginId = null) => IsRegistered(typeof(T), pluginId);

        public bool IsRegistered(Type type, string pluginId = null)
        {
            return pluginId == null ? _registry.IsRegistered(type) : _registry.IsRegistered(type, pluginId);
        }

        public void Register<T>(string pluginId = null) => Register(typeof(T), typeof(T), pluginId);

        public void Register<TFrom, TTo>(string pluginId = null) where TTo : TFrom => Register(typeof(TFrom), typeof(TTo), pluginId);

        public void RegisterSingleton<TFrom, TTo>(string pluginId = null) where TTo : TFrom => RegisterSingleton(typeof(TFrom), typeof(TTo), pluginId);

        public void RegisterSingleton(Type from, Type to, string pluginId = null)
        {
            // The registry's fluent return value is not needed, so it is discarded.
            _ = pluginId == null ? _registry.RegisterSingleton(from, to) : _registry.RegisterSingleton(from, to, pluginId);
        }

        /// <summary>
        /// This overload takes no plug-in id, so it always registers the unnamed singleton.
        /// </summary>
        public void RegisterSingleton<T>(Func<object> factoryMethod) => _registry.RegisterSingleton(typeof(T), factoryMethod);

        public void RegisterInstance<TInterface>(TInterface instance, string pluginId = null)
        {
            _ = pluginId == null
                ? _registry.RegisterInstance(typeof(TInterface), instance)
                : _registry.RegisterInstance(typeof(TInterface), instance, pluginId);
        }

        /// <summary>
        /// The name is passed straight to Prism, which falls back to the type name when it is null.
        /// </summary>
        public void RegisterForNavigation<T>(string name = null) => _registry.RegisterForNavigation<T>(name);

        /// <summary>
        /// The factory runs on each resolution and gets this service to resolve its own
        /// dependencies.
        /// </summary>
        public void Register<TFrom>(Func<IInjectionProvider, object> func) => _registry.Register(typeof(TFrom), () => func(this));

        /// <summary>
        /// The factory runs once, on first resolution, and its object is reused after that.
        /// </summary>
        public void RegisterSingleton<TFrom>(Func<IInjectionProvider, object> func) => _registry.RegisterSingleton(typeof(TFrom), () => func(this));

        private void Register(Type from, Type to, string pluginId)
        {
            _ = pluginId == null ? _registry.Register(from, to) : _registry.Register(from, to, pluginId);
        }
    }
}
