/*
 * Wraps any WCF communication object in a DisposableClient through a fluent extension call on the
 * object itself.
 */
using System.ServiceModel;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Ui.Extensions
{
    internal static class ClientBaseExtensions
    {
        public static DisposableClient<T> Disposable<T>(this T self)
            where T : class, ICommunicationObject =>
            new(self);
    }
}
