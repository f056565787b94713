/*
 * Code-behind that resolves MainTemplateViewModel as its view model and attaches the shared region
 * manager when constructed. Changes to the OnvifEndpoint dependency property are passed to the
 * view model's SetOnvifEndpointCmd. ShutDown runs the view model's UnloadedCmd, and StartUp does
 * nothing.
 */
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Ui.Extensions;
using Broker.Ui.Types;
using IHasLifetime = Broker.AnalyticsConfig.Types.IHasLifetime;
using Broker.Ui.ViewModels;
using Prism.Regions;

namespace Broker.Ui.Views;

/// <summary>
/// Interaction logic for MainTemplateView.xaml
/// </summary>
public partial class MainTemplateView : IHasLifetime
{
    #region Constructors

    public MainTemplateView()
    {
        InitializeComponent();
        Resources.SetTheme();
        ViewModel = Utilities.Resolve<MainTemplateViewModel>();
        RegionManager.SetRegionManager(this, Utilities.RegionManager);
    }

    #endregion

    #region Properties

    public object ViewModel { get; }

    public OnvifEndpointInfo OnvifEndpoint
    {
        get => (OnvifEndpointInfo) GetValue(OnvifEndpointProperty);
        set => SetValue(OnvifEndpointProperty, value);
    }

    /// <summary>
    /// The registration wires OnvifEndpointChanged as the change callback, so bindings and direct
    /// sets both reach the view model.
    /// </summary>
    public static readonly DependencyProperty OnvifEndpointProperty = DependencyProperty.Register(
        "OnvifEndpoint", typeof (OnvifEndpointInfo),
        typeof (MainTemplateView), new PropertyMetadata(OnvifEndpointChanged));

    #endregion

    #region Public Methods

    public void StartUp()
    {
    }

    public void ShutDown()
    {
        (ViewModel as MainTemplateViewModel).UnloadedCmd.ExecuteIfCan();
    }

    #endregion

    #region Private Members

    private static void OnvifEndpointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not MainTemplateView view) return;
        if (view.ViewModel is not MainTemplateViewModel viewModel) return;
        // A null or non-endpoint new value is not forwarded, so clearing the property leaves the
        // view model's endpoint unchanged.
        if (e.NewValue is not OnvifEndpointInfo newEndpoint) return;

        // Forwards when there was no previous endpoint or the new one differs from it.
        if (e.OldValue is not OnvifEndpointInfo oldEndpoint || newEndpoint != oldEndpoint)
            viewModel.SetOnvifEndpointCmd.ExecuteIfCan<OnvifEndpointInfo?>(newEndpoint);
    }

    #endregion
}
