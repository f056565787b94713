/*
 * Runs an HttpListener on a free loopback port, with a background loop that records each request.
 * When Digest is on, unauthenticated requests get a challenge; all others get whatever the handler
 * builds. Md5 and FreePort are helpers that other tests use to compute expected digests and to
 * pick ports.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

// The pipe and the log file are shared by the whole AppDomain, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Broker.Common.Tests;

/// <summary>An HTTP server on 127.0.0.1 that asks for Digest authentication before answering.</summary>
internal sealed class DigestHttpServer : IDisposable
{
    public const string User = "admin";
    public const string Password = "secret";
    private const string Realm = "camera";
    private const string Nonce = "dcd98b7102dd2f0e8b11d0f600bfb0c093";

    private readonly HttpListener _listener = new();
    /// <summary>
    /// The handler gets the request and its body already read as text, and returns the status,
    /// content type and body bytes.
    /// </summary>
    private readonly Func<HttpListenerRequest, string, (int Status, string Type, byte[] Body)> _handler;
    private readonly bool _digest;
    private readonly bool _qop;

    public DigestHttpServer(Func<HttpListenerRequest, string, (int Status, string Type, byte[] Body)> handler, bool digest = true, bool qop = true)
    {
        _handler = handler;
        _digest = digest;
        _qop = qop;
        Port = FreePort();
        // The prefix uses the loopback literal and port that clients put in their URLs.
        _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
        _listener.Start();
        // Serve keeps answering in the background until the listener stops.
        _ = Task.Run(Serve);
    }

    public int Port { get; }

    public List<string> Requests { get; } = new();

    private async Task Serve()
    {
        while (_listener.IsListening)
        {
            HttpListenerContext context;
            // GetContextAsync throws once Dispose closes the listener, and the catch ends the
            // loop.
            try { context = await _listener.GetContextAsync(); }
            catch { return; }

            var request = context.Request;
            // The body is read before authentication, so challenged requests are recorded too.
            var body = new StreamReader(request.InputStream).ReadToEnd();
            // Requests is locked because a test thread reads it while this loop adds to it.
            lock (Requests) Requests.Add($"{request.HttpMethod} {request.RawUrl} {body}");

            if (_digest && !IsAuthorized(request))
            {
                context.Response.StatusCode = 401;
                // qop="auth" is offered only when enabled, and that choice also decides which
                // digest formula IsAuthorized checks.
                context.Response.AddHeader("WWW-Authenticate", $"Digest realm=\"{Realm}\", nonce=\"{Nonce}\"{(_qop ? ", qop=\"auth\"" : "")}");
                context.Response.Close();
                continue;
            }

            var (status, type, bytes) = _handler(request, body);
            context.Response.StatusCode = status;
            context.Response.ContentType = type;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }

    /// <summary>RFC 7616 (qop=auth) or RFC 2069 (no qop): the digest must cover the request target, query included.</summary>
    private bool IsAuthorized(HttpListenerRequest request)
    {
        var header = request.Headers["Authorization"];
        if (header == null || !header.StartsWith("Digest ", StringComparison.Ordinal))
            return false;

        // Splits on commas and then only on the first '=', so a value that contains '=' stays
        // whole; surrounding quotes are trimmed off.
        var values = header.Substring(7).Split(',').Select(x => x.Trim().Split(new[] { '=' }, 2))
            .ToDictionary(x => x[0], x => x.Length > 1 ? x[1].Trim('"') : string.Empty);
        // The uri the client signed must equal the raw target, query string included.
        if (values["uri"] != request.RawUrl)
            return false;

        // HA1 takes the user name from the header but the realm and password from this class.
        var ha1 = Md5($"{values["username"]}:{Realm}:{Password}");
        var ha2 = Md5($"{request.HttpMethod}:{values["uri"]}");
        // With qop the response also covers nc and cnonce, giving
        // MD5(HA1:nonce:nc:cnonce:auth:HA2); without qop the client must not send a qop value at
        // all.
        return _qop
            ? values["response"] == Md5($"{ha1}:{Nonce}:{values["nc"]}:{values["cnonce"]}:auth:{ha2}")
            : !values.ContainsKey("qop") && values["response"] == Md5($"{ha1}:{Nonce}:{ha2}");
    }

    public static string Md5(string value)
    {
        using var md5 = MD5.Create();
        // Produces 32 lowercase hex characters from the UTF-8 bytes of the text.
        return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(value)).Select(x => x.ToString("x2")));
    }

    public static int FreePort()
    {
        // Port 0 asks the OS for a free port, which is released at once so the caller can bind it.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    public void Dispose() => _listener.Close();
}
