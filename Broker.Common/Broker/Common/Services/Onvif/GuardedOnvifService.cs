/*
 * Wraps another IOnvifService and forwards each call to it only while that service reports that
 * endpoint info is set. When it is not set, a guarded call logs a warning naming the method and
 * returns a completed task with a neutral value instead of calling the inner service. The neutral
 * value is false, null, an empty list, a default struct, FirmwareBase.Unknown, a failed Outcome
 * carrying the warning text, or a failing snapshot stream. The flag is read from the inner service
 * at each call, so a change made through SetEndpointInfo or Reset affects the very next call.
 * Reset, SetEndpointInfo and IsUsingTls are forwarded with no check.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif;

public class GuardedOnvifService : BaseOnvifService, IOnvifService
{
    /// <summary>
    /// The given service is the only target of all forwarding. The wrapper keeps no device state of
    /// its own, so its behaviour depends entirely on that instance.
    /// </summary>
    public GuardedOnvifService(IOnvifService onvifService)
    {
        _logger = Broker.Common.Types.Utilities.CreateLogger<GuardedOnvifService>();
        _onvifService = onvifService;
    }

    private readonly IOnvifService _onvifService;

    /// <summary>
    /// Receives one warning per blocked call. Each message uses nameof, so the logged method name
    /// stays correct after a rename.
    /// </summary>
    private readonly ILogPipeService<GuardedOnvifService> _logger;

    /// <summary>
    /// Not cached. Every guard below re-reads the inner flag, so there is no copy that can go
    /// stale.
    /// </summary>
    public override bool IsEndpointInfoSet => _onvifService.IsEndpointInfoSet;

    /// <summary>
    /// Forwarded directly, with no endpoint check, unlike the methods that follow.
    /// </summary>
    public override bool IsUsingTls => _onvifService.IsUsingTls;

    #region nongetters

    public Task<bool> DeleteRule(string name)
    {
        // Every guarded method follows this pattern. It tests the flag and, if unset, logs and
        // returns a neutral value without touching the inner service. Otherwise it returns the
        // inner task itself, without awaiting it, so that task's result or fault reaches the
        // caller unchanged.
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(DeleteRule)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.DeleteRule(name);
    }

    public Task<Outcome> EnableAudioAnalyticsModule()
    {
        if (!IsEndpointInfoSet)
        {
            // Methods that return an Outcome build one failed Outcome and log its Error. The
            // caller therefore receives exactly the text that was logged.
            var result = new Outcome(false, $"Attempted to {nameof(EnableAudioAnalyticsModule)}, endpoint not set");
            _logger.LogWarning(result.Error);
            return Task.FromResult(result);
        }

        return _onvifService.EnableAudioAnalyticsModule();
    }

    public Task<OnvifCredential> GetCredentials()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetCredentials)}, endpoint not set");
            // A null result is the only signal of the blocked path here; the warning goes only to
            // the log.
            return Task.FromResult<OnvifCredential>(null);
        }

        return _onvifService.GetCredentials();
    }

    #endregion nongetters

    #region getters

    public Task<FirmwareBase> GetFirmwareBase()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetFirmwareBase)}, endpoint not set");
            return Task.FromResult(FirmwareBase.Unknown);
        }

        return _onvifService.GetFirmwareBase();
    }

    public Task<string> GetFirstRtspUri()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetFirstRtspUri)}, endpoint not set");
            return Task.FromResult<string>(null);
        }

        return _onvifService.GetFirstRtspUri();
    }

    public Task<IReadOnlyList<RuleInfo>> GetPelravelRules()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetPelravelRules)}, endpoint not set");
            // The `as` cast gives Task.FromResult the interface type the signature needs. An array
            // always implements IReadOnlyList<T>, so this never produces null.
            return Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);
        }

        return _onvifService.GetPelravelRules();
    }

    public Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetPelravelSupportedRules)}, endpoint not set");
            return Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);
        }

        return _onvifService.GetPelravelSupportedRules();
    }

    public Task<Outcome> RelativeMoveFov(System.Windows.Point normalizedPoint, double zoomValue = 0)
    {
        if (!IsEndpointInfoSet)
        {
            var result = new Outcome(false, $"Attempted to {nameof(RelativeMoveFov)}, endpoint not set");
            _logger.LogWarning(result.Error);
            return Task.FromResult(result);
        }

        // The point and the zoom value (0 when omitted) are passed through unchanged. No range
        // check happens in this class.
        return _onvifService.RelativeMoveFov(normalizedPoint, zoomValue);
    }

    public Task<IReadOnlyList<Preset>> GetPresets()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetPresets)}, endpoint not set");
            return Task.FromResult(Array.Empty<Preset>() as IReadOnlyList<Preset>);
        }

        return _onvifService.GetPresets();
    }

    public Task<IReadOnlyList<OnvifService>> GetServices()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetServices)}, endpoint not set");
            return Task.FromResult(Array.Empty<OnvifService>() as IReadOnlyList<OnvifService>);
        }

        return _onvifService.GetServices();
    }

    public Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetRemovableDynamicObjectMaskOptions)}, endpoint not set");
            // Returns null, not an empty options object, so callers must check for it.
            return Task.FromResult<DynamicObjectMaskOptions>(null);
        }

        return _onvifService.GetRemovableDynamicObjectMaskOptions();
    }

    public Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetRemovableDynamicObjectMasks)}, endpoint not set");
            return Task.FromResult(Array.Empty<DynamicObjectMasks>() as IReadOnlyList<DynamicObjectMasks>);
        }

        return _onvifService.GetRemovableDynamicObjectMasks();
    }

    public Task<IReadOnlyList<RuleOption>> GetRuleOptions()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetRuleOptions)}, endpoint not set");
            return Task.FromResult(Array.Empty<RuleOption>() as IReadOnlyList<RuleOption>);
        }

        return _onvifService.GetRuleOptions();
    }

    public Task<IReadOnlyList<RuleInfo>> GetRules()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetRules)}, endpoint not set");
            return Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);
        }

        return _onvifService.GetRules();
    }

    public Task<IObservable<byte[]>> GetSnapshots()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetSnapshots)}, endpoint not set");
            // Unlike the other getters, which return an empty value, this returns a sequence that
            // fails. A subscriber gets OnError carrying the warning text instead of a silent
            // completion. The outer task itself still completes successfully; only the sequence
            // inside it errors.
            return Task.FromResult(Observable.Throw<byte[]>(new System.Exception($"Attempted to {nameof(GetSnapshots)}, endpoint not set")));
        }

        return _onvifService.GetSnapshots();
    }

    public Task<string> GetSnapshotUri()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetSnapshotUri)}, endpoint not set");
            return Task.FromResult<string>(null);
        }

        return _onvifService.GetSnapshotUri();
    }

    public Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetSupportedRules)}, endpoint not set");
            return Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);
        }

        return _onvifService.GetSupportedRules();
    }

    public Task<System.Windows.Rect> GetUnityVideoSourceConfigurationBounds()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetUnityVideoSourceConfigurationBounds)}, endpoint not set");
            // A default Rect has position (0,0) and zero width and height. This is not Rect.Empty,
            // whose size is negative infinity.
            return Task.FromResult(new System.Windows.Rect());
        }

        return _onvifService.GetUnityVideoSourceConfigurationBounds();
    }

    public Task<System.Windows.Size> GetVideoSourceConfigurationBounds()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GetVideoSourceConfigurationBounds)}, endpoint not set");
            // A default Size has a width and height of 0.
            return Task.FromResult(new System.Windows.Size());
        }

        return _onvifService.GetVideoSourceConfigurationBounds();
    }

    public Task<bool> GoToHomePosition()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GoToHomePosition)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.GoToHomePosition();
    }

    public Task<bool> GoToPreset(string presetToken)
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(GoToPreset)}, endpoint not set");
            // The preset token is discarded on this path, and no move is attempted.
            return Task.FromResult(false);
        }

        return _onvifService.GoToPreset(presetToken);
    }

    public Task<bool> HasAnalyticConfigSupport()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasAnalyticConfigSupport)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasAnalyticConfigSupport();
    }

    public Task<bool> HasAnnexSupport()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasAnnexSupport)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasAnnexSupport();
    }

    public Task<bool> HasDynamicPrivacyMaskSupport()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasDynamicPrivacyMaskSupport)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasDynamicPrivacyMaskSupport();
    }

    public Task<bool> HasPelravelAnalytics()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasPelravelAnalytics)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasPelravelAnalytics();
    }

    public Task<bool> HasWelneriaAnalytics()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasWelneriaAnalytics)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasWelneriaAnalytics();
    }

    public Task<bool> HasPtz2Support()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasPtz2Support)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasPtz2Support();
    }

    public Task<bool> HasUnityAnalytics()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HasUnityAnalytics)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HasUnityAnalytics();
    }

    public Task<bool> HomePositionSupported()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(HomePositionSupported)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.HomePositionSupported();
    }

    public Task<Outcome> IsSpaceshipPano()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(IsSpaceshipPano)}, endpoint not set");
            // This returns a parameterless Outcome, unlike the other Outcome methods here, which
            // build Outcome(false, message). No error text is attached, so the reason appears only
            // in the log.
            return Task.FromResult(new Outcome());
        }

        return _onvifService.IsSpaceshipPano();
    }

    public Task<bool> SupportsMoveAndTrack()
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(SupportsMoveAndTrack)}, endpoint not set");
            return Task.FromResult(false);
        }

        return _onvifService.SupportsMoveAndTrack();
    }

    public Task ExecuteMoveAndTrack(string objectId)
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(ExecuteMoveAndTrack)}, endpoint not set");
            // Returns a task that is already complete, so the caller's await finishes at once and
            // no tracking starts.
            return Task.CompletedTask;
        }

        return _onvifService.ExecuteMoveAndTrack(objectId);
    }

    #endregion getters

    /// <summary>
    /// Forwarded with no check, so the inner service can be reset whatever its endpoint state.
    /// </summary>
    public Task Reset() => _onvifService.Reset();

    /// <summary>
    /// This call must bypass the guard because it is the one that supplies endpoint info. A guard
    /// here would reject every attempt made while no endpoint is set.
    /// </summary>
    public Task<bool> SetEndpointInfo(OnvifEndpointInfo info) => _onvifService.SetEndpointInfo(info);

    public Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask)
    {
        if (!IsEndpointInfoSet)
        {
            _logger.LogWarning($"Attempted to {nameof(UpdateDynamicObjectMask)}, endpoint not set");
            return Task.FromResult(false);
        }

        // Reached only past the guard. When the endpoint is unset, the mask is dropped and false
        // is returned.
        return _onvifService.UpdateDynamicObjectMask(mask);
    }

    public Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name)
    {
        if (!IsEndpointInfoSet)
        {
            var result = new Outcome(false, $"Attempted to {nameof(UpdateRule)}, endpoint not set");
            _logger.LogWarning(result.Error);
            return Task.FromResult(result);
        }

        // Both the rule and the name go to the inner service as given. Any failure Outcome from
        // that path comes from the inner service, not from this wrapper.
        return _onvifService.UpdateRule(ruleInfo, name);
    }
}
