/*
 * Adapts a settings plugin to the Smart Client's settings-panel base class. The id and name come
 * from the plugin, and saving is delegated to it.
 */
using System;
using System.Windows.Controls;
using Broker.Milestone.Plugins.Client;
using Broker.Milestone.Views;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Managers
{
    /// <summary>
    /// Hands a <see cref="SCSettingsPlugin"/> to the Smart Client as a settings page.
    /// </summary>
    internal class SettingsPanelPluginMgr : SettingsPanelPlugin
    {
        private readonly SCSettingsPlugin _plugin;

        public SettingsPanelPluginMgr(SCSettingsPlugin plugin)
        {
            _plugin = plugin;
        }

        public override Guid Id => _plugin.MipId;

        public override string Name => _plugin.MipName;

        /// <summary>
        /// Every control created here gets the same plugin instance as its content.
        /// </summary>
        public override UserControl GenerateUserControl() =>
            new OptionsDialogUserControlView(_plugin) { Content = _plugin };

        public override bool TrySaveChanges(out string errorMessage)
        {
            // No message is ever produced; a failed save only returns false.
            errorMessage = string.Empty;
            return _plugin.SaveChanges();
        }
    }
}
