/*
 * Backs the analytics page's camera picker. The view's loaded command fetches the camera list, and
 * each new pick is passed to the invoke service before the endpoint is rebuilt from it. The hosted
 * main view gets its ONVIF endpoint through this view model.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.SdkInvoke;
using Broker.Genetec.Services.Gip;
using Genetec.Sdk.Entities;
using Prism.Commands;
using Prism.Mvvm;

namespace Broker.Genetec.ViewModels
{
    /// <summary>
    /// State of the Security Desk analytics page: the cameras GipService lists, the one the user picks, which
    /// becomes the active camera for preset names, and its ONVIF endpoint (DeviceId = the camera's Guid, what
    /// GenetecOnvifService expects), which the hosted 001 main view (<c>MainTemplateView.OnvifEndpoint</c>) loads.
    /// </summary>
    public class AnalyticsConfigPageViewModel : BindableBase
    {
        #region Private Fields

        private readonly IGipService _gip;
        private readonly ISdkInvokeService _sdkInvoke;
        private IReadOnlyCollection<Camera> _cameras = Array.Empty<Camera>();
        private OnvifEndpointInfo _onvifEndpoint;
        private Camera _selectedCamera;

        #endregion Private Fields

        #region Public Constructors

        public AnalyticsConfigPageViewModel(IGipService gip, ISdkInvokeService sdkInvoke)
        {
            _gip = gip;
            _sdkInvoke = sdkInvoke;
            // The command's action does not await the load, so Cameras is filled later, when
            // GetCameras completes.
            LoadedCmd = new DelegateCommand(() => LoadCameras().RunAsync());
        }

        #endregion Public Constructors

        #region Public Properties

        public DelegateCommand LoadedCmd { get; }

        public IReadOnlyCollection<Camera> Cameras
        {
            get => _cameras;
            private set => SetProperty(ref _cameras, value);
        }

        public Camera SelectedCamera
        {
            get => _selectedCamera;
            set
            {
                // SetProperty returns false when the new value equals the current one, so picking
                // the same camera again neither resets the active camera nor rebuilds the
                // endpoint.
                if (!SetProperty(ref _selectedCamera, value)) return;

                // Runs before the validity check, so the active camera is handed on even when the
                // pick is not valid; the endpoint then falls back to its default value.
                _sdkInvoke.SetActiveCamera(value);
                // Only DeviceId is filled; every other endpoint field keeps its default.
                OnvifEndpoint = value.IsValid() ? new OnvifEndpointInfo { DeviceId = value.Guid.ToString() } : default;
            }
        }

        public OnvifEndpointInfo OnvifEndpoint
        {
            get => _onvifEndpoint;
            private set => SetProperty(ref _onvifEndpoint, value);
        }

        #endregion Public Properties

        #region Public Methods

        public async Task LoadCameras()
        {
            // Passes null query options, and the result replaces the whole list in one change
            // notification.
            Cameras = await _gip.GetCameras(null);
        }

        #endregion Public Methods
    }
}
