using System;

namespace Broker.Common.Services.Injection {
    public interface IInjectionRegistry {
        bool IsRegistered<T>(string pluginId = null);

        bool IsRegistered(Type type, string pluginId = null);

        void Register<T>(string pluginId = null);

        void Register<TFrom, TTo>(string pluginId = null) where TTo : TFrom;

        void RegisterSingleton<TFrom, TTo>(string pluginId = null) where TTo : TFrom;

        void RegisterSingleton(Type from, Type to, string pluginId = null);

        void RegisterSingleton<T>(Func<object> factoryMethod);

        void RegisterInstance<TInterface>(TInterface instance, string pluginId = null);

        void RegisterForNavigation<T>(string name = null);

        /// <summary>
        /// Registers a custom factory delegate for the specified type.
        /// This allows the owner to construct instances of the type
        /// with custom dependency injection or configuration.
        /// </summary>
        /// <typeparam name="TFrom">The service type to register.</typeparam>
        /// <param name="func">Factory delegate that receives an <see cref="IInjectionProvider"/>
        /// and returns the instance to use for <typeparamref name="TFrom"/>.</param>
        void Register<TFrom>(Func<IInjectionProvider, object> func);

        void RegisterSingleton<TFrom>(Func<IInjectionProvider, object> func);

    }
}
