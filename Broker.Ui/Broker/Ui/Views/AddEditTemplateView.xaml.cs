/*
 * Code-behind for the template edit view. On its first load it gives the firmware sub-region its
 * own scoped region manager and passes that manager to the view model's SetSubRegionCmd.
 */
using Broker.Common.Extensions;
using Broker.Ui.Extensions;
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using Broker.Ui.ViewModels;

namespace Broker.Ui.Views;

internal partial class AddEditTemplateView : UserControl
{
    private readonly IRegionManager _regionManager;

    public AddEditTemplateView(IRegionManager regionManager)
    {
        InitializeComponent();
        this.Resources.SetTheme();

        _regionManager = regionManager;
        this.Loaded += AddEditTemplateViewLoaded;
    }
    private void AddEditTemplateViewLoaded(object sender, RoutedEventArgs e)
    {
        this.Loaded -= AddEditTemplateViewLoaded;

        // A scoped manager keeps regions declared inside this view out of the shared manager, so
        // their names cannot clash between view instances.
        IRegionManager regionManager = _regionManager.CreateRegionManager();
        RegionManager.SetRegionManager(AddEditFirmwareRegion, regionManager);

        (this.DataContext as AddEditTemplateViewModel).SetSubRegionCmd.ExecuteIfCan(regionManager);
    }
}
