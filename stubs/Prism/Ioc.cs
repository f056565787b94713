// Stand-in for Prism's container abstractions (Prism is not served here); the work is handed on to Unity.
using System;
using Prism.Regions;

namespace Prism.Ioc
{
    /// <summary>
    /// Container interfaces with generic shorthands that forward to their Type-based members.
    /// Unlike Prism, RegisterForNavigation also writes the view type into a process-wide name
    /// table, which region navigation here reads.
    /// </summary>
    public interface IContainerProvider
    {
        object Resolve(Type type);
        object Resolve(Type type, params (Type Type, object Instance)[] parameters);
        object Resolve(Type type, string name);
        object Resolve(Type type, string name, params (Type Type, object Instance)[] parameters);
    }

    public interface IContainerRegistry
    {
        IContainerRegistry RegisterInstance(Type type, object instance);
        IContainerRegistry RegisterInstance(Type type, object instance, string name);
        IContainerRegistry RegisterSingleton(Type from, Type to);
        IContainerRegistry RegisterSingleton(Type from, Type to, string name);
        IContainerRegistry RegisterSingleton(Type type, Func<object> factoryMethod);
        IContainerRegistry RegisterSingleton(Type type, Func<IContainerProvider, object> factoryMethod);
        IContainerRegistry Register(Type from, Type to);
        IContainerRegistry Register(Type from, Type to, string name);
        IContainerRegistry Register(Type type, Func<object> factoryMethod);
        IContainerRegistry Register(Type type, Func<IContainerProvider, object> factoryMethod);
        bool IsRegistered(Type type);
        bool IsRegistered(Type type, string name);
    }

    public interface IContainerExtension : IContainerProvider, IContainerRegistry
    {
        void FinalizeExtension();
    }

    public interface IContainerExtension<out TContainer> : IContainerExtension
    {
        TContainer Instance { get; }
    }

    /// <summary>Holds the application's container; Container is null until a factory is set.</summary>
    public static class ContainerLocator
    {
        private static readonly object Gate = new();
        private static Func<IContainerExtension> _factory;
        private static IContainerExtension _current;

        public static IContainerExtension Current
        {
            get
            {
                lock (Gate)
                    return _current ??= _factory?.Invoke();
            }
        }

        public static IContainerProvider Container => Current;

        public static void SetContainerExtension(Func<IContainerExtension> factory)
        {
            lock (Gate)
            {
                _factory = factory;
                _current = null;
            }
        }
    }

    public static class IContainerRegistryExtensions
    {
        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance) =>
            registry.RegisterInstance(typeof(T), instance);

        public static IContainerRegistry RegisterInstance<T>(this IContainerRegistry registry, T instance, string name) =>
            registry.RegisterInstance(typeof(T), instance, name);

        public static IContainerRegistry RegisterSingleton(this IContainerRegistry registry, Type type) =>
            registry.RegisterSingleton(type, type);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry) =>
            registry.RegisterSingleton(typeof(T), typeof(T));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry RegisterSingleton<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom =>
            registry.RegisterSingleton(typeof(TFrom), typeof(TTo), name);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry, Func<object> factoryMethod) =>
            registry.RegisterSingleton(typeof(T), factoryMethod);

        public static IContainerRegistry RegisterSingleton<T>(this IContainerRegistry registry, Func<IContainerProvider, object> factoryMethod) =>
            registry.RegisterSingleton(typeof(T), factoryMethod);

        public static IContainerRegistry Register(this IContainerRegistry registry, Type type) =>
            registry.Register(type, type);

        public static IContainerRegistry Register(this IContainerRegistry registry, Type type, string name) =>
            registry.Register(type, type, name);

        public static IContainerRegistry Register<T>(this IContainerRegistry registry) =>
            registry.Register(typeof(T), typeof(T));

        public static IContainerRegistry Register<T>(this IContainerRegistry registry, string name) =>
            registry.Register(typeof(T), typeof(T), name);

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo));

        public static IContainerRegistry Register<TFrom, TTo>(this IContainerRegistry registry, string name) where TTo : TFrom =>
            registry.Register(typeof(TFrom), typeof(TTo), name);

        public static IContainerRegistry Register<T>(this IContainerRegistry registry, Func<object> factoryMethod) =>
            registry.Register(typeof(T), factoryMethod);

        public static IContainerRegistry Register<T>(this IContainerRegistry registry, Func<IContainerProvider, object> factoryMethod) =>
            registry.Register(typeof(T), factoryMethod);

        public static bool IsRegistered<T>(this IContainerRegistry registry) => registry.IsRegistered(typeof(T));

        public static bool IsRegistered<T>(this IContainerRegistry registry, string name) => registry.IsRegistered(typeof(T), name);

        /// <summary>Registers the view under the name (default: its type name) so region navigation can create it.</summary>
        public static IContainerRegistry RegisterForNavigation<TView>(this IContainerRegistry registry, string name = null)
        {
            name ??= typeof(TView).Name;
            // The table is static and keyed by name only, so a later registration under the same
            // name replaces the earlier type for every container.
            NavigationTargets.Add(name, typeof(TView));
            return registry.Register(typeof(object), typeof(TView), name);
        }
    }

    public static class IContainerProviderExtensions
    {
        /// <summary>False when the provider is not also a registry.</summary>
        public static bool IsRegistered<T>(this IContainerProvider provider) =>
            provider is IContainerRegistry registry && registry.IsRegistered(typeof(T));

        public static bool IsRegistered<T>(this IContainerProvider provider, string name) =>
            provider is IContainerRegistry registry && registry.IsRegistered(typeof(T), name);

        public static T Resolve<T>(this IContainerProvider provider) => (T)provider.Resolve(typeof(T));

        public static T Resolve<T>(this IContainerProvider provider, string name) => (T)provider.Resolve(typeof(T), name);

        public static T Resolve<T>(this IContainerProvider provider, params (Type Type, object Instance)[] parameters) =>
            (T)provider.Resolve(typeof(T), parameters);

        public static T Resolve<T>(this IContainerProvider provider, string name, params (Type Type, object Instance)[] parameters) =>
            (T)provider.Resolve(typeof(T), name, parameters);
    }
}
