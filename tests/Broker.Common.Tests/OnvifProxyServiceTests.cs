/*
 * Tests of OnvifProxyService, which sits over two named camera services, "direct" and "custom",
 * taken from a fresh container. The custom service is tried first; its credentials, if any, point
 * the direct service at another host, port and user. If it refuses, the direct service gets the
 * camera itself, but only when the port check passes. The tests also cover renewing direct
 * credentials before they expire and a Reset that must not hang while the proxy's lock is held.
 */
using System;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Xunit;
using OnvifConst = Broker.Common.Services.Onvif.Types.Const;

namespace Broker.Common.Tests;

public class OnvifProxyServiceTests
{
    /// <summary>
    /// Fields are rebuilt for each test, so every test starts with fresh fakes and counts.
    /// </summary>
    private readonly FakeOnvif _direct = new(FirmwareBase.Welneria);
    private readonly FakeOnvif _custom = new(FirmwareBase.Unity);
    private readonly FakeUtilities _utilities = new();

    private static OnvifEndpointInfo NewCamera() => new($"cam-{Guid.NewGuid():N}", 80, "admin", "pw", 0, "d1");

    private OnvifProxyService CreateProxy()
    {
        OnvifContainer.Use((OnvifConst.DirectOnvifService, _direct), (OnvifConst.CustomOnvifService, _custom));
        // Registers both fakes before the proxy is built; the first constructor argument is not
        // used by these tests.
        return new OnvifProxyService(null!, _utilities);
    }

    /// <summary>
    /// Credentials that point at a unique host on port 8080 with user "svc" and expire validFor
    /// from now.
    /// </summary>
    private static OnvifCredential Creds(string password, TimeSpan validFor) =>
        new(new CameraEndpointInfo($"direct-{Guid.NewGuid():N}", "svc", password, false, 8080), DateTime.UtcNow + validFor);

    [Fact]
    public async Task CustomFirst_ThenDirectWithTheCustomCredentials()
    {
        _custom.Credentials = Creds("secret", TimeSpan.FromHours(1));
        var proxy = CreateProxy();

        Assert.True(await proxy.SetEndpointInfo(NewCamera()));

        // The direct service now points at the host, port, user and password from the custom
        // credentials.
        Assert.Equal(_custom.Credentials.EndpointInfo.Host, _direct.Endpoint.Host);
        Assert.Equal((ushort)8080, _direct.Endpoint.Port);
        Assert.Equal("svc", _direct.Endpoint.Username);
        Assert.Equal("secret", _direct.Endpoint.Password);
        // Once direct is set, queries go to it, hence Welneria and not the custom service's Unity.
        Assert.Equal(FirmwareBase.Welneria, await proxy.GetFirmwareBase());
        await proxy.Reset();
    }

    [Fact]
    public async Task WithoutCustomCredentials_TheCustomServiceAnswers()
    {
        var proxy = CreateProxy();

        Assert.True(await proxy.SetEndpointInfo(NewCamera()));

        // With no credentials from custom, direct is never given an endpoint and custom answers
        // queries.
        Assert.False(_direct.IsEndpointInfoSet);
        Assert.Equal(FirmwareBase.Unity, await proxy.GetFirmwareBase());
    }

    [Fact]
    public async Task CustomRefuses_DirectOnlyWhenItsPortIsOpen()
    {
        _custom.Accepts = false;
        var camera = NewCamera();
        var proxy = CreateProxy();

        Assert.True(await proxy.SetEndpointInfo(camera));
        // Direct gets the camera endpoint unchanged.
        Assert.Equal(camera, _direct.Endpoint);
        Assert.Equal(FirmwareBase.Welneria, await proxy.GetFirmwareBase());

        _utilities.PortOpen = false;
        // With the port reported closed and custom refusing, neither service takes the endpoint,
        // so the proxy reports no endpoint.
        Assert.False(await proxy.SetEndpointInfo(NewCamera()));
        Assert.False(proxy.IsEndpointInfoSet);
        Assert.Equal(FirmwareBase.Unknown, await proxy.GetFirmwareBase());
    }

    [Fact]
    public async Task DirectCredentials_AreRenewedBeforeTheyExpire()
    {
        // Credentials valid for 10 s, so renewal comes due while the test waits.
        _custom.Credentials = Creds("secret", TimeSpan.FromSeconds(10));
        var proxy = CreateProxy();
        Assert.True(await proxy.SetEndpointInfo(NewCamera()));

        _custom.Credentials = Creds("renewed", TimeSpan.FromHours(1));
        // Polls up to 50 times 100 ms, which is 5 s, for the renewed password, well before the
        // first credentials expire.
        for (var i = 0; i < 50 && _direct.Endpoint.Password != "renewed"; i++)
            await Task.Delay(100);

        Assert.Equal("renewed", _direct.Endpoint.Password);
        Assert.Equal(_custom.Credentials.EndpointInfo.Host, _direct.Endpoint.Host);
        await proxy.Reset();
    }

    [Fact]
    public async Task Reset_DoesNotHangOnARenewalThatFindsTheLockHeld()
    {
        _custom.Credentials = Creds("secret", TimeSpan.FromSeconds(10));
        var proxy = CreateProxy();
        Assert.True(await proxy.SetEndpointInfo(NewCamera()));

        var reset = Task.Run(async () =>
        {
            // Holds the same lock the proxy uses, taken with GetLockId(true).
            using (await proxy.Locker.Lock(proxy.GetLockId(true)))
            {
                await Task.Delay(1500); // the renewal comes due while a caller holds the lock
                await proxy.Reset();
            }
        });

        // Reset must finish within 5 s; WhenAny returns the delay task instead if it hangs.
        Assert.Same(reset, await Task.WhenAny(reset, Task.Delay(5000)));
    }
}
