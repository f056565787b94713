/*
 * Adds the Elevate assistant as a child node of the accelerator's tree root. Once the Milestone
 * platform service reports it is set up, it fills the assistant's view model with the system's
 * ONVIF cameras. The constructor fixes the node's identity, name and icon. Setup waits for the
 * service, reads the cameras, and turns each camera with valid hardware into an entity that
 * carries its endpoint host, credentials, object id, HTTPS flag and port.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Elevate.Types;
using Broker.ElevateAssistant.Types;
using Broker.Milestone.Services.Mip;
using Milestone.Accelerator.Features.Root.Views;

namespace Milestone.Accelerator.Features.Elevate.Views;

/// <summary>The Elevate assistant's tree item: hosts the assistant and hands it the system's ONVIF cameras.</summary>
public partial class ElevateMainView
{
    private readonly IMipService _mip;

    public ElevateMainView(IMipService mip)
    {
        _mip = mip;
        InitializeComponent();

        MipParentKind = TreeRootView.Kind;
        MipKind = Guid.Parse("0193506e-40ff-7aa1-874c-72935b9c0112");
        MipName = Broker.ElevateAssistant.Resources.Locales.Strings.ElevateAssistantTitle;
        MipIcon = new Broker.Milestone.Types.MipImage(image: Properties.Resources.RootNode);
        Description = $"Select the {MipName} plugin to connect cameras to Elevate";
    }

    public override Guid MipParentKind { get; }
    public override Guid MipKind { get; }
    public override string MipName { get; }
    public override Broker.Milestone.Types.MipImage MipIcon { get; }
    public override string Description { get; }

    public override async Task Setup()
    {
        await base.Setup();
        // Waits for _mip.IsSetup, with a ten-second limit, before asking the service for cameras.
        await TskExtensions.WaitForTruth(() => _mip.IsSetup, TimeSpan.FromSeconds(10)).IgnoreContext();

        var cameras = await _mip.GetOnvifCameras();
        var viewModel = Manager.ViewModel;
        // Without a view model there is nothing to fill, so the cameras just read are dropped.
        if (viewModel == null)
            return;

        viewModel.SystemCameras = cameras
            .Where(x => x.Hardware.IsValid)
            .Select(x => new ElevateCameraEntity(x.ObjectId, x.CameraConfigItem.Name,
                new CameraEndpointInfo2(x.Hardware.EndpointAddress.Host, x.Hardware.EndpointUsername,
                    x.Hardware.EndpointPassword, x.ObjectId, x.Hardware.EndpointAddress.Scheme == Uri.UriSchemeHttps,
                    (ushort)x.Hardware.EndpointAddress.Port)))
            .ToArray();
    }
}
