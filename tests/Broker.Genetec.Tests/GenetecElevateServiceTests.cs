/*
 * Checks the elevate service that the GenetecHost container registers under the name
 * "CustomElevateService". Camera calls pass through the host's server plug-in, and the Features
 * set of its camera model decides the answer. Requests with incomplete endpoint info are refused
 * with an error that names the type that is lacking.
 */
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Elevate.Types;
using Broker.Common.Types;
using Xunit;

namespace Broker.Genetec.Tests;

public class GenetecElevateServiceTests
{
    private readonly GenetecHost _host = new();
    private readonly IElevateService _elevate;

    public GenetecElevateServiceTests()
    {
        _elevate = _host.Resolve<IElevateService>("CustomElevateService");
        // The camera Guid in CameraEndpointInfo2 is the key under which AddCamera stored the model
        // in the plug-in's Cameras map.
        _elevate.CameraEndpointInfo = new CameraEndpointInfo2("cam.local", "user", "secret", _host.Camera.Guid);
        _elevate.ElevateEndpointInfo = new ElevateEndpointInfo("cloud-user", "cloud-secret");
    }

    [Fact]
    public async Task Camera_calls_go_through_the_server_plugin()
    {
        Assert.True((await _elevate.CameraCanElevate()).Success);

        // Removing the feature from the shared model changes the plug-in's answer on the next
        // call, with nothing rebuilt.
        _host.Model.Features.Remove("CameraCanElevate");
        var outcome = await _elevate.CameraCanElevate();
        Assert.False(outcome.Success);
        Assert.Equal("Camera cannot elevate", outcome.Error);
    }

    [Fact]
    public async Task Missing_camera_or_cloud_login_is_refused_before_sending()
    {
        // A plain CameraEndpointInfo carries no camera Guid, so the refusal names
        // CameraEndpointInfo2.
        _elevate.CameraEndpointInfo = new CameraEndpointInfo("cam.local", "user", "secret");
        Assert.Contains(nameof(CameraEndpointInfo2), (await _elevate.ProvisionCamera()).Error);

        // An empty cloud password already counts as a missing login.
        _elevate.ElevateEndpointInfo = new ElevateEndpointInfo("cloud-user", "");
        Assert.Contains(nameof(ElevateEndpointInfo), (await _elevate.GetElevateVersion()).Error);
    }
}
