/*
 * Asks an RTSP server for its session description (DESCRIBE over TCP, answering a Basic or
 * Digest challenge once) and reads the image bounds from it with SdpParser.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Rtsp.Types.Protocol.Sdp;

namespace Broker.Common.Services.Rtsp.Types.Protocol.Rtsp;

internal class RtspClientInternal
{
    private const int DefaultRtspPort = 554;
    private const int MaxResponseHeadersSize = 8192;
    private static readonly byte[] s_doubleCrlf = Encoding.ASCII.GetBytes("\r\n\r\n");

    private readonly ConnectionParameters _parameters;
    private uint _cSeq;

    public RtspClientInternal(ConnectionParameters parameters)
    {
        _parameters = parameters;
    }

    public async Task<Rect> GetBounds(CancellationToken token)
    {
        var uri = _parameters.ConnectionUri;
        var address = (await Dns.GetHostAddressesAsync(uri.Host).IgnoreContext())[0];
        if (address.AddressFamily == AddressFamily.InterNetwork)
            address = address.MapToIPv6();

        using var socket = NetworkClientFactory.CreateTcpClient();
        using var registration = token.Register(socket.Close);
        await socket.ConnectAsync(address, uri.Port > 0 ? uri.Port : DefaultRtspPort).IgnoreContext();
        using var stream = new NetworkStream(socket, false);

        var response = await DescribeAsync(stream, null, token).IgnoreContext();
        if (response.StatusCode == HttpStatusCode.Unauthorized && response.Headers["WWW-AUTHENTICATE"] is { } challenge)
            response = await DescribeAsync(stream, GetAuthorization(challenge, uri), token).IgnoreContext();

        if (response.StatusCode != HttpStatusCode.OK)
            throw new InvalidOperationException($"DESCRIBE {uri} answered {(int)response.StatusCode}");

        return SdpParser.GetBounds(new ArraySegment<byte>(response.Body));
    }

    private async Task<RtspResponseMessage> DescribeAsync(Stream stream, string? authorization, CancellationToken token)
    {
        var request = $"DESCRIBE {_parameters.ConnectionUri.AbsoluteUri} RTSP/1.0\r\nCSeq: {++_cSeq}\r\nAccept: application/sdp\r\n" +
                      (authorization.IsValid() ? $"Authorization: {authorization}\r\n" : string.Empty) + "\r\n";
        var requestBytes = Encoding.ASCII.GetBytes(request);
        await stream.WriteAsync(requestBytes, 0, requestBytes.Length, token).IgnoreContext();

        var buffer = new byte[MaxResponseHeadersSize];
        int count = 0, headersEnd;
        while ((headersEnd = ArrayUtils.IndexOfBytes(buffer, s_doubleCrlf, 0, count)) < 0)
        {
            if (count == buffer.Length)
                throw new InvalidDataException("RTSP response headers are too large");
            var read = await stream.ReadAsync(buffer, count, buffer.Length - count, token).IgnoreContext();
            if (read == 0)
                throw new EndOfStreamException("The RTSP server closed the connection");
            count += read;
        }

        using var reader = new StreamReader(new MemoryStream(buffer, 0, headersEnd + s_doubleCrlf.Length), Encoding.ASCII);
        var statusLine = (reader.ReadLine() ?? string.Empty).Split(' ');
        var response = new RtspResponseMessage(statusLine, HeadersParser.ParseHeaders(reader));

        var bodyStart = headersEnd + s_doubleCrlf.Length;
        int.TryParse(response.Headers["CONTENT-LENGTH"], out var contentLength);
        response.Body = new byte[Math.Max(0, contentLength)];
        var copied = Math.Min(count - bodyStart, response.Body.Length);
        Buffer.BlockCopy(buffer, bodyStart, response.Body, 0, copied);
        while (copied < response.Body.Length)
        {
            var read = await stream.ReadAsync(response.Body, copied, response.Body.Length - copied, token).IgnoreContext();
            if (read == 0)
                throw new EndOfStreamException("The RTSP server closed the connection");
            copied += read;
        }

        return response;
    }

    private string GetAuthorization(string challenge, Uri uri)
    {
        var credentials = _parameters.Credentials;
        if (challenge.InsensitiveStartsWith("Basic"))
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{credentials.UserName}:{credentials.Password}"));

        var realm = GetParameter(challenge, "realm");
        var nonce = GetParameter(challenge, "nonce");
        var ha1 = $"{credentials.UserName}:{realm}:{credentials.Password}".Md5();
        var ha2 = $"DESCRIBE:{uri.AbsoluteUri}".Md5();
        return $"Digest username=\"{credentials.UserName}\", realm=\"{realm}\", nonce=\"{nonce}\", uri=\"{uri.AbsoluteUri}\", response=\"{$"{ha1}:{nonce}:{ha2}".Md5()}\"";
    }

    private static string? GetParameter(string header, string name)
    {
        var start = header.IndexOf(name + "=\"", StringComparison.OrdinalIgnoreCase);
        if (start < 0)
            return null;
        start += name.Length + 2;
        var end = header.IndexOf('"', start);
        return end < 0 ? null : header.Substring(start, end - start);
    }

    private sealed class RtspResponseMessage : RtspMessage
    {
        public RtspResponseMessage(string[] statusLine, NameValueCollection headers)
            : base(uint.TryParse(headers["CSEQ"], out var cSeq) ? cSeq : 0,
                Version.TryParse(statusLine[0].Replace("RTSP/", string.Empty), out var version) ? version : new Version(1, 0), headers)
        {
            StatusCode = statusLine.Length > 1 && int.TryParse(statusLine[1], out var code) ? (HttpStatusCode)code : 0;
        }

        public HttpStatusCode StatusCode { get; }

        public byte[] Body { get; set; } = Array.Empty<byte>();
    }
}
