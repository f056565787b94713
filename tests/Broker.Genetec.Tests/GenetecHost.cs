using System.Reflection;
using Broker.Common;
using Broker.Common.Services.ImageManip;
using Broker.Common.Services.Utilities;
using Broker.Genetec.Services.Gip;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Workspace;
using GenetecServerPlugin;
using Prism.Ioc;
using Prism.Modularity;
using Prism.Unity;
using Unity;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Broker.Genetec.Tests;

/// <summary>
/// A client host on the stand-in engine: a container holding what the host's first bootstrapper run registers
/// (that run's other steps need WPF, and so does its image service), SecurityDeskModule loaded into it by the
/// bootstrapper's later run, the server plug-in knowing one Dranetia camera, signed in. Services come from
/// that container.
/// </summary>
internal class GenetecHost
{
    public GenetecHost(ApplicationType applicationType = ApplicationType.SecurityDesk)
    {
        var container = new UnityContainerExtension();
        ContainerLocator.SetContainerExtension(() => container);
        container.RegisterInstance<IModuleManager>(LoadedModules);
        var firstRun = new Bootstrapper();
        typeof(Bootstrapper).GetProperty(nameof(Bootstrapper.IsFirstRun))!.SetValue(firstRun, true);
        typeof(Bootstrapper).GetMethod("RegisterTypes", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(firstRun, new object[] { container });
        container.Instance.RegisterFactory<IImageManipService>(_ => null); // its WPF imaging can't load under Mono

        Module.Initialize(Workspace = new Workspace(Engine, applicationType));
        Module.Load();

        Utilities = Resolve<IUtilitiesService>();
        Plugin = new ServerPlugin(Engine, Utilities);
        Model = new CameraModel { Host = "cam.local", Username = "user", Password = "secret", Presets = { ["1"] = "Door" }, Features = { "HasPtz2Support", "CameraCanElevate" } };
        Camera = AddCamera("Lobby", "Dranetia", Model);
        Engine.LoginManager.LogOn();
    }

    public Engine Engine { get; } = new();
    public Workspace Workspace { get; }
    public SecurityDeskModule Module { get; } = new();
    public ModuleLoads LoadedModules { get; } = new();
    public IUtilitiesService Utilities { get; }
    public ServerPlugin Plugin { get; }
    public Camera Camera { get; }
    public CameraModel Model { get; }
    public IGipService Gip => Resolve<IGipService>();

    public T Resolve<T>(string name = null) => Common.Types.Utilities.Resolve<T>(name);

    public Camera AddCamera(string name, string manufacturer, CameraModel model = null)
    {
        var unit = Engine.Add(new VideoUnit { Name = name, Manufacturer = manufacturer });
        var camera = Engine.Add(new Camera { Name = name, Unit = unit.Guid });
        if (model != null) Plugin.Cameras[camera.Guid] = model;
        return camera;
    }

    /// <summary>The host's module manager; 001's module needs WPF to load, so this one records what it is asked to load.</summary>
    internal sealed class ModuleLoads : List<string>, IModuleManager
    {
        public void Run() { }
        public void LoadModule(string moduleName) => Add(moduleName);
    }
}
