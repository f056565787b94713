using System;
using Broker.Milestone.Plugins.Admin;
using Broker.Milestone.Views;
using VideoOS.Platform;
using VideoOS.Platform.Admin;

namespace Broker.Milestone.Managers
{
    /// <summary>
    /// Hands a <see cref="MCTabItemPlugin"/> to the Management Client as a tab of the items it shows
    /// (<see cref="MCTabItemPlugin.ShowItem"/>); the item shown becomes its <see cref="MCTabItemPlugin.AssociatedItem"/>.
    /// </summary>
    internal class TabPluginMgr : TabPlugin
    {
        private readonly MCTabItemPlugin _plugin;

        public TabPluginMgr(MCTabItemPlugin plugin)
        {
            _plugin = plugin;
        }

        public override Guid Id => _plugin.MipId;

        public override string Name => _plugin.MipName;

        public override System.Drawing.Image Icon => _plugin.MipIcon?.AsImage();

        public override Guid AssociatedKind => _plugin.MipAssociatedKind;

        public override bool IsVisible(Guid associatedKind, Item associatedItem)
        {
            if (associatedItem is null || !_plugin.ShowItem(associatedItem))
                return false;

            _plugin.AssociatedItem = associatedItem;
            return true;
        }

        public override TabUserControl GenerateUserControl() =>
            new TabUserControlView(_plugin) { WpfContent = _plugin };
    }
}
