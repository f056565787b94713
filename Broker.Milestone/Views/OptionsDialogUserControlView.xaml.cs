/*
 * Runs the plugin's Setup when this WPF options panel first loads and its Teardown when it first
 * unloads, awaiting neither.
 */
using System.Windows;
using System.Windows.Controls;
using Broker.Common.Extensions;
using Broker.Milestone.Plugins.Interfaces;

namespace Broker.Milestone.Views
{
    internal partial class OptionsDialogUserControlView : UserControl
    {
        private readonly IOptionsDialogUserControl _plugin;

        public OptionsDialogUserControlView(IOptionsDialogUserControl plugin)
        {
            InitializeComponent();
            _plugin = plugin;

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Each handler unhooks itself, so Setup and Teardown run at most once per instance
            // even if WPF raises Loaded or Unloaded again when the control is shown again.
            Loaded -= OnLoaded;

            _plugin.Setup()
                .RunAsync();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Unloaded -= OnUnloaded;

            _plugin.Teardown()
                .RunAsync();
        }
    }
}
