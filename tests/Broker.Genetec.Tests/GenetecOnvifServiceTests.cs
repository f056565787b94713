/*
 * Exercises the ONVIF service two ways: the unnamed registration, fed by the analytics page's
 * selected camera, and the "CustomOnvifService" registration, set up directly. An endpoint's
 * DeviceId must parse as the Guid of a camera the server plug-in knows. Otherwise SetEndpointInfo
 * returns false and the endpoint ends up unset. Plug-in failures come back as error text, empty
 * lists or null rather than exceptions.
 */
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Genetec.Pages;
using GenetecServerPlugin;
using Xunit;

namespace Broker.Genetec.Tests;

public class GenetecOnvifServiceTests
{
    private readonly GenetecHost _host = new();
    private readonly IOnvifService _onvif;

    public GenetecOnvifServiceTests()
    {
        _onvif = _host.Resolve<IOnvifService>("CustomOnvifService");
    }

    /// <summary>
    /// Only the device id varies here; the camera is looked up by that id, so host and port are
    /// fixed.
    /// </summary>
    private Task<bool> SetCamera(string deviceId) =>
        _onvif.SetEndpointInfo(new OnvifEndpointInfo("cam.local", 80, null, null, 0, deviceId));

    [Fact]
    public async Task The_page_camera_endpoints_go_through_the_proxy_and_the_server_plugin()
    {
        var gate = _host.AddCamera("Gate", "Dranetia", new CameraModel { Host = "gate.local", Username = "user", Password = "secret" });
        // Under Security Desk the module adds exactly one page descriptor, and CreatePage builds
        // the page whose view model lists cameras.
        var page = (AnalyticsConfigPage)_host.Workspace.Pages.Single().CreatePage();
        await page.ViewModel.LoadCameras();
        // The unnamed registration is a different service from the named one in _onvif.
        var onvif = _host.Resolve<IOnvifService>();

        page.ViewModel.SelectedCamera = _host.Camera;
        Assert.True(await onvif.SetEndpointInfo(page.ViewModel.OnvifEndpoint));
        // The URI is built from the model's host, port 554 and the camera Guid in "N" form (32 hex
        // digits, no dashes).
        Assert.Equal($"rtsp://cam.local:554/{_host.Camera.Guid:N}", await onvif.GetFirstRtspUri());
        Assert.True(await onvif.HasPtz2Support());
        Assert.False(await onvif.HasAnnexSupport());
        Assert.True(await onvif.GoToPreset("1"));
        // The model's Presets holds only "1", so preset "2" is refused.
        Assert.False(await onvif.GoToPreset("2"));
        var credential = await onvif.GetCredentials();
        // The credentials are those of the camera model kept by the plug-in.
        Assert.Equal(("cam.local", "user", "secret"), (credential!.EndpointInfo.Host, credential.EndpointInfo.User, credential.EndpointInfo.Password));

        page.ViewModel.SelectedCamera = gate;
        // The same service is pointed at a second camera; its URI now uses gate's host and Guid.
        Assert.True(await onvif.SetEndpointInfo(page.ViewModel.OnvifEndpoint));
        Assert.Equal($"rtsp://gate.local:554/{gate.Guid:N}", await onvif.GetFirstRtspUri());

        // After a failed set GetFirstRtspUri returns null, so the failure clears the gate endpoint
        // instead of keeping it.
        Assert.False(await onvif.SetEndpointInfo(new OnvifEndpointInfo { DeviceId = Guid.NewGuid().ToString() }));
        Assert.Null(await onvif.GetFirstRtspUri());
    }

    [Fact]
    public async Task Unknown_or_malformed_camera_is_refused_and_resets()
    {
        Assert.False(await SetCamera(Guid.NewGuid().ToString()));
        Assert.False(_onvif.IsEndpointInfoSet);

        // A device id that is not a Guid at all is refused the same way as an unknown Guid.
        Assert.False(await SetCamera("lobby-camera"));
        Assert.False(_onvif.IsEndpointInfoSet);
    }

    [Fact]
    public async Task Plugin_errors_give_the_error_text_or_defaults()
    {
        await SetCamera(_host.Camera.Guid.ToString());

        // The failure is reported in the outcome, not thrown, and its error text contains the
        // plug-in method's name.
        var outcome = await _onvif.EnableAudioAnalyticsModule();
        Assert.False(outcome.Success);
        Assert.Contains("EnableAudioAnalyticsModule", outcome.Error);
        // A failed rule query gives an empty collection, not null.
        Assert.Empty(await _onvif.GetRules());

        // Once logged off, plug-in calls fail and the URI query falls back to null.
        _host.Engine.LoginManager.LogOff();
        Assert.Null(await _onvif.GetFirstRtspUri());
    }
}
