/*
 * Template host control that resolves its own MainTemplateViewModel from the container and
 * attaches the module's shared region manager to itself. Hosts set OnvifEndpoint, and each
 * accepted change is handed to the view model's SetOnvifEndpointCmd; ShutDown, from IHasLifetime,
 * runs UnloadedCmd while StartUp does nothing.
 */
using System.Windows;
using System.Windows.Controls;

using Broker.AnalyticsConfig.Extensions;
using Broker.AnalyticsConfig.ViewModels;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;


namespace Broker.AnalyticsConfig.Views;

/// <summary>
/// Interaction logic for MainTemplateView.xaml
/// </summary>
public partial class MainTemplateView : UserControl, Types.IHasLifetime
{
    /// <summary>
    /// Registered with only a change callback, so the default value is null.
    /// </summary>
    public static readonly DependencyProperty OnvifEndpointProperty = DependencyProperty.Register(
        nameof(OnvifEndpoint),
        typeof(OnvifEndpointInfo),
        typeof(MainTemplateView),
        new PropertyMetadata(OnvifEndpointChanged));

    public MainTemplateView()
    {
        InitializeComponent();
        Resources.SetTheme();
        ViewModel = Broker.Common.Types.Utilities.Resolve<MainTemplateViewModel>();
        Prism.Regions.RegionManager.SetRegionManager(this, Broker.AnalyticsConfig.Types.Utilities.RegionManager);
    }

    public object ViewModel { get; }
    public OnvifEndpointInfo OnvifEndpoint
    {
        get => (OnvifEndpointInfo)GetValue(OnvifEndpointProperty);
        set => SetValue(OnvifEndpointProperty, value);
    }

    #region IHasLifetime
    public void StartUp()
    {
    }
    public void ShutDown()
    {
        (ViewModel as MainTemplateViewModel).UnloadedCmd.ExecuteIfCan();
    }
    #endregion

    /// <summary>
    /// A null or non-endpoint new value is ignored. The first endpoint (old value null) is always
    /// passed to ExecuteIfCan; later ones only when != reports them different. Example: set A,
    /// passes A; set B, passes B; set null, nothing; set A again, old value is null, passes A.
    /// </summary>
    private static void OnvifEndpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not MainTemplateView view)
        {
            return;
        }
        if (view.ViewModel is not MainTemplateViewModel viewModel)
        {
            return;
        }
        if (e.NewValue is not OnvifEndpointInfo newValue)
        {
            return;
        }
        if (e.OldValue is OnvifEndpointInfo oldValue)
        {
            if (newValue != oldValue)
            {
                viewModel.SetOnvifEndpointCmd.ExecuteIfCan(newValue);
            }
        }
        else
        {
            viewModel.SetOnvifEndpointCmd.ExecuteIfCan(newValue);
        }
    }
}
