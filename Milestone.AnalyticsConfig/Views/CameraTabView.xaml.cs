/*
 * Analytics tab that the VideoOS platform attaches to camera items. The constructor binds a
 * CameraTabViewModel as DataContext and builds an ONVIF service. Setup converts the associated
 * item into an ONVIF endpoint and hands it to the view model. Teardown unloads the view model and
 * passes it a null camera.
 */
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Milestone.Extensions;
using Broker.Milestone.Plugins.Admin;
using Broker.Milestone.Services.Mip;
using Broker.Milestone.Services.Mip.Types;
using Broker.Milestone.Types;
using Milestone.AnalyticsConfig.ViewModels;
using VideoOS.Platform;

namespace Milestone.AnalyticsConfig.Views
{
    public partial class CameraTabView : MCTabItemPlugin
    {
        private readonly ILogPipeService<CameraTabView>     _logger;
        private readonly IMipService                        _mip;
        private readonly IOnvifService                      _onvif;

        private OnvifEndpointInfo                           _currentOnvifEndpoint;

        public CameraTabView(ILogPipeService<CameraTabView> logger, IMipService mip)
        {
            InitializeComponent();
            // ViewModel casts DataContext, so assigning another type here makes that cast throw.
            DataContext = Utilities.Resolve<CameraTabViewModel>();

            _logger  = logger;
            _mip     = mip;
            _onvif   = Utilities.Resolve<IOnvifService>("DirectOnvifService");
            // The direct service resolved above is passed as the IOnvifService argument, so _onvif
            // ends up as a CachedOnvifService over the direct one.
            _onvif   = Utilities.ResolveWithParams<CachedOnvifService>(null, (typeof(IOnvifService), _onvif));

            // Constant, so every instance reports the same MipId.
            MipId            = System.Guid.Parse("1640365B-93B2-4E9A-8925-B80DF1519341");
            MipName          = global::Milestone.AnalyticsConfig.Resources.Locales.Strings.AnalyticsTabName;
            MipAssociatedKind = Kind.Camera;
            MipIcon           = new(null, null, null, null, Properties.Resources.Analytics);
        }

        public override    System.Guid         MipId               { get; }
        public override    string              MipName             { get; }
        public override    System.Guid         MipAssociatedKind   { get; }
        public override    MipImage?           MipIcon             { get; }
        public sealed override bool            IsSetup             { get; protected set; } = false;

        private CameraTabViewModel  ViewModel => (CameraTabViewModel)DataContext;

        public sealed override async Task Setup()
        {
            _logger.LogDebug("Setup");
            await base.Setup();
            // Runs after base.Setup has completed, and converts AssociatedItem into the endpoint
            // the view model receives.
            _currentOnvifEndpoint = new MipCamera(AssociatedItem).ToOnvifEndpointInfo();
            ViewModel.LoadedCmd.ExecuteIfCan();
            // Issued after LoadedCmd, so the view model is loaded before it gets the camera.
            ViewModel.CameraChangedCmd.ExecuteIfCan<OnvifEndpointInfo?>(_currentOnvifEndpoint);
            // Set only after both commands have been issued.
            IsSetup = true;
        }

        public sealed override async Task Teardown()
        {
            _logger.LogDebug("Teardown");
            ViewModel.UnloadedCmd.ExecuteIfCan();
            // A null endpoint tells the view model there is no current camera, and this happens
            // before base.Teardown runs.
            ViewModel.CameraChangedCmd.ExecuteIfCan<OnvifEndpointInfo?>(null);
            await base.Teardown();
            IsSetup = false;
        }
    }
}
