/*
 * Resolves a service of type T, optionally scoped by a plugin id.
 */
namespace Broker.Common.Services.Injection
{
    public interface IInjectionProvider
    {
        T Resolve<T>(string pluginId = null);
    }
}
