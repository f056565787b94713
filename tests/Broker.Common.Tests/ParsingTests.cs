/*
 * Exercises three parsers against hand-built input: ONVIF metadata XML carrying linked PTZ fields
 * of view, an RTSP DESCRIBE exchange whose session description carries bounds, and the broker's
 * config file read and then saved back. The RTSP test runs a one-connection TCP server on a
 * loopback port. That server first demands Digest authentication, so the client must retry with a
 * correct response before it gets the session description. ReadRequest and Write are the
 * byte-level helpers that server uses.
 */
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows;
using System.Xml.Linq;
using Broker.Common.Services.ConfigInfo;
using Broker.Common.Services.ConfigInfo.Types;
using Broker.Common.Services.MetadataParser;
using Broker.Common.Services.Rtsp;
using Broker.Common.Services.Rtsp.Types;
using Broker.Common.Types;
using Xunit;

namespace Broker.Common.Tests;

public class ParsingTests
{
    [Fact]
    public void ParsePtz_ReadsTheLinkedFovs()
    {
        var document = XDocument.Parse(
            "<tt:MetadataStream xmlns:tt='http://www.onvif.org/ver10/schema' xmlns:ptz='http://www.motorolasolutions.com/onvif/ptz'>" +
            "<tt:PTZ><tt:Extension><ptz:LinkedFOVMetadata>" +
            "<ptz:Center><tt:Point x='0.25' y='-0.5'/></ptz:Center>" +
            "<ptz:FOV><tt:Point x='-1' y='1'/><tt:Point x='0' y='1'/><tt:Point x='0' y='0'/></ptz:FOV>" +
            "<ptz:FOV><tt:Point x='0.5' y='0.5'/><tt:Point x='1' y='-1'/></ptz:FOV>" +
            "</ptz:LinkedFOVMetadata></tt:Extension></tt:PTZ></tt:MetadataStream>");
        var parser = new MetadataParserService(Utilities.CreateLogger<MetadataParserService>());

        var fov = parser.ParsePtz(document)!.LinkedFovMetadata!;

        Assert.Equal(new Point(0.25, -0.5), fov.Center);
        // The counts follow the sample: the first FOV element lists three points and the second
        // two, so the order of FOV elements and of their points is kept.
        Assert.Equal(new[] { 3, 2 }, fov.Fovs.Select(x => x.Count));
        Assert.Equal(new Point(1, -1), fov.Fovs[1][1]);
        // A stream with no PTZ element yields null rather than an empty result.
        Assert.Null(parser.ParsePtz(XDocument.Parse("<tt:MetadataStream xmlns:tt='http://www.onvif.org/ver10/schema'/>")));
    }

    [Theory]
    [InlineData("200 OK", 10, 20, 320, 240)]
    [InlineData("404 Not Found", 0, 0, 0, 0)]
    public async Task GetBounds_ReadsTheSessionDescription(string status, double x, double y, double width, double height)
    {
        // Only the x-avg-params attribute carries bounds: origin-x and origin-y become the
        // rectangle's position and source-width and source-height its size, giving (10, 20, 320,
        // 240) in the success case.
        const string sdp = "v=0\r\nm=video 0 RTP/AVP 98\r\na=rtpmap:98 H264/90000\r\n" +
                           "a=x-avg-params:1 origin-x=10;origin-y=20;source-width=320;source-height=240\r\n";
        // Port 0 lets the OS pick a free port, which is read back from LocalEndpoint so the
        // endpoint URL points at this listener.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        var served = Task.Run(async () =>
        {
            using var client = await listener.AcceptTcpClientAsync();
            var stream = client.GetStream();
            await ReadRequest(stream);
            // The first answer is a challenge with realm "cam", nonce "abc" and no qop, so the
            // client has to answer with the qop-less form MD5(HA1:nonce:HA2).
            await Write(stream, "RTSP/1.0 401 Unauthorized\r\nCSeq: 1\r\nWWW-Authenticate: Digest realm=\"cam\", nonce=\"abc\"\r\n\r\n");
            var request = await ReadRequest(stream);
            // HA1 hashes user:realm:password and HA2 hashes the method with the full request URI;
            // the retry passes only if it carries exactly this value.
            var expected = DigestHttpServer.Md5($"{DigestHttpServer.Md5("admin:cam:secret")}:abc:{DigestHttpServer.Md5($"DESCRIBE:rtsp://127.0.0.1:{port}/stream")}");
            var authorized = request.Contains($"response=\"{expected}\"");
            var body = Encoding.ASCII.GetBytes(sdp);
            // The status from the test data is sent only to an authorized retry. The 404 row
            // expects an empty Rect although the body is the same, so a failed status gives no
            // bounds.
            await Write(stream, $"RTSP/1.0 {(authorized ? status : "401 Unauthorized")}\r\nCSeq: 2\r\nContent-Length: {body.Length}\r\n\r\n{sdp}");
            listener.Stop();
        });

        var bounds = await new RtspService(Utilities.CreateLogger<RtspService>()).GetBounds(
            new RtspEndpointInfo { Endpoint = $"rtsp://127.0.0.1:{port}/stream", Username = "admin", Password = "secret" });

        // Awaiting the server task surfaces any exception thrown on its side before the bounds are
        // checked.
        await served;
        Assert.Equal(new Rect(x, y, width, height), bounds);
    }

    private static async Task<string> ReadRequest(Stream stream)
    {
        var request = new StringBuilder();
        var buffer = new byte[1];
        // Reads one byte at a time until the blank line that ends the headers, so nothing past the
        // header block is consumed; a closed stream, where ReadAsync returns 0, also ends the
        // loop. Each byte is cast straight to a char, which suits ASCII headers.
        while (!request.ToString().EndsWith("\r\n\r\n") && await stream.ReadAsync(buffer, 0, 1) == 1)
            request.Append((char)buffer[0]);
        return request.ToString();
    }

    private static Task Write(Stream stream, string text)
    {
        var bytes = Encoding.ASCII.GetBytes(text);
        return stream.WriteAsync(bytes, 0, bytes.Length);
    }

    [Fact]
    public void BrokerSettings_ComeFromTheConfigFileAndSaveBackToIt()
    {
        // Works on a copy of the assembly's own config file in the temp folder, so saving never
        // touches the file next to the assembly.
        var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".config");
        File.Copy(typeof(ConfigInfoService).Assembly.Location + ".config", path);

        var settings = new ConfigInfoService(path).Get<BrokerSettings>("broker");
        // The file's defaults are log level Warning and debug off.
        Assert.Equal(("Warning", false), (settings.Logging.LogLevel, settings.System.EnableDebug));

        // One new instance makes the change and another reads it back, so the assertion sees what
        // was written to disk and not state held in memory.
        var service = new ConfigInfoService(path);
        service.Get<BrokerSettings>("broker").Logging.LogLevel = "Debug";
        service.Save("broker");

        Assert.Equal("Debug", new ConfigInfoService(path).Get<BrokerSettings>("broker").Logging.LogLevel);
        File.Delete(path);
    }

    /// <summary>
    /// A value-less item, or a list lacking most items, makes the parser return an empty Rect
    /// instead of partial bounds.
    /// </summary>
    [Theory]
    [InlineData("a=x-avg-params:1 origin-x=;origin-y=20;source-width=320;source-height=240\r\n")]
    [InlineData("a=x-avg-params:1 source-width=320;\r\n")]
    public void SdpParser_GivesAnEmptyRectForAValuelessItem(string sdp) =>
        Assert.Equal(new Rect(), Broker.Common.Services.Rtsp.Types.Protocol.Sdp.SdpParser.GetBounds(new ArraySegment<byte>(Encoding.ASCII.GetBytes(sdp))));
}
