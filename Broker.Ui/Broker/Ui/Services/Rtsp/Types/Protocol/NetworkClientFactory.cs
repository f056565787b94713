/*
 * Creates TCP sockets for RTSP: an IPv6 socket in dual mode so IPv4 addresses also work, Nagle
 * batching turned off, and a 64 KiB receive buffer.
 */
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Windows;
using Broker.Ui.Extensions;
using System.IO;

namespace Broker.Ui.Services.Rtsp.Types.Protocol {
	internal static class NetworkClientFactory {
		private const int TcpReceiveBufferDefaultSize = 65536;

		public static Socket CreateTcpClient() =>
			new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp) {
				ReceiveBufferSize = TcpReceiveBufferDefaultSize, DualMode = true, NoDelay = true
			};
	}
}
