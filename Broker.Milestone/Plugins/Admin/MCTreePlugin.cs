using Broker.Milestone.Plugins.Admin.TreeTypes;

namespace Broker.Milestone.Plugins.Admin;

public abstract class MCTreePlugin
{
    /// <summary>
    /// Return the root item of the tree.
    /// </summary>
    public abstract TreeItem Root { get; }

	public abstract TreeItem[] Items { get; }
}
