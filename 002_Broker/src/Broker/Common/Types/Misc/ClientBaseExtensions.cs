using System.ServiceModel;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Common.Types.Misc
{
    public static class ClientBaseExtensions
    {
        /// <summary>
        /// Wraps a WCF client so a using block closes (or aborts) it.
        /// </summary>
        public static DisposableClient<T> Disposable<T>(this T self)
            where T : class, ICommunicationObject
        {
            return new DisposableClient<T>(self);
        }
    }
}
