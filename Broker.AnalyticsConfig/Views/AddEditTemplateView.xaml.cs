/*
 * Code-behind for the template add/edit view: on its first Loaded it gives AddEditFirmwareRegion
 * its own scoped region manager and passes that manager to the view model's SetSubRegionCmd, so
 * sub-views navigate inside this view only.
 */
using System.Windows;

using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;

using Prism.Regions;

namespace Broker.AnalyticsConfig.Views;

/// <summary>
/// Interaction logic for AddEditTemplateView.xaml
/// </summary>
internal partial class AddEditTemplateView
{
    private readonly IRegionManager _regionManager;
    public AddEditTemplateView(IRegionManager regionManager)
    {
        InitializeComponent();
        Resources.SetTheme();
        _regionManager = regionManager;
        Loaded += AddEditTemplateViewLoaded;
    }

    private void AddEditTemplateViewLoaded(object sender, RoutedEventArgs e)
    {
        // Detached first so the scoped manager is created once even if the view is loaded again.
        Loaded -= AddEditTemplateViewLoaded;
        IRegionManager regionManager = _regionManager.CreateRegionManager();
        RegionManager.SetRegionManager(AddEditFirmwareRegion, regionManager);
        (this.DataContext as AddEditTemplateViewModel).SetSubRegionCmd.ExecuteIfCan(regionManager);
    }
}
