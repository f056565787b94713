/*
 * Builds the accelerator tree by resolving the root view and three child views from the injection
 * provider, in a fixed order. Both properties start as null, so if a resolution throws, the error
 * is logged and whatever was assigned before the failure stays set.
 */
using Broker.Common.Services.Injection;
using Broker.Milestone.Plugins.Admin;
using Broker.Milestone.Plugins.Admin.TreeTypes;
using Milestone.Accelerator.Features.About.Views;
using Milestone.Accelerator.Features.Elevate.Views;
using Milestone.Accelerator.Features.Halo.Views;
using Milestone.Accelerator.Features.Root.Views;

namespace Milestone.Accelerator.Plugins;

internal class TreeItemPlugin : MCTreePlugin
{
    public TreeItemPlugin(IInjectionProvider provider)
    {
        Root = null;
        Items = null;
        try
        {
            Root = provider.Resolve<TreeRootView>();
            // This order is the order in which the root page lists its feature tiles.
            Items =
            [
                provider.Resolve<HaloMainView>(),
                provider.Resolve<ElevateMainView>(),
                provider.Resolve<AboutMainView>()
            ];
        }
        catch (Exception ex)
        {
            Broker.Common.Types.Utilities.CreateLogger<TreeItemPlugin>().LogError(ex, "Failed to create the accelerator tree");
        }
    }

    public override TreeItem? Root { get; }
    public override TreeItem[]? Items { get; }
}
