// Does the Genetec client host's part: loads the module into a Security Desk workspace, signs in,
// sends one ONVIF call through the module's GenetecOnvifService to the server plug-in stand-in, unloads.
using System;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Genetec;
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
        var camera = engine.Add(new Camera { Name = "Lobby" });

        var module = new SecurityDeskModule();
        module.Initialize(new Workspace(engine, ApplicationType.SecurityDesk));
        module.Load();

        using var plugin = new ServerPlugin(engine, Utilities.Resolve<IUtilitiesService>());
        plugin.Cameras[camera.Guid] = new CameraModel { Host = cameraHost, Username = "admin", Password = "admin" };
        engine.LoginManager.LogOn();

        var onvif = Utilities.Resolve<IOnvifService>(Broker.Common.Services.Onvif.Types.Const.CustomOnvifService);
        var set = await onvif.SetEndpointInfo(new OnvifEndpointInfo(cameraHost, 80, null, null, 0, camera.Guid.ToString()));
        var rtspUri = await onvif.GetFirstRtspUri();
        Console.WriteLine($"{onvif.GetType().Name}: SetEndpointInfo={set}, GetFirstRtspUri={rtspUri}");

        engine.LoginManager.LogOff();
        module.Unload();
        return rtspUri != null ? 0 : 1;
    }
}
