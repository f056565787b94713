using System.Threading.Tasks;
using Broker.Milestone.Plugins.Admin.TreeTypes;

namespace Milestone.Accelerator.Features.Common;

/// <summary>
/// A node of the accelerator's tree whose view model (its DataContext) follows the node: loaded when
/// the node is set up, activated with it, unloaded when it is torn down.
/// </summary>
public abstract class FeatureTreeItem : TreeItem
{
    private BaseViewModel? ViewModel => DataContext as BaseViewModel;

    public override async Task Setup()
    {
        await base.Setup();
        if (ViewModel is { } viewModel)
            await viewModel.OnLoaded();
    }

    public override async Task Teardown()
    {
        if (ViewModel is { } viewModel)
            await viewModel.OnUnloaded();
        await base.Teardown();
    }

    public override Task OnActivated() => ViewModel?.OnActivated() ?? Task.CompletedTask;
}
