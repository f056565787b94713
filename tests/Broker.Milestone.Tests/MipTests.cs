/*
 * Covers MipService and related services against the in-process platform. Version strings are
 * compared by release. Cameras are listed after Setup with addresses built from hardware
 * properties. Item state is read first from current states and then from events, and all online
 * analytics cameras are found under concurrent probing. A snapshot request for a camera the site
 * lacks fails. Tests that seed the shared channel's ItemStates clear them when done.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Services.Injection;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using Broker.Common.Types;
using Broker.Milestone.Services.MipVersion;
using Broker.Milestone.Services.Onvif;
using Broker.Milestone.Services.MipVersion.Types.Primitives;
using Moq;
using VideoOS.Platform;
using VideoOS.Platform.Data;
using VideoOS.Platform.Messaging;
using Xunit;

namespace Broker.Milestone.Tests;

public class MipTests
{
    /// <summary>
    /// "23.2a" counts as 2023 R2, "2024 R1" reads like 24.1, and a third part such as "24.1.2" does
    /// not lift 24.1 to 24.2.
    /// </summary>
    [Theory]
    [InlineData("23.1", false, false, false)]
    [InlineData("23.2a", true, false, false)]
    [InlineData("24.1", true, true, false)]
    [InlineData("24.1.2", true, true, false)]
    [InlineData("2024 R1", true, true, false)]
    [InlineData("24.2", true, true, true)]
    public void Platform_version_is_compared_by_release(string product, bool r2023R2, bool r2024R1, bool r2024R2)
    {
        // The product string is set before the service is built.
        EnvironmentManager.Instance.EnvironmentProduct = product;
        var version = new MipVersionService();

        Assert.Equal(r2023R2, version.IsEqualOrNewerThan(MipVersionId._2023R2));
        Assert.Equal(r2024R1, version.IsEqualOrNewerThan(MipVersionId.TwentyFourR1));
        Assert.Equal(r2024R2, version.IsEqualOrNewerThan(MipVersionId.MIP24_2));
    }

    [Fact]
    public async Task Cameras_are_listed_by_driver_once_set_up()
    {
        var onvif = Host.AddCamera("Generic");
        // The "Other" product id must be missing from the ONVIF list.
        var other = Host.AddCamera("Generic", productId: "Other");
        var https = Host.AddCamera("Generic");
        var httpsHardware = Configuration.Instance.GetItem(Host.Server, https.FQID.ParentId, Kind.Hardware);
        (httpsHardware.Properties["HttpsEnabled"], httpsHardware.Properties["HttpsPort"]) = ("Yes", ""); // port not set: 443
        var mip = Host.NewMipService();
        // Before logon and Setup the list is empty.
        Assert.Empty(await mip.GetOnvifCameras());

        Host.LogOn();
        await mip.Setup();
        var cameras = await mip.GetOnvifCameras();
        await mip.Teardown();

        var camera = Assert.Single(cameras, x => x.ObjectId == onvif.FQID.ObjectId);
        // The address is the hardware Address as given, and the password comes from the hardware
        // too.
        Assert.Equal(new Uri("http://127.0.0.1:8080/"), camera.Hardware.EndpointAddress);
        Assert.Equal("secret", camera.Hardware.EndpointPassword);
        Assert.DoesNotContain(cameras, x => x.ObjectId == other.FQID.ObjectId);
        // With HTTPS enabled and an empty port, the address switches to https on port 443 at the
        // same host.
        Assert.Equal(new Uri("https://127.0.0.1:443/"), cameras.Single(x => x.ObjectId == https.FQID.ObjectId).Hardware.EndpointAddress);
    }

    [Fact]
    public async Task Item_state_comes_from_the_current_state_and_then_from_events()
    {
        var camera = Host.AddCamera("Generic");
        // The channel is started before Setup, so the service must pick up the existing state
        // rather than wait for events.
        var channel = Host.LogOn(); // already connected, as when another plug-in started it
        channel.ItemStates.Add(new ItemState { FQID = camera.FQID, State = "Responding" });
        var mip = Host.NewMipService();

        await mip.Setup();
        Assert.True(mip.ItemIsResponding(camera.FQID.ObjectId));

        // A "Not Responding" event for the camera replaces the state read at Setup.
        channel.TransmitMessage(new Message("Server.NewEventIndication", new BaseEvent
        {
            EventHeader = new EventHeader { Message = "Not Responding", Source = new EventSource { FQID = camera.FQID } }
        }), null, null, null);
        Assert.False(mip.ItemIsResponding(camera.FQID.ObjectId));

        await mip.Teardown();
        // The channel is shared by server id, so its seeded states are cleared for later tests.
        channel.ItemStates.Clear();
    }

    [Fact]
    public async Task Online_cameras_with_analytics_support_are_all_found()
    {
        var channel = Host.LogOn();
        // 100 responding cameras of the same model.
        var cameras = Enumerable.Range(0, 100).Select(_ => Host.AddCamera("Galrarel")).ToList();
        channel.ItemStates.AddRange(cameras.Select(x => new ItemState { FQID = x.FQID, State = "Responding" }));
        var onvif = new Mock<IOnvifService>();
        onvif.Setup(x => x.SetEndpointInfo(It.IsAny<OnvifEndpointInfo>())).ReturnsAsync(true);
        // Task.Yield makes each probe finish asynchronously instead of on the calling thread.
        onvif.Setup(x => x.HasAnalyticConfigSupport()).Returns(async () => { await Task.Yield(); return true; });
        onvif.Setup(x => x.HasAnnexSupport()).Returns(async () => { await Task.Yield(); return true; });
        var provider = new Mock<IInjectionProvider>();
        // The service resolves the named "DirectOnvifService" for each probe.
        provider.Setup(x => x.Resolve<IOnvifService>("DirectOnvifService")).Returns(onvif.Object);
        var mip = Host.NewMipService(provider.Object);
        // Ids are sorted so the check ignores the order in which probes finish.
        var ids = cameras.Select(x => x.FQID.ObjectId).OrderBy(x => x).ToList();

        await mip.Setup();
        for (int round = 0; round < 20; round++) // ten probes at a time, each finishing on a pool thread
        {
            // Every round must return all 100 ids, with none lost or repeated across the
            // concurrent probes.
            Assert.Equal(ids, (await mip.GetOnlinePelravelAdvAnalyticsCameras()).Select(x => x.ObjectId).OrderBy(x => x));
            Assert.Equal(ids, (await mip.GetOnlineGalrarelAnnexCameras()).Select(x => x.ObjectId).OrderBy(x => x));
        }
        await mip.Teardown();
        channel.ItemStates.Clear();
    }

    [Fact]
    public async Task Snapshots_of_a_camera_the_site_does_not_have_end_in_an_error()
    {
        var service = new MilestoneSnapshotService(Utilities.CreateLogger<MilestoneSnapshotService>(), null);
        // A fresh Guid names a camera the configuration does not hold.
        var endpoint = new OnvifEndpointInfo("127.0.0.1", 80, "admin", "secret", 0, Guid.NewGuid().ToString());

        // The timeout bounds the wait to five seconds; the exception must be exactly Exception,
        // with the lookup failure in its message.
        var error = await Assert.ThrowsAsync<Exception>(() => service.GetSnapshots(endpoint, string.Empty).Timeout(TimeSpan.FromSeconds(5)).ToTask());
        Assert.Contains("unable to find camera", error.Message);
    }
}
