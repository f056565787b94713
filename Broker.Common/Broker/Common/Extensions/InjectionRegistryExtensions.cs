/*
 * Adds register-if-absent variants to IInjectionRegistry. Each method asks IsRegistered about the
 * service type (TFrom, T or from) and calls the matching Register, RegisterSingleton or
 * RegisterInstance only when that check is false. The first registration for a type therefore
 * wins, and repeat calls do nothing. The pluginId overloads check and register under the same
 * pluginId, while the factory overloads check with a null plugin id and register without one.
 */
namespace Broker.Common.Extensions
{
    using Broker.Common.Services.Injection;
    using System;

    public static class InjectionRegistryExtensions
    {
        /// <summary>
        /// When T is already registered under pluginId, obj is dropped rather than registered, so
        /// callers must not assume obj was stored.
        /// </summary>
        public static void RegisterInstanceOnce<T>(this IInjectionRegistry self, T obj, string pluginId = null)
        {
            if (!self.IsRegistered<T>(pluginId))
                self.RegisterInstance<T>(obj, pluginId);
        }

        public static void RegisterSingletonOnce<TFrom, TTo>(this IInjectionRegistry self, string pluginId = null)
            where TTo : TFrom
        {
            if (!self.IsRegistered<TFrom>(pluginId))
                self.RegisterSingleton<TFrom, TTo>(pluginId);
        }

        public static void RegisterSingletonOnce(this IInjectionRegistry self, Type from, Type to, string pluginId = null)
        {
            if (!self.IsRegistered(from, pluginId))
                self.RegisterSingleton(from, to, pluginId);
        }

        public static void RegisterSingletonOnce<T>(this IInjectionRegistry self, Func<IInjectionProvider, object> factoryMethod)
        {
            // The check passes null as pluginId to match the registration below, which takes no
            // plugin id.
            if (!self.IsRegistered<T>(null))
                self.RegisterSingleton<T>(factoryMethod);
        }

        public static void RegisterSingletonOnce<T>(this IInjectionRegistry self, Func<object> factoryMethod)
        {
            if (!self.IsRegistered<T>(null))
                self.RegisterSingleton<T>(factoryMethod);
        }

        public static void RegisterOnce<TFrom, TTo>(this IInjectionRegistry self, string pluginId = null)
            where TTo : TFrom
        {
            if (!self.IsRegistered<TFrom>(pluginId))
                self.Register<TFrom, TTo>(pluginId);
        }

        public static void RegisterOnce<TFrom>(this IInjectionRegistry self, string pluginId = null)
        {
            if (!self.IsRegistered<TFrom>(pluginId))
                self.Register<TFrom>(pluginId);
        }

        public static void RegisterOnce<T>(this IInjectionRegistry self, Func<IInjectionProvider, object> factoryMethod)
        {
            if (!self.IsRegistered<T>(null))
                self.Register<T>(factoryMethod);
        }
    }
}
