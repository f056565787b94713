/*
 * Presents the plugin as a Smart Client WPF view item, forwarding the toolbar, maximize and
 * selection flags to it and starting its Setup and Teardown from Init and Close without awaiting
 * them.
 */
using Broker.Common.Extensions;
using Broker.Milestone.Plugins.Interfaces;
using VideoOS.Platform.Client;

namespace Broker.Milestone.Views
{
    internal partial class ViewItemWpfUserControlView : ViewItemWpfUserControl
    {
        private readonly IViewItemWpfUserControl _plugin;

        public ViewItemWpfUserControlView(IViewItemWpfUserControl plugin)
        {
            InitializeComponent();
            _plugin = plugin;
        }

        /// <summary>
        /// Read from the plugin on each access, so its current value applies at that moment.
        /// </summary>
        public override bool ShowToolbar => _plugin.MipShowToolbar;

        public override bool Maximizable => _plugin.MipMaximizable;

        public override bool Selectable => _plugin.MipSelectable;

        public override void Init()
        {
            base.Init();

            _plugin.Setup()
                .RunAsync();
        }

        public override void Close()
        {
            // Teardown is started before base.Close, the reverse of Init's order.
            _plugin.Teardown()
                .RunAsync();
            base.Close();
        }
    }
}
