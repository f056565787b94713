using Broker.Ui.Extensions;

namespace Broker.Ui.Views;

/// <summary>
/// Interaction logic for DashboardView.xaml
/// </summary>
internal partial class DashboardView
{
    public DashboardView()
    {
        InitializeComponent();
        Resources.SetTheme();
    }
}
