/*
 * Checks TranslatePresetName: "Omni" followed by a number becomes the active camera's PTZ preset
 * name for that number. Any other name, or a number with no preset, comes back unchanged.
 */
using Broker.Genetec.Services.SdkInvoke;
using Genetec.Sdk.Entities;
using Xunit;

namespace Broker.Genetec.Tests;

public class SdkInvokeServiceTests
{
    [Fact]
    public async Task Omni_numbers_become_the_active_camera_preset_names()
    {
        var camera = new Camera { PtzPresets = { [12] = "Gate" } };
        var service = new SdkInvokeService();
        // With no active camera set, the name passes through as given.
        Assert.Equal("Omni12", await service.TranslatePresetName("Omni12"));

        service.SetActiveCamera(camera);
        Assert.Equal("Gate", await service.TranslatePresetName("Omni12"));
        // Preset 13 does not exist on the camera, so the name stays as it is.
        Assert.Equal("Omni13", await service.TranslatePresetName("Omni13"));
        Assert.Equal("Omni", await service.TranslatePresetName("Omni"));
        // A missing number, or one that is not numeric, leaves the name unchanged.
        Assert.Equal("Omnix", await service.TranslatePresetName("Omnix"));
        Assert.Equal("Home", await service.TranslatePresetName("Home"));
    }
}
