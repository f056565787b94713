/*
 * Declares the accelerator plug-in to the Milestone host with a fixed id, a localized name and
 * manufacturer, the root icon and the assembly's version. On top of the base registrations, it
 * adds the Elevate assistant module and registers one tree item plug-in under the plug-in's name.
 */
using System.Reflection;
using Broker.Common.Extensions;
using Broker.Common.Services.Injection;
using Broker.ElevateAssistant;
using Broker.Milestone;
using Broker.Milestone.Plugins.Admin;
using Broker.Milestone.Types;
using Prism.Modularity;

namespace Milestone.Accelerator.Plugins;

/// <summary>
/// Entry point for the accelerator plug-in into the Management Client: its tree of features.
/// </summary>
internal sealed class Plugin : Entrypoint
{
    /// <summary>Name the plug-in's registrations are keyed by (its assembly's file name).</summary>
    public static readonly string AcceleratorPluginName = System.IO.Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().Location);

    public Plugin()
        : base(Assembly.GetExecutingAssembly().Location)
    {
    }

    public override Guid MipId { get; } = Guid.Parse("91D9F92F-55FC-4CE7-8578-2733055EC23D");

    public override string MipName { get; } = Resources.Locales.Strings.DranetiaConnectTitle;

    public override MipImage MipIcon { get; } = new(image: Properties.Resources.RootNode);

    public override string MipManufacturer { get; } = Resources.Locales.Strings.DranetiaTitle;

    /// <summary>
    /// Assembly versions always have four parts, so this gives, for example, 1.2.3.4.
    /// </summary>
    public override string MipVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();

    public override void RegisterModules(IModuleCatalog moduleCatalog)
    {
        base.RegisterModules(moduleCatalog);
        // WhenAvailable has Prism initialize the module as soon as it is available rather than on
        // demand.
        moduleCatalog.AddModule<ElevateAssistantModule>(InitializationMode.WhenAvailable);
    }

    public override void RegisterTypes(IInjectionRegistry registry)
    {
        base.RegisterTypes(registry);

        // The key is PluginName from the base entry point, not AcceleratorPluginName declared
        // above.
        registry.RegisterSingletonOnce<MCTreePlugin, TreeItemPlugin>(PluginName);
    }
}
