using Broker.Common.Services.Elevate.Types;
using Broker.Common.Types;
using Broker.Genetec.Services.Elevate;
using Xunit;

namespace Broker.Genetec.Tests;

public class GenetecElevateServiceTests
{
    private readonly GenetecHost _host = new();
    private readonly GenetecElevateService _elevate;

    public GenetecElevateServiceTests()
    {
        _elevate = new GenetecElevateService(GenetecHost.Log<GenetecElevateService>(), _host.Gip, _host.Utilities)
        {
            CameraEndpointInfo = new CameraEndpointInfo2("cam.local", "user", "secret", _host.Camera.Guid),
            ElevateEndpointInfo = new ElevateEndpointInfo("cloud-user", "cloud-secret")
        };
    }

    [Fact]
    public async Task Camera_calls_go_through_the_server_plugin()
    {
        Assert.True((await _elevate.CameraCanElevate()).Success);

        _host.Model.Features.Remove("CameraCanElevate");
        var outcome = await _elevate.CameraCanElevate();
        Assert.False(outcome.Success);
        Assert.Equal("Camera cannot elevate", outcome.Error);
    }

    [Fact]
    public async Task Missing_camera_or_cloud_login_is_refused_before_sending()
    {
        _elevate.CameraEndpointInfo = new CameraEndpointInfo("cam.local", "user", "secret");
        Assert.Contains(nameof(CameraEndpointInfo2), (await _elevate.ProvisionCamera()).Error);

        _elevate.ElevateEndpointInfo = new ElevateEndpointInfo("cloud-user", "");
        Assert.Contains(nameof(ElevateEndpointInfo), (await _elevate.GetElevateVersion()).Error);
    }
}
