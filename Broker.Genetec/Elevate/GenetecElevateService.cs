/*
 * Forwards Elevate operations for a Genetec camera through the GIP proxy instead of calling
 * Elevate directly. Each public method checks the endpoint settings held in CameraEndpointInfo and
 * ElevateEndpointInfo. It then builds an ElevateProxyRequest that names itself as the remote
 * method, sends it with SendProxyRequest, and deserializes the reply's Result JSON into its own
 * Outcome type. Every call reads both endpoint properties, so they must be assigned before use. A
 * failed check comes back as an Outcome with Error set, while a proxy error is only logged.
 */
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.Common.Services.Elevate;
using Broker.Common.Services.Elevate.Types;
using Broker.Common.Services.Elevate.Types.Responses;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Common.Types.Genetec;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Genetec.Services.Gip;

namespace Broker.Genetec.Services.Elevate;

/// <summary>
/// Keeps no session of its own. Every request carries the Elevate user and password again, and
/// camera-scoped methods also add the camera id, so the class relies on its two endpoint properties
/// holding current values at call time.
/// </summary>
internal class GenetecElevateService : IElevateService {
	/// <summary>
	/// Transport for every operation; each method makes at most one SendProxyRequest call on it,
	/// and only after its checks pass.
	/// </summary>
	private readonly IGipService _gip;
    private readonly ILogPipeService<GenetecElevateService> _logger;
    /// <summary>
    /// Serializes method arguments and deserializes replies, matching the JsonTypeSpecific format
    /// named in SerializeAs of every request.
    /// </summary>
    private readonly IUtilitiesService _utilities;

	public GenetecElevateService(ILogPipeService<GenetecElevateService> logger, IGipService gip, IUtilitiesService utilities) {
		_gip = gip;
        _logger = logger;
        _utilities = utilities;
    }

	/// <summary>
	/// The as cast yields null both when CameraEndpointInfo is unset and when it holds another
	/// CameraEndpointInfo type, so the camera-scoped methods reject either case with the same
	/// message.
	/// </summary>
	private CameraEndpointInfo2? CameraEndpointInfo2 => CameraEndpointInfo as CameraEndpointInfo2;

	/// <summary>
	/// Assigned from outside. Only a CameraEndpointInfo2 instance lets the camera-scoped methods
	/// proceed, since its CameraId is what they send.
	/// </summary>
	public CameraEndpointInfo? CameraEndpointInfo { get; set; }

	/// <summary>
	/// Supplies the Elevate credentials copied into every request; it must pass both the IsValid
	/// extension check and its own IsValid property before anything is sent.
	/// </summary>
	public ElevateEndpointInfo? ElevateEndpointInfo { get; set; }

	/// <summary>
	/// Arguments are serialized positionally as token, siteId, serialNumber, so reordering them
	/// here changes what the remote side receives.
	/// </summary>
	public async Task<Outcome<ElevateTokensResponse>> AddCameraToElevate(string token, string siteId, string serialNumber) {
		// This default outcome is given an Error and returned when a precondition fails, so the
		// caller learns why nothing was sent.
		var outcome = default(Outcome<ElevateTokensResponse>);
		// The camera check runs before the Elevate check, so when both fail only the camera
		// message is returned and logged.
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		// The extension call comes first; the null-forgiving operator that follows only silences
		// the compiler warning for reading the IsValid property.
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		// MethodName comes from nameof, so renaming this C# method changes the string the proxy
		// receives, and the remote side must still recognise it.
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(AddCameraToElevate),
			MethodParamsJson = _utilities.ToJsonTypeSpecific(token, siteId, serialNumber),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		// Awaited once with no retry and no try/catch here, so any exception thrown by the proxy
		// call propagates to the caller.
		var response = await _gip.SendProxyRequest(proxyRequest);
		// A proxy error returns default rather than an outcome carrying that text, so callers get
		// an empty outcome and the message exists only in the log.
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		// The reply's Result is read as a serialized Outcome of this method's return type and
		// handed back without further checks.
		return _utilities.FromJson<Outcome<ElevateTokensResponse>>(response.Result);
	}

	/// <summary>
	/// Leaves MethodParamsJson unset, so nothing beyond the camera id and the credentials is passed
	/// to the remote method.
	/// </summary>
	public async Task<Outcome> CameraCanElevate() {
		var outcome = default(Outcome);
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(CameraCanElevate),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome>(response.Result);
	}

	/// <summary>
	/// Follows the same camera-scoped pattern as CameraCanElevate, but reads the reply into
	/// settings data instead of a bare Outcome.
	/// </summary>
	public async Task<Outcome<CameraElevateSettingsResponse>> GetCameraElevateSettings() {
		var outcome = default(Outcome<CameraElevateSettingsResponse>);
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetCameraElevateSettings),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<CameraElevateSettingsResponse>>(response.Result);
	}

	/// <summary>
	/// Account-level call with no camera check and no CameraId, so it still runs when
	/// CameraEndpointInfo is null; its arguments go in the order token, then siteId.
	/// </summary>
	public async Task<Outcome<ElevateCamerasResponse>> GetElevateCameras(string token, string siteId) {
		var outcome = default(Outcome<ElevateCamerasResponse>);
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetElevateCameras),
			MethodParamsJson = _utilities.ToJsonTypeSpecific(token, siteId),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<ElevateCamerasResponse>>(response.Result);
	}

	/// <summary>
	/// Takes a company id like GetElevateSites. The two differ only in MethodName and in the
	/// response type the reply is read into.
	/// </summary>
	public async Task<Outcome<ElevateLicenseResponse>> GetElevateCompanyLicense(string token, string companyId) {
		var outcome = default(Outcome<ElevateLicenseResponse>);
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetElevateCompanyLicense),
			MethodParamsJson = _utilities.ToJsonTypeSpecific(token, companyId),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<ElevateLicenseResponse>>(response.Result);
	}

	/// <summary>
	/// Arguments are serialized in the order token, companyId, and only the Elevate credentials
	/// gate the request.
	/// </summary>
	public async Task<Outcome<ElevateSitesResponse>> GetElevateSites(string token, string companyId) {
		var outcome = default(Outcome<ElevateSitesResponse>);
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetElevateSites),
			MethodParamsJson = _utilities.ToJsonTypeSpecific(token, companyId),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<ElevateSitesResponse>>(response.Result);
	}

	/// <summary>
	/// Needs only valid Elevate credentials; it sends no parameters and no camera id.
	/// </summary>
	public async Task<Outcome<ElevateVersionResponse>> GetElevateVersion() {
		var outcome = default(Outcome<ElevateVersionResponse>);
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetElevateVersion),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<ElevateVersionResponse>>(response.Result);
	}

	/// <summary>
	/// Camera-scoped: an unset or non-CameraEndpointInfo2 camera stops it before any proxy traffic,
	/// and then the Elevate settings are checked.
	/// </summary>
	public async Task<Outcome<CameraScopesResponse>> GetScopes() {
		var outcome = default(Outcome<CameraScopesResponse>);
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(GetScopes),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<CameraScopesResponse>>(response.Result);
	}

	/// <summary>
	/// Sends only the stored credentials. The returned login data is not kept here, and the
	/// token-taking methods use only the token their caller passes in.
	/// </summary>
	public async Task<Outcome<ElevateLoginResponse>> LoginToElevate() {
		var outcome = default(Outcome<ElevateLoginResponse>);
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(LoginToElevate),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome<ElevateLoginResponse>>(response.Result);
	}

	/// <summary>
	/// Returns a bare Outcome, so success or an Error is all the caller learns from the
	/// deserialized reply.
	/// </summary>
	public async Task<Outcome> ProvisionCamera() {
		var outcome = default(Outcome);
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(ProvisionCamera),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome>(response.Result);
	}

	/// <summary>
	/// Sends the camera id and credentials with no parameters, like ProvisionCamera. A failed
	/// precondition returns before any request, so nothing reaches the remote side.
	/// </summary>
	public async Task<Outcome> RemoveCameraFromElevate() {
		var outcome = default(Outcome);
		if (CameraEndpointInfo2 == null) {
			outcome.Error = $"{nameof(CameraEndpointInfo)} is not {nameof(CameraEndpointInfo2)}.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		if (!ElevateEndpointInfo.IsValid() || !ElevateEndpointInfo!.IsValid) {
			outcome.Error = $"{nameof(ElevateEndpointInfo)} is not valid.";
			_logger.LogWarning(outcome.Error);
			return outcome;
		}
		var proxyRequest = new ElevateProxyRequest {
			CameraId = CameraEndpointInfo2.CameraId,
			ElevateUsername = ElevateEndpointInfo.User,
			ElevatePassword = ElevateEndpointInfo.Password,
			MethodName = nameof(RemoveCameraFromElevate),
			SerializeAs = SerializationMethod.JsonTypeSpecific
		};
		var response = await _gip.SendProxyRequest(proxyRequest);
		if (response.Error.IsValid()) {
			_logger.LogWarning(response.Error!);
			return default;
		}
		return _utilities.FromJson<Outcome>(response.Result);
	}
}
