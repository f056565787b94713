/*
 * Camera and remote-service operations, declared alongside two settable, nullable endpoint-info
 * properties. Every call is asynchronous and yields an Outcome, most of them with a typed
 * response.
 */
namespace Broker.Common.Services.Elevate {
    using Broker.Common.Services.Elevate.Types;
    using Broker.Common.Services.Elevate.Types.Responses;
    using Broker.Common.Types;
    using System.Threading.Tasks;

    public interface IElevateService {
        CameraEndpointInfo? CameraEndpointInfo { get; set; }
        ElevateEndpointInfo? ElevateEndpointInfo { get; set; }

        Task<Outcome<CameraElevateSettingsResponse>> GetCameraElevateSettings();
        Task<Outcome> CameraCanElevate();
        Task<Outcome> ProvisionCamera();
        Task<Outcome<ElevateLoginResponse>> LoginToElevate();
        Task<Outcome<ElevateVersionResponse>> GetElevateVersion();
        /// <summary>
        /// Unlike the parameterless calls above, the sites, cameras, license and add-camera calls
        /// take a token and a company or site id as arguments.
        /// </summary>
        Task<Outcome<ElevateSitesResponse>> GetElevateSites(string token, string companyId);
        Task<Outcome<ElevateTokensResponse>> AddCameraToElevate(string token, string siteId, string serialNumber);
        Task<Outcome> RemoveCameraFromElevate();
        Task<Outcome<ElevateCamerasResponse>> GetElevateCameras(string token, string siteId);
        Task<Outcome<ElevateLicenseResponse>> GetElevateCompanyLicense(string token, string companyId);

        Task<Outcome<CameraScopesResponse>> GetScopes();
    }
}
