// Stand-in for the RtspClientSharp fork: plays the metadata stream of an RTSP session (DESCRIBE, SETUP, PLAY over TCP; RTP interleaved or over UDP).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RtspClientSharp.RawFrames;
using RtspClientSharp.RawFrames.Text;

namespace RtspClientSharp
{
    public sealed class RtspClient : IDisposable
    {
        private readonly ConnectionParameters _parameters;
        private readonly SemaphoreSlim _writeLock = new SemaphoreSlim(1, 1);
        private readonly MemoryStream _frame = new MemoryStream();
        private TcpClient? _tcp;
        private Stream? _stream;
        private UdpClient? _udp;
        private Uri? _baseUri;
        private int _cseq;
        private string? _session;
        private int _timeoutSeconds = 60;
        private string? _authScheme;
        private string? _realm;
        private string? _nonce;

        public RtspClient(ConnectionParameters connectionParameters)
        {
            _parameters = connectionParameters ?? throw new ArgumentNullException(nameof(connectionParameters));
        }

        public event EventHandler<RawFrame>? FrameReceived;

        /// <summary>The SDP of the session, once connected.</summary>
        public string? SessionDescription { get; private set; }

        public async Task ConnectAsync(CancellationToken token)
        {
            var uri = _parameters.ConnectionUri;
            _tcp = new TcpClient();
            using (token.Register(() => _tcp.Close()))
                await _tcp.ConnectAsync(uri.Host, uri.Port > 0 ? uri.Port : 554).ConfigureAwait(false);
            token.ThrowIfCancellationRequested();
            _stream = new BufferedStream(_tcp.GetStream());

            var describe = await RequestAsync("DESCRIBE", uri, "Accept: application/sdp\r\n", token).ConfigureAwait(false);
            SessionDescription = describe.Body;
            _baseUri = describe.Headers["CONTENT-BASE"] is { } contentBase ? new Uri(contentBase) : uri;

            var control = FindMetadataControl(SessionDescription)
                          ?? throw new InvalidOperationException("The session has no metadata stream.");
            var trackUri = control == "*" ? _baseUri
                : Uri.TryCreate(control, UriKind.Absolute, out var absolute) ? absolute
                : new Uri(new Uri(_baseUri.AbsoluteUri.TrimEnd('/') + "/"), control);

            string transport;
            if (_parameters.RtpTransport == RtpTransportProtocol.UDP)
            {
                _udp = new UdpClient(0);
                var port = ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
                transport = $"RTP/AVP;unicast;client_port={port}-{port + 1}";
            }
            else
            {
                transport = "RTP/AVP/TCP;unicast;interleaved=0-1";
            }

            var setup = await RequestAsync("SETUP", trackUri, $"Transport: {transport}\r\n", token).ConfigureAwait(false);
            var session = (setup.Headers["SESSION"] ?? string.Empty).Split(';');
            _session = session[0].Trim();
            var timeout = session.Skip(1).Select(x => x.Trim()).FirstOrDefault(x => x.StartsWith("timeout=", StringComparison.OrdinalIgnoreCase));
            if (timeout != null && int.TryParse(timeout.Substring(8), out var seconds) && seconds > 0)
                _timeoutSeconds = seconds;

            await RequestAsync("PLAY", _baseUri, "Range: npt=0.000-\r\n", token).ConfigureAwait(false);
        }

        /// <summary>Raises FrameReceived for every frame until the token is cancelled or the server ends the session.</summary>
        public async Task ReceiveAsync(CancellationToken token)
        {
            if (_stream == null)
                throw new InvalidOperationException("Not connected.");

            using var keepAliveCts = CancellationTokenSource.CreateLinkedTokenSource(token);
            var keepAlive = KeepAliveAsync(keepAliveCts.Token);
            using (token.Register(Close))
            {
                try
                {
                    while (_udp != null)
                    {
                        var datagram = await _udp.ReceiveAsync().ConfigureAwait(false);
                        OnRtp(datagram.Buffer, datagram.Buffer.Length);
                    }

                    int first;
                    while ((first = await ReadByteAsync(token).ConfigureAwait(false)) >= 0)
                    {
                        if (first == '$')
                            await ReadInterleavedAsync(token).ConfigureAwait(false);
                        else
                            await ReadResponseAsync((char)first, token).ConfigureAwait(false);
                    }
                }
                catch (Exception) when (token.IsCancellationRequested)
                {
                    token.ThrowIfCancellationRequested();
                }
                finally
                {
                    keepAliveCts.Cancel();
                    await keepAlive.ConfigureAwait(false);
                }
            }
        }

        public void Dispose()
        {
            try
            {
                if (_session != null && _baseUri != null && _stream != null)
                    WriteRequestAsync("TEARDOWN", _baseUri, string.Empty, CancellationToken.None).Wait(TimeSpan.FromSeconds(1));
            }
            catch (Exception)
            {
                // The session ends with the connection anyway.
            }

            Close();
        }

        private void Close()
        {
            _tcp?.Close();
            _udp?.Close();
        }

        private async Task KeepAliveAsync(CancellationToken token)
        {
            try
            {
                while (true)
                {
                    await Task.Delay(TimeSpan.FromSeconds(Math.Max(5, _timeoutSeconds / 2)), token).ConfigureAwait(false);
                    // Over UDP nothing else reads the control connection, so the reply is read here.
                    if (_udp != null)
                        await RequestAsync("GET_PARAMETER", _baseUri!, string.Empty, token).ConfigureAwait(false);
                    else
                        await WriteRequestAsync("GET_PARAMETER", _baseUri!, string.Empty, token).ConfigureAwait(false);
                }
            }
            catch (Exception)
            {
                // Stopped, or the connection is gone, which ends the receive loop too.
            }
        }

        private async Task<Response> RequestAsync(string method, Uri uri, string headers, CancellationToken token)
        {
            for (var attempt = 0; ; attempt++)
            {
                await WriteRequestAsync(method, uri, headers, token).ConfigureAwait(false);
                Response? response = null;
                while (response == null)
                {
                    var first = await ReadByteAsync(token).ConfigureAwait(false);
                    if (first < 0)
                        throw new IOException("The server closed the connection.");
                    if (first == '$')
                        await ReadInterleavedAsync(token).ConfigureAwait(false);
                    else
                        response = await ReadResponseAsync((char)first, token).ConfigureAwait(false);
                }

                if (response.StatusCode == 401 && attempt == 0 && response.Headers["WWW-AUTHENTICATE"] is { } challenge)
                {
                    SetAuthentication(challenge);
                    continue;
                }

                // Any status other than 200 ends in a plain IOException in this stub, unlike
                // RtspClientSharp, which reports bad response codes with its own
                // RtspBadResponseCodeException.
                if (response.StatusCode != 200)
                    throw new IOException($"{method} failed: {response.StatusCode}.");

                return response;
            }
        }

        private async Task WriteRequestAsync(string method, Uri uri, string headers, CancellationToken token)
        {
            var request = new StringBuilder($"{method} {uri.AbsoluteUri} RTSP/1.0\r\nCSeq: {Interlocked.Increment(ref _cseq)}\r\nUser-Agent: RtspClientSharp\r\n");
            if (_session != null)
                request.Append($"Session: {_session}\r\n");
            if (GetAuthorization(method, uri) is { } authorization)
                request.Append($"Authorization: {authorization}\r\n");
            request.Append(headers).Append("\r\n");

            var bytes = Encoding.ASCII.GetBytes(request.ToString());
            await _writeLock.WaitAsync(token).ConfigureAwait(false);
            try
            {
                await _stream!.WriteAsync(bytes, 0, bytes.Length, token).ConfigureAwait(false);
                await _stream.FlushAsync(token).ConfigureAwait(false);
            }
            finally
            {
                _writeLock.Release();
            }
        }

        private async Task<Response> ReadResponseAsync(char first, CancellationToken token)
        {
            var statusLine = first + await ReadLineAsync(token).ConfigureAwait(false);
            var parts = statusLine.Split(' ');
            var response = new Response { StatusCode = parts.Length > 1 && int.TryParse(parts[1], out var code) ? code : 0 };
            string line;
            while ((line = await ReadLineAsync(token).ConfigureAwait(false)).Length > 0)
            {
                var colon = line.IndexOf(':');
                if (colon > 0)
                    response.Headers.Add(line.Substring(0, colon).Trim().ToUpperInvariant(), line.Substring(colon + 1).Trim());
            }

            if (int.TryParse(response.Headers["CONTENT-LENGTH"], out var length) && length > 0)
                response.Body = Encoding.UTF8.GetString(await ReadExactAsync(length, token).ConfigureAwait(false));

            return response;
        }

        private async Task ReadInterleavedAsync(CancellationToken token)
        {
            var header = await ReadExactAsync(3, token).ConfigureAwait(false);
            var payload = await ReadExactAsync((header[1] << 8) | header[2], token).ConfigureAwait(false);
            // Only channel 0 carries data here. Channel 1 (RTCP) is read and dropped, and this
            // stub never sends RTCP receiver reports, which RtspClientSharp does.
            if (header[0] == 0)
                OnRtp(payload, payload.Length);
        }

        private void OnRtp(byte[] packet, int length)
        {
            if (length < 12 || packet[0] >> 6 != 2)
                return;

            var offset = 12 + 4 * (packet[0] & 0x0F);
            if ((packet[0] & 0x10) != 0 && length >= offset + 4)
                offset += 4 + 4 * ((packet[offset + 2] << 8) | packet[offset + 3]);
            var end = length - ((packet[0] & 0x20) != 0 ? packet[length - 1] : 0);
            if (end > offset)
                _frame.Write(packet, offset, end - offset);

            if ((packet[1] & 0x80) == 0 || _frame.Length == 0)
                return;

            var frame = new RawMetadataFrame(DateTime.UtcNow, new ArraySegment<byte>(_frame.ToArray()));
            _frame.SetLength(0);
            FrameReceived?.Invoke(this, frame);
        }

        private void SetAuthentication(string challenge)
        {
            _authScheme = challenge.Split(' ')[0];
            _realm = GetParameter(challenge, "realm");
            _nonce = GetParameter(challenge, "nonce");
        }

        private string? GetAuthorization(string method, Uri uri)
        {
            var credentials = _parameters.Credentials;
            if (_authScheme == null || string.IsNullOrEmpty(credentials.UserName))
                return null;

            if (_authScheme.Equals("Basic", StringComparison.OrdinalIgnoreCase))
                return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{credentials.UserName}:{credentials.Password}"));

            var ha1 = Md5($"{credentials.UserName}:{_realm}:{credentials.Password}");
            var ha2 = Md5($"{method}:{uri.AbsoluteUri}");
            return $"Digest username=\"{credentials.UserName}\", realm=\"{_realm}\", nonce=\"{_nonce}\", uri=\"{uri.AbsoluteUri}\", response=\"{Md5($"{ha1}:{_nonce}:{ha2}")}\"";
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

        private static string Md5(string value)
        {
            using var md5 = MD5.Create();
            return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(x => x.ToString("x2")));
        }

        internal static string? FindMetadataControl(string? sdp)
        {
            string? control = null;
            var inMetadata = false;
            var found = false;
            foreach (var line in (sdp ?? string.Empty).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (line.StartsWith("m=", StringComparison.Ordinal))
                {
                    if (found)
                        break;
                    inMetadata = found = line.StartsWith("m=application", StringComparison.Ordinal);
                }
                else if (inMetadata && line.StartsWith("a=control:", StringComparison.Ordinal))
                {
                    control = line.Substring(10).Trim();
                }
            }

            return found ? control ?? "*" : null;
        }

        private async Task<int> ReadByteAsync(CancellationToken token)
        {
            var buffer = new byte[1];
            return await _stream!.ReadAsync(buffer, 0, 1, token).ConfigureAwait(false) == 0 ? -1 : buffer[0];
        }

        private async Task<string> ReadLineAsync(CancellationToken token)
        {
            var line = new StringBuilder();
            int b;
            while ((b = await ReadByteAsync(token).ConfigureAwait(false)) >= 0 && b != '\n')
            {
                if (b != '\r')
                    line.Append((char)b);
            }

            return line.ToString();
        }

        private async Task<byte[]> ReadExactAsync(int count, CancellationToken token)
        {
            var buffer = new byte[count];
            for (var read = 0; read < count;)
            {
                var n = await _stream!.ReadAsync(buffer, read, count - read, token).ConfigureAwait(false);
                if (n == 0)
                    throw new IOException("The server closed the connection.");
                read += n;
            }

            return buffer;
        }

        private sealed class Response
        {
            public int StatusCode { get; set; }

            public NameValueCollection Headers { get; } = new NameValueCollection();

            public string? Body { get; set; }
        }
    }
}
