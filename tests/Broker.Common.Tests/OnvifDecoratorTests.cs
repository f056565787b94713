/*
 * Tests of three wrappers around an IOnvifService, each over a FakeOnvif that counts its firmware
 * queries. CachedOnvifService must query the inner service once per endpoint. GuardedOnvifService
 * must refuse calls until an endpoint is set. LockedOnvifService must let only one call run at a
 * time.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Xunit;

namespace Broker.Common.Tests;

public class OnvifDecoratorTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test gets a fresh container with quiet
    /// loggers.
    /// </summary>
    public OnvifDecoratorTests() => OnvifContainer.Use();

    /// <summary>
    /// A unique host per call, so state kept per endpoint cannot carry over from another camera.
    /// </summary>
    private static OnvifEndpointInfo NewCamera() => new($"cam-{Guid.NewGuid():N}", 80, "admin", "pw", 0, "d1");

    [Fact]
    public async Task Cached_AsksOncePerEndpoint()
    {
        var inner = new FakeOnvif(FirmwareBase.Unity);
        var cached = new CachedOnvifService(inner);

        await cached.SetEndpointInfo(NewCamera());
        Assert.Equal(FirmwareBase.Unity, await cached.GetFirmwareBase());
        Assert.Equal(FirmwareBase.Unity, await cached.GetFirmwareBase());
        Assert.Equal(1, inner.FirmwareRequests);

        // A new endpoint makes the next query go to the inner service again, taking the count from
        // 1 to 2.
        await cached.SetEndpointInfo(NewCamera());
        await cached.GetFirmwareBase();
        Assert.Equal(2, inner.FirmwareRequests);
    }

    [Fact]
    public async Task Guarded_RefusesUntilTheEndpointIsSet()
    {
        var inner = new FakeOnvif(FirmwareBase.Unity);
        var guarded = new GuardedOnvifService(inner);

        // Before an endpoint is set, each call answers with its failure value (false, a failed
        // outcome or Unknown) and never reaches the inner service.
        Assert.False(await guarded.DeleteRule("r"));
        var outcome = await guarded.EnableAudioAnalyticsModule();
        Assert.False(outcome.Success);
        Assert.Contains("endpoint not set", outcome.Error);
        Assert.Equal(FirmwareBase.Unknown, await guarded.GetFirmwareBase());
        Assert.Equal(0, inner.FirmwareRequests);

        await guarded.SetEndpointInfo(NewCamera());
        Assert.True(await guarded.DeleteRule("r"));
        Assert.Equal(FirmwareBase.Unity, await guarded.GetFirmwareBase());
    }

    [Fact]
    public async Task Locked_RunsOneCallAtATime()
    {
        // Holds the first firmware query open until the test releases it.
        var gate = new TaskCompletionSource<bool>();
        int running = 0, maxRunning = 0;
        var inner = new FakeOnvif(FirmwareBase.Unity)
        {
            DuringFirmware = async () =>
            {
                var now = Interlocked.Increment(ref running);
                // Records the largest number of queries inside the inner service at once; more
                // than 1 would mean calls overlapped.
                maxRunning = Math.Max(maxRunning, now);
                await gate.Task;
                Interlocked.Decrement(ref running);
            }
        };
        var locked = new LockedOnvifService(inner);

        var first = Task.Run(() => locked.GetFirmwareBase());
        var second = Task.Run(() => locked.GetFirmwareBase());
        // After 300 ms the second call must still be waiting outside, so only one query has
        // started.
        await Task.Delay(300);
        Assert.Equal(1, inner.FirmwareRequests);

        gate.SetResult(true);
        await Task.WhenAll(first, second);
        Assert.Equal(2, inner.FirmwareRequests);
        Assert.Equal(1, maxRunning);
    }
}
