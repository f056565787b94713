using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Genetec.Services.Gip;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using GenetecServerPlugin;

namespace Broker.Genetec.Tests;

/// <summary>A signed-in stand-in engine with one camera known to the server plug-in, and GipService on it.</summary>
internal class GenetecHost
{
    public GenetecHost()
    {
        Plugin = new ServerPlugin(Engine, Utilities);
        Camera = Engine.Add(new Camera { Name = "Lobby" });
        Model = new CameraModel { Host = "cam.local", Username = "user", Password = "secret", Presets = { ["1"] = "Door" }, Features = { "HasPtz2Support", "CameraCanElevate" } };
        Plugin.Cameras[Camera.Guid] = Model;
        Gip = new GipService(Log<GipService>(), Engine, Utilities);
        Engine.LoginManager.LogOn();
    }

    public Engine Engine { get; } = new();
    public IUtilitiesService Utilities { get; } = new UtilitiesService(Log<UtilitiesService>());
    public ServerPlugin Plugin { get; }
    public Camera Camera { get; }
    public CameraModel Model { get; }
    public GipService Gip { get; }

    public static DaemonLib.Services.LogPipe.ILogPipeService<T> Log<T>() where T : class => Common.Types.Utilities.CreateLogger<T>();
}
