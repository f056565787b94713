/*
 * Provides an IOnvifService that talks to no device. Every method returns an already completed
 * task holding a fixed neutral value: false, null, an empty list, a default struct,
 * FirmwareBase.Unknown or a new Outcome. Nothing is stored between calls, so repeated calls always
 * give the same answers. Since IsEndpointInfoSet is always false, any code that tests that flag
 * treats this instance as having no endpoint.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;

namespace Broker.Common.Services.Onvif;

// Placeholer

internal class DummyOnvifService : BaseOnvifService, IOnvifService
{
    /// <summary>
    /// Always false. A GuardedOnvifService wrapped around this instance therefore takes its warning
    /// path on each guarded call and never reaches these methods.
    /// </summary>
    public override bool IsEndpointInfoSet => false;

    #region nongetters

    public Task<bool> DeleteRule(string name) => Task.FromResult(false);

    public Task<Outcome> EnableAudioAnalyticsModule() => Task.FromResult(new Outcome());

    /// <summary>
    /// Returns null rather than an empty credential object, so callers need a null check.
    /// </summary>
    public Task<OnvifCredential> GetCredentials() => Task.FromResult<OnvifCredential>(null);

    #endregion nongetters

    #region getters

    public Task<FirmwareBase> GetFirmwareBase() => Task.FromResult(FirmwareBase.Unknown);

    /// <summary>
    /// Returns null, not an empty string, when there is no stream address.
    /// </summary>
    public Task<string> GetFirstRtspUri() => Task.FromResult<string>(null);

    /// <summary>
    /// The `as` cast types the empty array as IReadOnlyList&lt;T&gt; so Task.FromResult matches the
    /// signature. Arrays implement that interface, so the cast cannot yield null.
    /// </summary>
    public Task<IReadOnlyList<RuleInfo>> GetPelravelRules() => Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);

    public Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules() => Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);

    /// <summary>
    /// Both arguments are ignored and no movement is sent. The result is whatever Outcome's
    /// parameterless constructor produces.
    /// </summary>
    public Task<Outcome> RelativeMoveFov(System.Windows.Point normalizedPoint, double zoomValue = 0) => Task.FromResult(new Outcome());

    public Task<IReadOnlyList<Preset>> GetPresets() => Task.FromResult(Array.Empty<Preset>() as IReadOnlyList<Preset>);

    public Task<IReadOnlyList<OnvifService>> GetServices() => Task.FromResult(Array.Empty<OnvifService>() as IReadOnlyList<OnvifService>);

    public Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions() => Task.FromResult<DynamicObjectMaskOptions>(null);

    public Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks() => Task.FromResult(Array.Empty<DynamicObjectMasks>() as IReadOnlyList<DynamicObjectMasks>);

    public Task<IReadOnlyList<RuleOption>> GetRuleOptions() => Task.FromResult(Array.Empty<RuleOption>() as IReadOnlyList<RuleOption>);

    public Task<IReadOnlyList<RuleInfo>> GetRules() => Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);

    /// <summary>
    /// Observable.Empty completes at once with no items, so a subscriber sees OnCompleted and never
    /// OnError.
    /// </summary>
    public Task<IObservable<byte[]>> GetSnapshots() => Task.FromResult(Observable.Empty<byte[]>());

    public Task<string> GetSnapshotUri() => Task.FromResult<string>(null);

    public Task<IReadOnlyList<RuleInfo>> GetSupportedRules() => Task.FromResult(Array.Empty<RuleInfo>() as IReadOnlyList<RuleInfo>);

    /// <summary>
    /// A default Rect has position (0,0) and zero width and height.
    /// </summary>
    public Task<System.Windows.Rect> GetUnityVideoSourceConfigurationBounds() => Task.FromResult(new System.Windows.Rect());

    public Task<System.Windows.Size> GetVideoSourceConfigurationBounds() => Task.FromResult(new System.Windows.Size());

    public Task<bool> GoToHomePosition() => Task.FromResult(false);

    public Task<bool> GoToPreset(string presetToken) => Task.FromResult(false);

    public Task<bool> HasAnalyticConfigSupport() => Task.FromResult(false);

    public Task<bool> HasAnnexSupport() => Task.FromResult(false);

    public Task<bool> HasDynamicPrivacyMaskSupport() => Task.FromResult(false);

    public Task<bool> HasPelravelAnalytics() => Task.FromResult(false);

    public Task<bool> HasWelneriaAnalytics() => Task.FromResult(false);

    public Task<bool> HasPtz2Support() => Task.FromResult(false);

    public Task<bool> HasUnityAnalytics() => Task.FromResult(false);

    public Task<Outcome> IsSpaceshipPano() => Task.FromResult(new Outcome());

    public Task<bool> HomePositionSupported() => Task.FromResult(false);

    public Task<bool> SupportsMoveAndTrack() => Task.FromResult(false);

    public Task ExecuteMoveAndTrack(string objectId) => Task.CompletedTask;

    /// <summary>
    /// Stores nothing and returns false, so IsEndpointInfoSet stays false after any call.
    /// </summary>
    public Task<bool> SetEndpointInfo(OnvifEndpointInfo info) => Task.FromResult(false);

    public Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask) => Task.FromResult(false);

    public Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name) => Task.FromResult(new Outcome());

    #endregion getters
    
    /// <summary>
    /// There is no state to clear, so this returns an already completed task.
    /// </summary>
    public Task Reset() => Task.CompletedTask;
}
