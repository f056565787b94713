/*
 * Builds an admin tree node by passing a plugin's Mip properties to the ItemNode base constructor.
 * Each nested plugin becomes a child node built with an empty nested list, so the tree is at most
 * two levels deep.
 */
namespace Broker.Milestone.Managers
{
  using System.Linq;
  using Broker.Common.Extensions;
  using Broker.Milestone.Plugins.Interfaces;
  using VideoOS.Platform.Admin;

  internal class ItemNodeMgr : ItemNode
  {
    public ItemNodeMgr(
      IItemNodeUserControl plugin,
      IItemNodeUserControl[] nestedPlugins)
      : base(
        plugin.MipKind,
        plugin.MipParentKind,
        plugin.MipName,
        plugin.MipIcon.Image,
        plugin.MipNameMultiple,
        plugin.MipIconMultiple.Image,
        plugin.MipCategory,
        plugin.MipSelectable,
        plugin.MipItemsAllowed,
        plugin.MipItemManager,
        nestedPlugins.OrEmpty().Select(x => new ItemNodeMgr(x, nestedPlugins: [])).ToList<ItemNode>(),
        [],
        [],
        null,
        plugin.MipPlacement)
    {
    }
  }
}
