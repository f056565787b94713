using System;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Views;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Managers
{
    /// <summary>
    /// Hands a <see cref="SCCellPlugin"/> to the Smart Client as a view item. A cell without its own
    /// <see cref="ViewItemManager"/> is shown in a <see cref="ViewItemWpfUserControlView"/>.
    /// </summary>
    internal class ViewItemPluginMgr : ViewItemPlugin
    {
        private readonly SCCellPlugin _plugin;

        public ViewItemPluginMgr(SCCellPlugin plugin)
        {
            _plugin = plugin;
        }

        public override Guid Id => _plugin.MipId;

        public override string Name => _plugin.MipName;

        public override System.Drawing.Image Icon => _plugin.MipIcon.AsImage();

        public override ViewItemManager GenerateViewItemManager() =>
            _plugin.GenerateViewItemManager() ?? new ViewItemManagerMgr(_plugin);

        private class ViewItemManagerMgr : ViewItemManager
        {
            private readonly SCCellPlugin _plugin;

            public ViewItemManagerMgr(SCCellPlugin plugin) : base(nameof(ViewItemManagerMgr))
            {
                _plugin = plugin;
            }

            public override ViewItemWpfUserControl GenerateViewItemWpfUserControl() =>
                new ViewItemWpfUserControlView(_plugin) { Content = _plugin };
        }
    }
}
