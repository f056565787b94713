/*
 * Tests of camera HTTP traffic against a local DigestHttpServer. Snapshot fetching is checked both
 * with and without qop in the digest challenge. They also check that a large POST goes out whole
 * when no digest is asked and that an empty snapshot URI fails. Provisioning must connect only a
 * camera whose settings report it as not yet provisioned. Each server answers from a handler given
 * the request and its body, and records the requests it sees.
 */
using System.Reactive.Linq;
using System.Net.Http;
using System.Text;
using Broker.Common.Extensions;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Http;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Prism.Ioc;
using Prism.Unity;
using Xunit;

namespace Broker.Common.Tests;

public class CameraHttpTests
{
    /// <summary>
    /// The body the server returns; the snapshot must come back byte for byte equal to it.
    /// </summary>
    private static readonly byte[] s_jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0x01, 0x02, 0xFF, 0xD9 };

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public async Task GetSnapshots_FetchesTheJpegWithDigest(bool qop)
    {
        // Only /snapshot answers with the image; every other path gets 404.
        using var camera = new DigestHttpServer((request, _) =>
            request.Url.AbsolutePath == "/snapshot" ? (200, "image/jpeg", s_jpeg) : (404, "text/plain", Array.Empty<byte>()), qop: qop);
        // Sets a new, empty container before the snapshot service is built.
        ContainerLocator.SetContainerExtension(() => new UnityContainerExtension());
        var endpoint = new OnvifEndpointInfo("127.0.0.1", (ushort)camera.Port, DigestHttpServer.User, DigestHttpServer.Password, 0, "device");

        // FirstAsync takes the first image from the stream; the 20 s Timeout makes a stalled fetch
        // fail the test instead of hanging it.
        var image = await new JpegSnapshotService(Utilities.CreateLogger<JpegSnapshotService>())
            .GetSnapshots(endpoint, $"http://127.0.0.1:{camera.Port}/snapshot?resolution=640x480")
            .FirstAsync().Timeout(TimeSpan.FromSeconds(20));

        Assert.Equal(s_jpeg, image);
    }

    [Fact]
    public async Task SendDigestAsync_PostsALargeBodyInFullWhereNoDigestIsAsked()
    {
        // The server replies with the length of the body it received and sends no digest
        // challenge.
        using var server = new DigestHttpServer((_, body) => (200, "text/plain", Encoding.UTF8.GetBytes(body.Length.ToString())), digest: false);
        // 5242881 bytes is 5 MiB (5242880) plus one byte.
        var request = new HttpRequestMessage(HttpMethod.Post, $"http://127.0.0.1:{server.Port}/upload") { Content = new ByteArrayContent(new byte[5242881]) };

        using var response = await new HttpClient().SendDigestAsync(request, DigestHttpServer.User, DigestHttpServer.Password);

        // The echoed length proves the whole body arrived, not a prefix of it.
        Assert.Equal("5242881", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task GetSnapshots_WithoutUri_Fails()
    {
        // An empty snapshot URI is passed; the error comes when the stream is read, not when it is
        // created.
        var snapshots = new JpegSnapshotService(Utilities.CreateLogger<JpegSnapshotService>())
            .GetSnapshots(new OnvifEndpointInfo("127.0.0.1", 80, "u", "p", 0, "device"), "");

        var error = await Assert.ThrowsAsync<Exception>(async () => await snapshots.FirstAsync());
        Assert.Contains("snapshotUri not set", error.Message);
    }

    /// <summary>
    /// Each case pairs the provisioned flag the camera reports with whether a connect is expected.
    /// </summary>
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public async Task ProvisionCamera_ConnectsOnlyACameraNoSiteHasProvisioned(bool provisioned, bool connects)
    {
        // Only provisioned.current changes between cases; the serial number is always SN123456.
        var settings = Encoding.UTF8.GetBytes(
            $"{{\"cameraSerialNumber\":\"SN123456\",\"provisioned\":{{\"current\":{(provisioned ? "true" : "false")}}},\"provision\":{{\"current\":false}}}}");
        // The device service gets an empty SOAP envelope, and the settings path answers GET and
        // PUT with the same settings.
        using var camera = new DigestHttpServer((request, _) => (request.HttpMethod, request.Url.AbsolutePath) switch
        {
            ("POST", "/onvif/device_service") => (200, "application/soap+xml", Encoding.UTF8.GetBytes("<Envelope/>")),
            ("GET" or "PUT", "/elevate/settings-connection") => (200, "application/json", settings),
            _ => (404, "text/plain", Array.Empty<byte>())
        });
        IElevateService elevate = new ElevateService(new StaticHttpClientFactory(), Utilities.CreateLogger<ElevateService>(),
            new UtilitiesService(Utilities.CreateLogger<UtilitiesService>()));
        elevate.CameraEndpointInfo = new CameraEndpointInfo("127.0.0.1", DigestHttpServer.User, DigestHttpServer.Password, false, (ushort)camera.Port);

        var found = await elevate.GetCameraElevateSettings();
        var outcome = await elevate.ProvisionCamera();

        Assert.Equal("SN123456", found.Result?.CameraSerialNumber);
        Assert.Equal(connects, outcome.Success);
        // Recorded requests read "METHOD path body", so this checks that a connect was sent with
        // exactly that JSON.
        Assert.Equal(connects, camera.Requests.Contains("PUT /elevate/settings-connection {\"action\":\"connect\"}"));
    }
}
