/*
 * Declares the asynchronous operations used against one ONVIF device endpoint: capability probes,
 * analytics rule listing and editing, presets and home position, snapshot and RTSP URIs, dynamic
 * privacy masks, and field-of-view moves. The two properties report endpoint state without
 * awaiting. Most capability checks return Task<bool>. UpdateRule, EnableAudioAnalyticsModule,
 * RelativeMoveFov and IsSpaceshipPano return an Outcome rather than a bare bool.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;

namespace Broker.Common.Services.Onvif {
    public interface IOnvifService {
        bool IsEndpointInfoSet { get; }

        bool IsUsingTls { get; }

        Task Reset();

        Task<OnvifCredential> GetCredentials();

        Task<FirmwareBase> GetFirmwareBase();

        Task<bool> HasAnnexSupport();
        Task<bool> HasPelravelAnalytics();
        Task<bool> HasWelneriaAnalytics();
        Task<bool> HasUnityAnalytics();

        Task<bool> SetEndpointInfo(OnvifEndpointInfo info);

        Task<IReadOnlyList<RuleInfo>> GetSupportedRules();
        Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules();

        Task<IReadOnlyList<RuleInfo>> GetRules();

        Task<IReadOnlyList<RuleOption>> GetRuleOptions();

        Task<IReadOnlyList<RuleInfo>> GetPelravelRules();

        Task<string> GetSnapshotUri();

        /// <summary>
        /// Returns only a Size, whereas the Unity variant returns a Rect that also carries an
        /// origin.
        /// </summary>
        Task<System.Windows.Size> GetVideoSourceConfigurationBounds();

        Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name);

        Task<bool> DeleteRule(string name);

        Task<string> GetFirstRtspUri();

        Task<System.Windows.Rect > GetUnityVideoSourceConfigurationBounds();

        Task<IReadOnlyList<Preset >> GetPresets();

        Task<bool> HasPtz2Support();

        Task<bool> GoToPreset(string presetToken);

        /// <summary>
        /// Awaiting yields an IObservable, so each snapshot arrives as a byte array to whoever
        /// subscribes to it.
        /// </summary>
        Task<System.IObservable<byte[]>> GetSnapshots();

        Task<bool> HomePositionSupported();

        Task<bool> GoToHomePosition();

        Task<bool> HasDynamicPrivacyMaskSupport();

        Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks();
        Task<bool> HasAnalyticConfigSupport();

        Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask);

        Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions();

        Task<Outcome> EnableAudioAnalyticsModule();

        string ToString();
        Task<IReadOnlyList<Types.OnvifService>> GetServices();

        /// <summary>
        ///     Issues a relative move of the FOV. Note that the pano may or may not support this action, so we use an Outcome
        ///     to convey success or failure.
        /// </summary>
        Task<Outcome> RelativeMoveFov(System.Windows.Point normalizedPoint, double zoomValue = 0.0);

        Task<bool> SupportsMoveAndTrack();

        /// <summary>
        /// Returns a plain Task, so unlike SupportsMoveAndTrack it reports nothing beyond
        /// completion or an exception.
        /// </summary>
        Task ExecuteMoveAndTrack(string objectId);

        Task<Outcome> IsSpaceshipPano();
    }
}
