/*
 * Forwards camera control and query calls to a remote proxy on behalf of one camera endpoint. Most
 * public methods follow the same path: build an OnvifProxyRequest with the camera Guid, the remote
 * method name, optional JSON parameters and XML result serialization, send it through _gip, and on
 * an error log a warning and return a fallback value; otherwise they deserialize the XML result.
 * The camera Guid comes from EndpointInfo.DeviceId, so SetEndpointInfo has to succeed before the
 * other calls can address a camera. CameraId and the TLS flag are cached lazily, and Reset clears
 * them together with EndpointInfo. GetSnapshots first asks the proxy for a snapshot URI and then
 * hands streaming over to the snapshot service.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Services.Onvif.Types.Snapshots;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Common.Types.Genetec;
using Broker.DaemonLib.Services.LogPipe;
using Broker.Genetec.Services.Gip;
using Size = System.Windows.Size;

namespace Broker.Genetec.Services.Onvif;

class GenetecOnvifService : BaseOnvifService, IOnvifService
{
    /// <summary>
    /// Transport for every remote call; each request names the remote method as a string, so
    /// renaming a method here does not rename it on the proxy side.
    /// </summary>
    private readonly IGipService                              _gip;
    private readonly ILogPipeService<GenetecOnvifService>     _logger;
    /// <summary>
    /// Used only by GetSnapshots, after the snapshot URI has been resolved through the proxy.
    /// </summary>
    private readonly ISnapshotService                         _snapshot;
    /// <summary>
    /// Serializes call parameters to JSON and turns the proxy's XML results back into typed values.
    /// </summary>
    private readonly IUtilitiesService                        _utilities;
    /// <summary>
    /// Cache for the Guid parsed from EndpointInfo.DeviceId; it stays default until a parse
    /// succeeds, and Reset returns it to default.
    /// </summary>
    private          Guid                                     _cameraId;
    /// <summary>
    /// Nullable so that "not asked yet" (null) differs from a cached false; only Reset returns it
    /// to null.
    /// </summary>
    private          bool?                                    _isUsingTls;

    public GenetecOnvifService(ILogPipeService<GenetecOnvifService> logger, IGipService gip,
                               IUtilitiesService utilities, ISnapshotService snapshot)
    {
        _gip       = gip;
        _logger    = logger;
        _snapshot  = snapshot;
        _utilities = utilities;
    }

    /// <summary>
    /// Reads the CameraId property rather than the field, so checking this can trigger the lazy
    /// parse of DeviceId.
    /// </summary>
    public bool IsCameraIdSet => CameraId.IsValid();

    public Guid CameraId
    {
        get
        {
            // Once a valid Guid has been cached it is returned without looking at EndpointInfo
            // again; SetEndpointInfo calls Reset before assigning a new endpoint, and that Reset
            // is what clears the cache.
            if (_cameraId.IsValid())
                return _cameraId;

            // A failed parse stores default, so the next read tries again; for example, a DeviceId
            // of "cam-7" yields default on every read and IsCameraIdSet stays false.
            _cameraId = Guid.TryParse(EndpointInfo.DeviceId, out var cameraId) ? cameraId : default;

            return _cameraId;
        }
    }

    public override bool IsEndpointInfoSet => EndpointInfo.IsValid();

    /// <summary>
    /// Falls back to the base implementation while no endpoint is set, so logging the service never
    /// formats an empty endpoint.
    /// </summary>
    public override string  ToString()   => IsEndpointInfoSet ? EndpointInfo.ToString() : base.ToString()!;

    /// <summary>
    /// On the first read this blocks the calling thread on a full GetCredentials round trip; later
    /// reads use the cached value until Reset.
    /// </summary>
    public override bool IsUsingTls
    {
        get
        {
            if (_isUsingTls.HasValue)
                return _isUsingTls.Value;

            // RunSync waits synchronously on the async call, because a property getter cannot
            // await.
            OnvifCredential? cred = TskExtensions.RunSync<OnvifCredential>(GetCredentials);

            // Any missing link (failed call, null credential, null endpoint info) becomes false,
            // and that false is cached as well, so a transient failure keeps reporting no TLS
            // until Reset runs.
            _isUsingTls = cred?.EndpointInfo?.TlsEnabled ?? false;

            return _isUsingTls.GetValueOrDefault();
        }
    }

    /// <summary>
    /// Returns null when the proxy reports an error; otherwise it returns whatever the XML
    /// deserializes to.
    /// </summary>
    public async Task<OnvifCredential?> GetCredentials()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     =  "GetCredentials",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return null;
        }

        OnvifCredential? value = _utilities.FromXml<OnvifCredential>(response.Result);

        return value;
    }

    /// <summary>
    /// The rule name is sent as the only JSON parameter; false covers both a transport error and a
    /// remote refusal.
    /// </summary>
    public async Task<bool> DeleteRule(string name)
    {
        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "DeleteRule",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(name),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        return success;
    }

    /// <summary>
    /// Starts from a default Outcome so a transport error can be returned in its Error field; on
    /// success the whole Outcome is replaced by the deserialized one, so any error then comes from
    /// the remote side.
    /// </summary>
    public async Task<Outcome> EnableAudioAnalyticsModule()
    {
        var outcome = default(Outcome);

        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     =  "EnableAudioAnalyticsModule",
            SerializeAs     = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            outcome.Error = response.Error;

            _logger.LogWarning(outcome.Error);

            return outcome;
        }

        outcome = _utilities.FromXml<Outcome>(response.Result);

        return outcome;
    }

    /// <summary>
    /// Returns default on error, so a caller cannot tell a failed call from a firmware value that
    /// deserialized to default.
    /// </summary>
    public async Task<FirmwareBase> GetFirmwareBase()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetFirmwareBase",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return default;
        }

        var firmware = _utilities.FromXml<FirmwareBase>(response.Result);

        return firmware;
    }

    /// <summary>
    /// Null signals a transport error; the URI text is passed through exactly as deserialized.
    /// </summary>
    public async Task<string?> GetFirstRtspUri()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetFirstRtspUri",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return null;
        }

        var uri = _utilities.FromXml<string>(response.Result);

        return uri;
    }

    /// <summary>
    /// Returns an empty list on error, and the ?? also replaces a null deserialization result, so
    /// callers never receive null here.
    /// </summary>
    public async Task<IReadOnlyList<RuleInfo>> GetPelravelRules()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetPelravelRules",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<RuleInfo>();
        }

        // Same null-to-empty guard that the other list-returning methods use.
        RuleInfo[] info = _utilities.FromXml<RuleInfo[]>(response.Result) ?? Array.Empty<RuleInfo>();

        return info;
    }

    /// <summary>
    /// Same error and empty-list handling as GetPelravelRules, but for a different remote method
    /// name.
    /// </summary>
    public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetPelravelSupportedRules",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<RuleInfo>();
        }

        RuleInfo[] info = _utilities.FromXml<RuleInfo[]>(response.Result) ?? Array.Empty<RuleInfo>();

        return info;
    }

    /// <summary>
    /// An empty list means either a failed call or a camera that reports no presets; the two cases
    /// are not distinguished.
    /// </summary>
    public async Task<IReadOnlyList<Preset>> GetPresets()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetPresets",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<Preset>();
        }

        Preset[] presets = _utilities.FromXml<Preset[]>(response.Result) ?? Array.Empty<Preset>();

        return presets;
    }

    /// <summary>
    /// The point and the zoom value are serialized together as one parameter set; omitting
    /// zoomValue sends 0.
    /// </summary>
    public async Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = 0)
    {
        var outcome = default(Outcome);

        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "RelativeMoveFov",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(normalizedPoint, zoomValue),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            outcome.Error = response.Error;

            _logger.LogWarning(outcome.Error);

            return outcome;
        }

        outcome = _utilities.FromXml<Outcome>(response.Result);

        return outcome;
    }

    /// <summary>
    /// Empty on error or on a null result, never null.
    /// </summary>
    public async Task<IReadOnlyList<OnvifService>> GetServices()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetServices",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<OnvifService>();
        }

        OnvifService[] services = _utilities.FromXml<OnvifService[]>(response.Result) ?? Array.Empty<OnvifService>();

        return services;
    }

    /// <summary>
    /// Returns null on error; the options object itself is not otherwise checked.
    /// </summary>
    public async Task<DynamicObjectMaskOptions?> GetRemovableDynamicObjectMaskOptions()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetRemovableDynamicObjectMaskOptions",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return null;
        }

        var options = _utilities.FromXml<DynamicObjectMaskOptions>(response.Result);

        return options;
    }

    /// <summary>
    /// Masks come back as an array; an error or a null result yields an empty list.
    /// </summary>
    public async Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetRemovableDynamicObjectMasks",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<DynamicObjectMasks>();
        }

        DynamicObjectMasks[] masks = _utilities.FromXml<DynamicObjectMasks[]>(response.Result) ?? Array.Empty<DynamicObjectMasks>();

        return masks;
    }

    /// <summary>
    /// Same list contract as the other getters: an empty list on error or on a null result.
    /// </summary>
    public async Task<IReadOnlyList<RuleOption>> GetRuleOptions()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetRuleOptions",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<RuleOption>();
        }

        RuleOption[] options = _utilities.FromXml<RuleOption[]>(response.Result) ?? Array.Empty<RuleOption>();

        return options;
    }

    /// <summary>
    /// Returns the rules currently reported by the proxy, or an empty list on error.
    /// </summary>
    public async Task<IReadOnlyList<RuleInfo>> GetRules()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetRules",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<RuleInfo>();
        }

        RuleInfo[] info = _utilities.FromXml<RuleInfo[]>(response.Result) ?? Array.Empty<RuleInfo>();

        return info;
    }

    /// <summary>
    /// Two steps: the URI lookup goes through the proxy, and the streaming goes through the
    /// snapshot service using the current EndpointInfo.
    /// </summary>
    public async Task<IObservable<byte[]>> GetSnapshots()
    {
        string? uri = await GetSnapshotUri();

        // Without a usable URI the caller gets Observable.Empty, which completes immediately
        // without emitting, instead of null or an exception.
        if (!uri.IsValid())
            return Observable.Empty<byte[]>();

        // The null-forgiving operator is backed by the IsValid check just above.
        return _snapshot.GetSnapshots(EndpointInfo, uri!);
    }

    /// <summary>
    /// Null signals a transport error; GetSnapshots relies on this to decide whether to start
    /// streaming.
    /// </summary>
    public async Task<string?> GetSnapshotUri()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     ="GetSnapshotUri",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return null;
        }

        var uri = _utilities.FromXml<string>(response.Result);

        return uri;
    }

    /// <summary>
    /// Here the null guard is applied at the return rather than at the assignment; the result is
    /// the same, an empty list for a null deserialization.
    /// </summary>
    public async Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetSupportedRules",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return Array.Empty<RuleInfo>();
        }

        RuleInfo[]? rules = _utilities.FromXml<RuleInfo[]>(response.Result);

        return rules ?? Array.Empty<RuleInfo>();
    }

    /// <summary>
    /// On error this returns default(Rect), which has zero position and size and is not the same
    /// value as Rect.Empty.
    /// </summary>
    public async Task<Rect> GetUnityVideoSourceConfigurationBounds()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetUnityVideoSourceConfigurationBounds",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return default;
        }

        var rect = _utilities.FromXml<Rect>(response.Result);

        return rect;
    }

    /// <summary>
    /// On error this returns a 0 by 0 Size, which callers cannot tell apart from a reported zero
    /// size.
    /// </summary>
    public async Task<Size> GetVideoSourceConfigurationBounds()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GetVideoSourceConfigurationBounds",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return default;
        }

        var size = _utilities.FromXml<Size>(response.Result);

        return size;
    }

    /// <summary>
    /// Takes no parameters; false means either an error or a remote result of false.
    /// </summary>
    public async Task<bool> GoToHomePosition()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "GoToHomePosition",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        return success;
    }

    /// <summary>
    /// The preset token is sent as the only JSON parameter, and its value is not checked before
    /// sending.
    /// </summary>
    public async Task<bool> GoToPreset(string presetToken)
    {
        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "GoToPreset",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(presetToken),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        return success;
    }

    /// <summary>
    /// The capability checks from here on all map a transport error to false, so "call failed"
    /// reads the same as "not supported".
    /// </summary>
    public async Task<bool> HasAnalyticConfigSupport()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasAnalyticConfigSupport",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error capability check as HasAnalyticConfigSupport.
    /// </summary>
    public async Task<bool> HasAnnexSupport()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasAnnexSupport",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error capability check, for the dynamic privacy mask method.
    /// </summary>
    public async Task<bool> HasDynamicPrivacyMaskSupport()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasDynamicPrivacyMaskSupport",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error pattern; only the remote method name differs.
    /// </summary>
    public async Task<bool> HasPelravelAnalytics()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasPelravelAnalytics",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error pattern; only the remote method name differs.
    /// </summary>
    public async Task<bool> HasWelneriaAnalytics()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasWelneriaAnalytics",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error pattern; only the remote method name differs.
    /// </summary>
    public async Task<bool> HasPtz2Support()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasPtz2Support",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Same false-on-error pattern; only the remote method name differs.
    /// </summary>
    public async Task<bool> HasUnityAnalytics()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HasUnityAnalytics",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool supported = _utilities.FromXml<bool>(response.Result);

        return supported;
    }

    /// <summary>
    /// Worth calling before GoToHomePosition, since both map errors to false and so cannot tell a
    /// failure apart from a refusal.
    /// </summary>
    public async Task<bool> HomePositionSupported()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "HomePositionSupported",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool result = _utilities.FromXml<bool>(response.Result);

        return result;
    }

    /// <summary>
    /// Returns an Outcome rather than a bool, so a transport error arrives in Outcome.Error instead
    /// of being lost in a false.
    /// </summary>
    public async Task<Outcome> IsSpaceshipPano()
    {
        var outcome = default(Outcome);

        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "IsSpaceshipPano",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            outcome.Error = response.Error;

            _logger.LogWarning(outcome.Error);

            return outcome;
        }

        outcome = _utilities.FromXml<Outcome>(response.Result);

        return outcome;
    }

    /// <summary>
    /// Same false-on-error contract as the capability checks above.
    /// </summary>
    public async Task<bool> SupportsMoveAndTrack()
    {
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     = "SupportsMoveAndTrack",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        return success;
    }

    /// <summary>
    /// Returns nothing: the response Result is never read, and errors are only logged, so a caller
    /// cannot see whether the command took effect.
    /// </summary>
    public async Task ExecuteMoveAndTrack(string objectId)
    {
        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "ExecuteMoveAndTrack",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(objectId),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
            _logger.LogWarning(response.Error);
    }

    /// <summary>
    /// Sequence: skip if unchanged, clear old state, assign the new endpoint, derive CameraId from
    /// DeviceId, then confirm remotely; every failure path calls Reset, so on false the service is
    /// left with no endpoint.
    /// </summary>
    public async Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
    {
        // Early success with no network call when the same valid endpoint is set again; for
        // example, calling twice with equal info sends only one remote SetEndpointInfo.
        if (info.IsValid() && info == EndpointInfo)
            return true;

        // Clears the cached CameraId and TLS flag so that values parsed for the previous endpoint
        // cannot carry over to the new one.
        await Reset();

        EndpointInfo = info;

        // This reads CameraId, which parses the new DeviceId; a DeviceId that is not a Guid ends
        // here without any remote call.
        if (!IsCameraIdSet)
        {
            // Undoes the assignment above so IsEndpointInfoSet does not report an endpoint that
            // has no usable camera id.
            await Reset();

            _logger.LogDebug("Attempted to SetEndpointInfo, DeviceId not set");

            return false;
        }

        // Only the camera id is sent; the endpoint details themselves are not serialized into this
        // request.
        var request = new OnvifProxyRequest
        {
            CameraId       = CameraId,
            MethodName     =  "SetEndpointInfo",
            SerializeAs    = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            await Reset();

            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        // A remote false is treated like an error: local state is cleared so that later calls fail
        // fast on an invalid CameraId.
        if (!success)
            await Reset();

        return success;
    }

    /// <summary>
    /// The mask object is serialized to JSON as the only parameter; false covers both an error and
    /// a remote refusal.
    /// </summary>
    public async Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask)
    {
        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "UpdateDynamicObjectMask",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(mask),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            _logger.LogWarning(response.Error);

            return false;
        }

        bool success = _utilities.FromXml<bool>(response.Result);

        return success;
    }

    /// <summary>
    /// The rule and its name are serialized together as one parameter set; the Outcome handling
    /// follows the same pattern as EnableAudioAnalyticsModule.
    /// </summary>
    public async Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name)
    {
        var outcome = default(Outcome);

        var request = new OnvifProxyRequest
        {
            CameraId         = CameraId,
            MethodName       = "UpdateRule",
            MethodParamsJson = _utilities.ToJsonTypeSpecific(ruleInfo, name),
            SerializeAs      = SerializationMethod.Xml
        };

        ProxyResponse response = await _gip.SendProxyRequest(request);

        if (response.Error.IsValid())
        {
            outcome.Error = response.Error;

            _logger.LogWarning(outcome.Error);

            return outcome;
        }

        outcome = _utilities.FromXml<Outcome>(response.Result);

        return outcome;
    }

    /// <summary>
    /// Completes synchronously; afterwards IsEndpointInfoSet is driven by the cleared EndpointInfo
    /// and the next CameraId read re-parses from it, and IsUsingTls queries credentials again.
    /// </summary>
    public Task Reset()
    {
        EndpointInfo = default;

        _isUsingTls = default;
        _cameraId   = default;

        return Task.CompletedTask;
    }
}
