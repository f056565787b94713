// Does the Genetec client host's part: loads the module into a Security Desk workspace, signs in, creates the
// module's page, picks a camera on it and sends one ONVIF call with that camera's endpoint through the
// container's ONVIF service (the one the page's analytics view uses) to the server plug-in stand-in, unloads.
using System;
using System.Linq;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Genetec;
using Broker.Genetec.Pages;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Workspace;
using GenetecServerPlugin;

internal static class Program
{
    private static async Task<int> Main(string[] args)
    {
        var cameraHost = args.Length > 0 ? args[0] : "localhost";
        var engine = new Engine();
        var unit = engine.Add(new VideoUnit { Name = "Lobby", Manufacturer = "Dranetia" });
        var camera = engine.Add(new Camera { Name = "Lobby", Unit = unit.Guid });

        var module = new SecurityDeskModule();
        var workspace = new Workspace(engine, ApplicationType.SecurityDesk);
        module.Initialize(workspace);
        module.Load();

        using var plugin = new ServerPlugin(engine, Utilities.Resolve<IUtilitiesService>());
        plugin.Cameras[camera.Guid] = new CameraModel { Host = cameraHost, Username = "admin", Password = "admin" };
        engine.LoginManager.LogOn();

        var descriptor = workspace.Pages.Single();
        var page = (AnalyticsConfigPage)descriptor.CreatePage();
        await page.ViewModel.LoadCameras();
        page.ViewModel.SelectedCamera = page.ViewModel.Cameras.First();
        Console.WriteLine($"{descriptor.Name}: cameras {string.Join(", ", page.ViewModel.Cameras.Select(x => x.Name))}, picked {page.ViewModel.SelectedCamera.Name}");

        var onvif = Utilities.Resolve<IOnvifService>();
        var set = await onvif.SetEndpointInfo(page.ViewModel.OnvifEndpoint);
        var rtspUri = await onvif.GetFirstRtspUri();
        Console.WriteLine($"{onvif.GetType().Name}: SetEndpointInfo={set}, GetFirstRtspUri={rtspUri}");

        engine.LoginManager.LogOff();
        module.Unload();
        return rtspUri != null ? 0 : 1;
    }
}
