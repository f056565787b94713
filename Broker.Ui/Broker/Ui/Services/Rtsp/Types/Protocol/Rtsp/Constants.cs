/*
 * Shared RTSP values: the default ports, a header size limit, and the byte forms of "RTSP" and of
 * the blank line that ends headers.
 */
using System.Text;

namespace Broker.Ui.Services.Rtsp.Types.Protocol.Rtsp {
	internal static class Constants {
		public const int DefaultHttpPort = 80;
		public const int DefaultRtspPort = 554;
		public const int MaxResponseHeadersSize = 8192;
		public static readonly byte[] RtspProtocolNameBytes = Encoding.ASCII.GetBytes("RTSP");
		public static readonly byte[] DoubleCrlfBytes = Encoding.ASCII.GetBytes("\r\n\r\n");
	}
}
