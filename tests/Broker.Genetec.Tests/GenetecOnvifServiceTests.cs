using Broker.Common.Services.Onvif.Types;
using Broker.Genetec.Services.Onvif;
using Xunit;

namespace Broker.Genetec.Tests;

public class GenetecOnvifServiceTests
{
    private readonly GenetecHost _host = new();
    private readonly GenetecOnvifService _onvif;

    public GenetecOnvifServiceTests()
    {
        _onvif = new GenetecOnvifService(GenetecHost.Log<GenetecOnvifService>(), _host.Gip, _host.Utilities, null);
    }

    private Task<bool> SetCamera(string deviceId) =>
        _onvif.SetEndpointInfo(new OnvifEndpointInfo("cam.local", 80, null, null, 0, deviceId));

    [Fact]
    public async Task Calls_go_through_the_server_plugin_for_the_set_camera()
    {
        Assert.True(await SetCamera(_host.Camera.Guid.ToString()));

        Assert.Equal($"rtsp://cam.local:554/{_host.Camera.Guid:N}", await _onvif.GetFirstRtspUri());
        Assert.True(await _onvif.HasPtz2Support());
        Assert.False(await _onvif.HasAnnexSupport());
        Assert.True(await _onvif.GoToPreset("1"));
        Assert.False(await _onvif.GoToPreset("2"));
        var credential = await _onvif.GetCredentials();
        Assert.Equal(("cam.local", "user", "secret"), (credential!.EndpointInfo.Host, credential.EndpointInfo.User, credential.EndpointInfo.Password));
    }

    [Fact]
    public async Task Unknown_or_malformed_camera_is_refused_and_resets()
    {
        Assert.False(await SetCamera(Guid.NewGuid().ToString()));
        Assert.False(_onvif.IsEndpointInfoSet);

        Assert.False(await SetCamera("lobby-camera"));
        Assert.False(_onvif.IsEndpointInfoSet);
    }

    [Fact]
    public async Task Plugin_errors_give_the_error_text_or_defaults()
    {
        await SetCamera(_host.Camera.Guid.ToString());

        var outcome = await _onvif.EnableAudioAnalyticsModule();
        Assert.False(outcome.Success);
        Assert.Contains("EnableAudioAnalyticsModule", outcome.Error);
        Assert.Empty(await _onvif.GetRules());

        _host.Engine.LoginManager.LogOff();
        Assert.Null(await _onvif.GetFirstRtspUri());
    }
}
