/*
 * Checks that the snapshot service fails when the endpoint's DeviceId is either not a Guid or
 * names no known camera. The error comes through the observable, and FirstOrDefaultAsync turns it
 * into an awaited exception.
 */
using System.Reactive.Linq;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Xunit;

namespace Broker.Genetec.Tests;

public class GenetecSnapshotServiceTests
{
    private readonly GenetecHost _host = new();

    [Fact]
    public async Task Snapshots_fail_without_a_known_camera()
    {
        var service = _host.Resolve<ISnapshotService>();

        // Both kinds of bad id must fail; any exception type is accepted.
        foreach (var deviceId in new[] { "lobby-camera", Guid.NewGuid().ToString() })
            await Assert.ThrowsAnyAsync<Exception>(async () =>
                await service.GetSnapshots(new OnvifEndpointInfo("cam.local", 80, null, null, 0, deviceId), "snapshot").FirstOrDefaultAsync());
    }
}
