/*
 * Code-behind for the dashboard view: it loads its XAML and calls SetTheme on its resources,
 * nothing more.
 */
using System.Windows.Controls;

using Broker.AnalyticsConfig.Extensions;

namespace Broker.AnalyticsConfig.Views;

/// <summary>
/// Interaction logic for DashboardView.xaml
/// </summary>
internal partial class DashboardView : UserControl
{
    public DashboardView()
    {
        InitializeComponent();
        Resources.SetTheme();
    }
}
