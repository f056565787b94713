using Broker.Common.Services.Onvif.Types;
using Prism.Commands;
using Prism.Mvvm;

namespace Milestone.AnalyticsConfig.ViewModels
{
    /// <summary>
    /// State of the camera "Analytics" tab: whether it is shown, and the ONVIF endpoint of the camera it is
    /// shown for, which the hosted 001 main view (<c>MainTemplateView.OnvifEndpoint</c>) loads.
    /// </summary>
    public class CameraTabViewModel : BindableBase
    {
        private bool _isLoaded;
        private OnvifEndpointInfo _onvifEndpoint;

        public CameraTabViewModel()
        {
            LoadedCmd = new DelegateCommand(() => IsLoaded = true);
            UnloadedCmd = new DelegateCommand(() => IsLoaded = false);
            CameraChangedCmd = new DelegateCommand<OnvifEndpointInfo?>(x => OnvifEndpoint = x ?? default);
        }

        public DelegateCommand LoadedCmd { get; }

        public DelegateCommand UnloadedCmd { get; }

        public DelegateCommand<OnvifEndpointInfo?> CameraChangedCmd { get; }

        public bool IsLoaded
        {
            get => _isLoaded;
            set => SetProperty(ref _isLoaded, value);
        }

        public OnvifEndpointInfo OnvifEndpoint
        {
            get => _onvifEndpoint;
            set => SetProperty(ref _onvifEndpoint, value);
        }
    }
}
