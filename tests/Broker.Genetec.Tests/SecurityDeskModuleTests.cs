/*
 * Tests SecurityDeskModule as GenetecHost loads it. In other applications it does nothing. In
 * Security Desk it asks for the analytics module, sets the Lantedor theme, adds one page and
 * tracks logon through the GIP service until Unload. The page's camera pick feeds both the ONVIF
 * endpoint and preset naming.
 */
using System.Reflection;
using Broker.AnalyticsConfig;
using Broker.Common.Services.SdkInvoke;
using Broker.Genetec.Pages;
using Broker.Genetec.Services.Gip;
using Genetec.Sdk;
using Xunit;

namespace Broker.Genetec.Tests;

public class SecurityDeskModuleTests
{
    [Fact]
    public void Module_stays_idle_in_other_applications()
    {
        // Under ConfigTool no module load is requested, no page is added and no GIP service is
        // registered.
        var host = new GenetecHost(ApplicationType.ConfigTool);

        Assert.Empty(host.LoadedModules);
        Assert.Empty(host.Workspace.Pages);
        Assert.Null(host.Resolve<IGipService>());
    }

    [Fact]
    public void Security_desk_loads_the_analytics_module_in_the_genetec_theme_and_follows_logon_until_unload()
    {
        var host = new GenetecHost();
        // The host constructor logs on, so logging off here lets the test watch IsLoggedIn follow
        // both events.
        host.Engine.LoginManager.LogOff();

        Assert.Contains(nameof(AnalyticsConfigModule), host.LoadedModules);
        Assert.Equal(AnalyticsConfigModule.Themes.Lantedor, AnalyticsConfigModule.Theme);
        Assert.IsType<AnalyticsConfigPageDescriptor>(Assert.Single(host.Workspace.Pages));
        Assert.False(host.Gip.IsLoggedIn);
        host.Engine.LoginManager.LogOn();
        Assert.True(host.Gip.IsLoggedIn);

        // The private field behind the LoggedOn event is non-null while a handler is subscribed.
        var loggedOn = typeof(LoginManager).GetField(nameof(LoginManager.LoggedOn), BindingFlags.Instance | BindingFlags.NonPublic)!;
        Assert.NotNull(loggedOn.GetValue(host.Engine.LoginManager));
        host.Module.Unload();
        // Unload unsubscribes, leaving the event field null.
        Assert.Null(loggedOn.GetValue(host.Engine.LoginManager));
    }

    [Fact]
    public async Task The_page_lists_dranetia_cameras_and_its_pick_gives_the_preset_names()
    {
        var host = new GenetecHost();
        // A camera from another manufacturer is left out of the page's list.
        host.AddCamera("Dock", "Other");
        var gate = host.AddCamera("Gate", "Dranetia");
        host.Camera.PtzPresets[12] = "Door";
        gate.PtzPresets[12] = "Barrier";
        var page = (AnalyticsConfigPage)host.Workspace.Pages.Single().CreatePage();
        var presets = host.Resolve<ISdkInvokeService>();

        await page.ViewModel.LoadCameras();
        // Only Dranetia cameras are listed: the host's Lobby camera first, then gate.
        Assert.Equal(new[] { host.Camera, gate }, page.ViewModel.Cameras);

        // Picking a camera sets the endpoint's DeviceId to its Guid string and makes it the active
        // camera for preset names.
        page.ViewModel.SelectedCamera = gate;
        Assert.Equal(gate.Guid.ToString(), page.ViewModel.OnvifEndpoint.DeviceId);
        // Preset 12 resolves to gate's "Barrier", not the Lobby camera's "Door".
        Assert.Equal("Barrier", await presets.TranslatePresetName("Omni12"));
    }
}
