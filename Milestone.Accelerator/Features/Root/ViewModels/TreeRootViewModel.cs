/*
 * Builds the feature tiles shown on the root page from the items of the accelerator tree plugin.
 * OnLoaded resolves that plugin by name and throws if it is not a valid TreeItemPlugin. For each
 * item it converts the icon image into a bitmap source, and it skips with a warning any item whose
 * image or converted source is invalid. The tiles are assigned to FeatureItems in one step, so the
 * view gets a single change notification.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.ImageManip;
using Broker.Common.Services.Injection;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Plugins.Admin;
using Milestone.Accelerator.Features.Common;
using Milestone.Accelerator.Plugins;
using Milestone.Accelerator.Properties;


namespace Milestone.Accelerator.Features.Root.ViewModels;

public class TreeRootViewModel : BaseViewModel
{
    private readonly IImageManipService _imageManip;
    private readonly ILogPipeService<TreeRootViewModel> _logger;
    private readonly IInjectionProvider _provider;
    private FeatureItem[] _featureItems;

    public TreeRootViewModel(ILogPipeService<TreeRootViewModel> logger, IInjectionProvider provider, IImageManipService imageManip)
    {
        _imageManip = imageManip;
        _logger = logger;
        _provider = provider;

        _featureItems = [];
    }

    public FeatureItem[] FeatureItems
    {
        get => _featureItems;
        set => SetProperty(ref _featureItems, value);
    }

    public override Task OnLoaded()
    {
        base.OnLoaded();

        // This check fails both when nothing usable is resolved and when the resolved plugin is a
        // different MCTreePlugin type.
        if (_provider.Resolve<MCTreePlugin>(Plugin.AcceleratorPluginName) is not TreeItemPlugin plugin || !plugin.IsValid())
        {
            throw new InvalidOperationException("Root plugin is not valid.");
        }

        var strings = new List<FeatureItem>();

        // A null Items array yields an empty tile list rather than an exception.
        foreach (var item in plugin.Items.OrEmpty())
        {
            if (!item.MipIcon.Image.IsValid())
            {
                _logger.LogWarning($"MipIcon for {item.MipName} is not valid.");
                continue;
            }

            var imageSource = _imageManip.ToBitmapSource(item.MipIcon.Image);
            if (!imageSource.IsValid())
            {
                _logger.LogWarning($"Image source for {item.MipName} is not valid.");
                continue;
            }

            var feature = new FeatureItem(imageSource, item.MipName, item.Description);
            strings.Add(feature);
        }

        // Tiles keep the order of the plugin's Items.
        FeatureItems = strings.ToArray();

        return Task.CompletedTask;
    }
}
