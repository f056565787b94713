/*
 * Where an RTSP request goes and with which credentials.
 */
using System;
using System.Net;

namespace Broker.Common.Services.Rtsp.Types.Protocol;

internal class ConnectionParameters
{
    public ConnectionParameters(Uri connectionUri, NetworkCredential credentials)
    {
        ConnectionUri = connectionUri ?? throw new ArgumentNullException(nameof(connectionUri));
        Credentials = credentials ?? new NetworkCredential();
    }

    public Uri ConnectionUri { get; }

    public NetworkCredential Credentials { get; }
}
