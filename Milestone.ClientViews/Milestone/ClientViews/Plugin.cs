using System.Reflection;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Injection;
using Broker.Milestone;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Types;
using Milestone.ClientViews.Features.PanoView;

namespace Milestone.ClientViews;

/// <summary>
/// Entry point for the Smart Client views plug-in into Milestone: the pano view item.
/// </summary>
internal sealed class Plugin : Entrypoint
{
    public Plugin()
        : base(Assembly.GetExecutingAssembly().Location)
    {
    }

    public override Guid MipId { get; } = Guid.Parse("3F93D361-4839-4334-BA34-A07E7454E43D");

    public override string MipName { get; } = Resources.Locales.Strings.ClientViewsTitle;

    public override MipImage MipIcon { get; } = new(image: Properties.Resources.PanoView);

    public override string MipManufacturer { get; } = Resources.Locales.Strings.DranetiaTitle;

    public override string MipVersion { get; } = Assembly.GetExecutingAssembly().GetName().Version.ToString();

    public override void RegisterTypes(IInjectionRegistry registry)
    {
        base.RegisterTypes(registry);

        registry.RegisterSingletonOnce<SCCellPlugin, PanoViewPlugin>(PluginName);
    }

    public override void OnInitialized(IInjectionProvider provider)
    {
        base.OnInitialized(provider);

        // The pano view's images (e.g. "TargetImage") are looked up in the Smart Client's resources.
        new ResourceDictionary { Source = new Uri("pack://application:,,,/Milestone.ClientViews;component/Resources/Images.xaml") }
            .AddToCurrentApplication();
    }
}
