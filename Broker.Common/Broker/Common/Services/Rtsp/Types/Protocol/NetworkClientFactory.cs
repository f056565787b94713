/*
 * Builds the TCP socket for stream connections: an IPv6 socket in DualMode so it can also reach
 * IPv4 endpoints, with a 64 KiB receive buffer and Nagle batching turned off.
 */
using System.Net.Sockets;

namespace Broker.Common.Services.Rtsp.Types.Protocol;

internal static class NetworkClientFactory
{
    private static int TcpReceiveBufferDefaultSize { get; } = 1024 * 64;

    public static Socket CreateTcpClient()
    {
        bool ipv6_only = false; // if true, then we can't connect to NetCore rtsp servers (like LiveWPF)

        var retVal = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp)
        {
            ReceiveBufferSize = TcpReceiveBufferDefaultSize,
            DualMode = !ipv6_only,
            NoDelay = true
        };

        return retVal;
    }
}
