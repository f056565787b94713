using System.Threading.Tasks;

namespace Milestone.Accelerator.Features;

/// <summary>
/// Base of the accelerator's view models: the tree node's lifecycle (loaded, activated, unloaded)
/// reaches them through these calls.
/// </summary>
public abstract class BaseViewModel : Broker.Common.Types.BaseViewModel
{
    public virtual Task OnLoaded() => Task.CompletedTask;

    public virtual Task OnUnloaded() => Task.CompletedTask;

    public virtual Task OnActivated() => Task.CompletedTask;

    public virtual void RaiseCanExecuteChanged()
    {
    }
}
