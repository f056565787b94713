using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Types;

namespace Broker.Common.Extensions
{
    public static class OnvifServiceExtensions
    {
        /// <summary>
        /// The answer of a proxy that has no ONVIF implementation chosen yet: logs it and yields the value given.
        /// </summary>
        public static Task<T> OnvifImplNull<T>(this IOnvifService self, T value, [CallerMemberName] string? caller = null)
        {
            Utilities.CreateLogger<IOnvifService>().LogWarning($"Attempted to {caller} on {self}, no ONVIF implementation set");
            return Task.FromResult(value);
        }
    }
}
