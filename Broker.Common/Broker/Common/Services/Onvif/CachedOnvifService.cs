/*
 * Wraps another IOnvifService and keeps the answers of its read-only queries in one process-wide
 * MemoryCache, while commands and queries for changing data pass straight through to the wrapped
 * service. Each cached method builds its key from its own member name, the endpoint info stored on
 * this wrapper and the wrapped service's TLS flag. The wrapper only learns the endpoint through
 * SetEndpointInfo and Reset, so those calls must go through it for the keys to follow the camera.
 * Several list queries also swap a result that fails IsValid for an empty array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif;

public class CachedOnvifService : BaseOnvifService, IOnvifService
{

    /// <summary>
    /// Static, so every instance shares the same entries; two wrappers pointed at the same endpoint
    /// with the same TLS flag read each other's cached results.
    /// </summary>
    private static readonly MemoryCache s_cache;
    
    private readonly ILogPipeService<CachedOnvifService> _logger;

    private readonly IOnvifService _onvifService;

    public CachedOnvifService(IOnvifService onvifService)
    {
        _logger = Broker.Common.Types.Utilities.CreateLogger<CachedOnvifService>();
        _onvifService = onvifService;
    }

    static CachedOnvifService()
    {
        s_cache = new MemoryCache("CachedOnvifService");
    }

    /// <summary>
    /// Both flags come from the wrapped service, not from this wrapper's own endpoint field.
    /// </summary>
    public override bool IsEndpointInfoSet => _onvifService.IsEndpointInfoSet;

    public override bool IsUsingTls => _onvifService.IsUsingTls;

    /// <summary>
    /// Rule changes, mask updates and camera movement are forwarded without caching, so each call
    /// reaches the device.
    /// </summary>
    public Task<bool> DeleteRule(string name) => _onvifService.DeleteRule(name);
    
    public Task<Outcome> EnableAudioAnalyticsModule() => _onvifService.EnableAudioAnalyticsModule();

    public Task<OnvifCredential> GetCredentials() => _onvifService.GetCredentials();

    /// <summary>
    /// The key is built from the caller's name, e.g. "GetFirmwareBase.&lt;endpoint text&gt;.True"
    /// over TLS. The policy sets no expiration and marks the entry NotRemovable, so memory pressure
    /// does not evict it.
    /// </summary>
    public Task<FirmwareBase> GetFirmwareBase() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetFirmwareBase, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<string> GetFirstRtspUri() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetFirstRtspUri, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    /// <summary>
    /// Not cached, unlike GetPelravelSupportedRules below, so each call fetches the current rules.
    /// </summary>
    public Task<IReadOnlyList<RuleInfo>> GetPelravelRules() => _onvifService.GetPelravelRules();

    public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
    {
        // The IsValid check runs on every call, including cache hits, so callers get an empty
        // array instead of a result that fails IsValid.
        var supportedRules = await s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetPelravelSupportedRules, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

        return supportedRules.IsValid() ? supportedRules : Array.Empty<RuleInfo>();
    }

    public async Task<IReadOnlyList<Preset>> GetPresets()
    {
        // No policy factory is passed here, so the entry uses whatever default GetOrCreateEx
        // applies rather than the NotRemovable policy used elsewhere.
        var presets = await s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetPresets);
        
        return presets.IsValid() ? presets : Array.Empty<Preset>();
    }
    
    public Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = default) => _onvifService.RelativeMoveFov(normalizedPoint, zoomValue);

    public async Task<IReadOnlyList<OnvifService>> GetServices()
    {
        // The local is named supportedRules but holds the service list. It goes through the same
        // IsValid fallback, giving an empty OnvifService array.
        var supportedRules = await s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetServices, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

        return supportedRules.IsValid() ? supportedRules : Array.Empty<OnvifService>();
    }

    public Task<Types.DynamicPrivacy.DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetRemovableDynamicObjectMaskOptions, static() => new CacheItemPolicy{ Priority = CacheItemPriority.NotRemovable }); 

    /// <summary>
    /// Only the mask options are cached; the masks themselves are fetched each time because
    /// UpdateDynamicObjectMask can change them.
    /// </summary>
    public Task<IReadOnlyList<Types.DynamicPrivacy.DynamicObjectMasks>> GetRemovableDynamicObjectMasks() => _onvifService.GetRemovableDynamicObjectMasks();

    public async Task<IReadOnlyList<RuleOption>> GetRuleOptions()
    {
        var ruleOptions = await s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetRuleOptions, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });
        
        return ruleOptions.IsValid() ? ruleOptions : Array.Empty<RuleOption>();
    }

    public Task<IReadOnlyList<RuleInfo>> GetRules() => _onvifService.GetRules();

    public Task<IObservable<byte[]>> GetSnapshots() => _onvifService.GetSnapshots();

    public Task<string> GetSnapshotUri() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetSnapshotUri, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public async Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
    {
        var supportedRules = await s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetSupportedRules, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

        return supportedRules.IsValid() ? supportedRules : Array.Empty<RuleInfo>();
    }

    public Task<Rect> GetUnityVideoSourceConfigurationBounds() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetUnityVideoSourceConfigurationBounds, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    /// <summary>
    /// Like GetPresets, this call passes no policy factory and takes the extension's default.
    /// </summary>
    public Task<Size> GetVideoSourceConfigurationBounds() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.GetVideoSourceConfigurationBounds);

    public Task<bool> GoToHomePosition() => _onvifService.GoToHomePosition();

    public Task<bool> GoToPreset(string presetToken) => _onvifService.GoToPreset(presetToken);

    /// <summary>
    /// Capability checks share one pattern. Each caches its answer under its own member name, so
    /// switching endpoint or TLS produces a new key instead of reusing the old answer.
    /// </summary>
    public Task<bool> HasAnalyticConfigSupport() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasAnalyticConfigSupport, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasAnnexSupport() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasAnnexSupport, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasDynamicPrivacyMaskSupport() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasDynamicPrivacyMaskSupport, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasPelravelAnalytics() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasPelravelAnalytics, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasWelneriaAnalytics() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasWelneriaAnalytics, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasPtz2Support() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasPtz2Support, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HasUnityAnalytics() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HasUnityAnalytics, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> HomePositionSupported() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.HomePositionSupported, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<Outcome> IsSpaceshipPano() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.IsSpaceshipPano, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task<bool> SupportsMoveAndTrack() => s_cache.GetOrCreateEx(CacheKey(), _onvifService.SupportsMoveAndTrack, static () => new CacheItemPolicy { Priority = CacheItemPriority.NotRemovable });

    public Task ExecuteMoveAndTrack(string objectId) => _onvifService.ExecuteMoveAndTrack(objectId);

    public Task Reset()
    {
        // Clearing the wrapper's endpoint first makes CacheKey return null from here on. Existing
        // entries stay in the shared cache under their old keys.
        EndpointInfo = default;

        return _onvifService.Reset();
    }

    public Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
    {
        // Stored before forwarding, so the cache keys use the new endpoint even if the wrapped
        // call returns false.
        EndpointInfo = info;

        return _onvifService.SetEndpointInfo(info);
    }

    public Task<bool> UpdateDynamicObjectMask(Types.DynamicPrivacy.NewDynamicObjectMask mask) => _onvifService.UpdateDynamicObjectMask(mask);
    
    public Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name) => _onvifService.UpdateRule(ruleInfo, name);

    /// <summary>
    /// CallerMemberName fills in the calling method's name, which keeps the keys of the different
    /// methods apart. With an endpoint that fails IsValid the key is null rather than a string.
    /// </summary>
    private string CacheKey([CallerMemberName] string name = null) => !EndpointInfo.IsValid() ? null : $"{name}.{EndpointInfo}.{IsUsingTls}";
}
