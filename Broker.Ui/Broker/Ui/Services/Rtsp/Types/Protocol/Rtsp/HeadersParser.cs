/*
 * Reads header lines until a blank line or the end of the stream, storing them in a collection
 * keyed by trimmed, upper-cased names.
 */
using System.Collections.Specialized;
using System.IO;

namespace Broker.Ui.Services.Rtsp.Types.Protocol.Rtsp {
	internal static class HeadersParser {
		public static NameValueCollection ParseHeaders(StreamReader headersReader) {
			var         headers = new NameValueCollection();

			string      line;
			while(!string.IsNullOrEmpty(line = headersReader.ReadLine())) {
				var nameValueSeparatorIndex = line.IndexOf(':');
				if(nameValueSeparatorIndex == -1) {
					continue;
				}
				var name = line.Substring(0, nameValueSeparatorIndex)
							   .Trim()
							   .ToUpperInvariant();

				nameValueSeparatorIndex++;
				var      value = line.Substring(nameValueSeparatorIndex)
									 .Trim();
				headers.Add(name, value);
			}
			return headers;
		}
	}
}
