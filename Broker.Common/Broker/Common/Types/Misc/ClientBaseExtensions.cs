/*
 * Wraps a WCF communication object in a DisposableClient through a fluent extension call.
 */
using System.ServiceModel;
using Broker.Common.Services.Onvif.Types;

namespace Broker.Common.Types.Misc;

internal static class ClientBaseExtensions
{
    public static DisposableClient<T> Disposable<T>(this T self)
        where T : class, ICommunicationObject
    {
        return new DisposableClient<T>(self);
    }
}
