/*
 * Each public method asks the private IsRegistered helper whether the service type, under the name
 * if one is given, already has an entry, and only if not calls Prism's matching Register,
 * RegisterSingleton or RegisterInstance overload; the generic RegisterOnce just forwards to the
 * Type-based one.
 */
using System;
using Prism.Ioc;

namespace Broker.Common.Extensions
{
    /// <summary>
    /// Registers only what is not registered yet (under the same name), so a second bootstrapper
    /// in the same AppDomain keeps the first registrations. Each returns the registry for chaining.
    /// </summary>
    public static class ContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstanceOnce<T>(this IContainerRegistry self, T instance, string? name = null)
        {
            if (!self.IsRegistered(typeof(T), name))
            {
                // The registry Prism returns is discarded because self is returned below; a null
                // name picks the unnamed overload, so an unnamed and a named registration of the
                // same type are checked separately.
                _ = name == null ? self.RegisterInstance(typeof(T), instance) : self.RegisterInstance(typeof(T), instance, name);
            }

            return self;
        }

        public static IContainerRegistry RegisterSingletonOnce<TFrom, TTo>(this IContainerRegistry self, string? name = null)
            where TTo : TFrom
        {
            if (!self.IsRegistered(typeof(TFrom), name))
            {
                _ = name == null ? self.RegisterSingleton(typeof(TFrom), typeof(TTo)) : self.RegisterSingleton(typeof(TFrom), typeof(TTo), name);
            }

            return self;
        }

        public static IContainerRegistry RegisterOnce<TFrom, TTo>(this IContainerRegistry self, string? name = null)
            where TTo : TFrom
        {
            return self.RegisterOnce(typeof(TFrom), typeof(TTo), name);
        }

        public static IContainerRegistry RegisterOnce(this IContainerRegistry self, Type from, Type to, string? name = null)
        {
            if (!self.IsRegistered(from, name))
            {
                _ = name == null ? self.Register(from, to) : self.Register(from, to, name);
            }

            return self;
        }

        /// <summary>
        /// Routes a null name to the unnamed IsRegistered so that the check matches the overload
        /// used to register.
        /// </summary>
        private static bool IsRegistered(this IContainerRegistry self, Type type, string? name)
        {
            return name == null ? self.IsRegistered(type) : self.IsRegistered(type, name);
        }
    }
}
