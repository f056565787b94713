/*
 * Wraps an inner IOnvifService so that nearly every call first awaits Locker.Lock, passing the id
 * that GetLockId returns for the current async flow. It then awaits the inner call and releases
 * the lock when the method ends. The Locker and the id both come from a MitmOnvifService, and
 * wrappers built on the same instance lock on the same Locker. GetSnapshots and the two endpoint
 * properties skip the lock and forward directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif
{
    /// <summary>
    /// Implements IOnvifService, so it can stand wherever the inner service is used, and derives
    /// from BaseOnvifService, overriding its two endpoint properties.
    /// </summary>
    public class LockedOnvifService : BaseOnvifService, IOnvifService
    {
        private readonly Locker _locker;
        private readonly ILogPipeService<LockedOnvifService> _logger;
        /// <summary>
        /// Supplies both the Locker and the per-flow id that every locked method passes to Lock.
        /// </summary>
        private readonly MitmOnvifService _mitmOnvifService;
        /// <summary>
        /// Receives every call once Lock has completed; results and exceptions come back unchanged.
        /// </summary>
        private readonly IOnvifService _onvifService;

        public LockedOnvifService(IOnvifService onvifService, MitmOnvifService mitmOnvifService = null)
        {
            _onvifService = onvifService;
            // With no MitmOnvifService given, a new one is built, so this wrapper locks on a
            // Locker no other wrapper holds; pass one shared instance to several wrappers to make
            // them lock on the same Locker.
            _mitmOnvifService = mitmOnvifService ?? new MitmOnvifService();
            _logger = Broker.Common.Types.Utilities.CreateLogger<LockedOnvifService>();
            _locker = _mitmOnvifService.Locker;
        }
      
        /// <summary>
        /// Forwarded without taking the lock, so these can be read while a locked call is running
        /// on the inner service.
        /// </summary>
        public override bool IsEndpointInfoSet => _onvifService.IsEndpointInfoSet;

        public override bool IsUsingTls => _onvifService.IsUsingTls;
        public async Task<bool> DeleteRule(string name)
        {
            // The using declaration keeps the lock until the method returns, which is after the
            // inner task completes, so the lock spans the whole inner operation; if that call
            // throws, disposal still releases it before the exception reaches the caller.
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.DeleteRule(name);
        }
        public async Task<Outcome> EnableAudioAnalyticsModule()
        {
            // GetLockId runs before Lock, and in a flow that already has an id it returns that id,
            // so if the inner service calls back into a wrapper built on the same
            // MitmOnvifService, the nested call passes the outer call's id.
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.EnableAudioAnalyticsModule();
        }
        public async Task<OnvifCredential> GetCredentials()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetCredentials();
        }
        public async Task<Broker.Common.Services.Onvif.Types.Primitives.FirmwareBase> GetFirmwareBase()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetFirmwareBase();
        }
        public async Task<string> GetFirstRtspUri()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetFirstRtspUri();
        }

        public async Task<IReadOnlyList<RuleInfo>> GetPelravelRules()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetPelravelRules();
        }
        public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetPelravelSupportedRules();
        }
        /// <summary>
        /// zoomValue defaults to 0 and is forwarded unchanged along with the normalized point; the
        /// move is issued only after Lock completes, so it is ordered with the other locked calls
        /// on this Locker.
        /// </summary>
        public async Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = 0d)
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.RelativeMoveFov(normalizedPoint, zoomValue);
        }
        public async Task<IReadOnlyList<Preset>> GetPresets()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetPresets();
        }
        public async Task<IReadOnlyList<OnvifService>> GetServices()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetServices();
        }
        public async Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetRemovableDynamicObjectMaskOptions();
        }
        public async Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetRemovableDynamicObjectMasks();
        }
        public async Task<IReadOnlyList<RuleOption>> GetRuleOptions()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetRuleOptions();
        }
        public async Task<IReadOnlyList<RuleInfo>> GetRules()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetRules();
        }

        /// <summary>
        /// Not async and not locked: the inner task is returned as is, so neither fetching the
        /// observable nor its later byte[] emissions happen under the lock.
        /// </summary>
        public Task<IObservable<byte[]>> GetSnapshots()
        {
            return _onvifService.GetSnapshots();
        }
        public async Task<string> GetSnapshotUri()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetSnapshotUri();
        }
        public async Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetSupportedRules();
        }

        public async Task<Rect> GetUnityVideoSourceConfigurationBounds()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetUnityVideoSourceConfigurationBounds();
        }
        public async Task<System.Windows.Size> GetVideoSourceConfigurationBounds()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GetVideoSourceConfigurationBounds();
        }
        public async Task<bool> GoToHomePosition()
        {
            // Naming the variable _ does not shorten its life: it is still disposed at the end of
            // the method, after the inner move finishes.
            using var _ = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GoToHomePosition();
        }
        public async Task<bool> GoToPreset(string presetToken)
        {
            using var _ = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.GoToPreset(presetToken);
        }
        public async Task<bool> HasAnalyticConfigSupport()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasAnalyticConfigSupport();
        }
        public async Task<bool> HasAnnexSupport()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasAnnexSupport();
        }
        public async Task<bool> HasDynamicPrivacyMaskSupport()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasDynamicPrivacyMaskSupport();
        }
        public async Task<bool> HasPelravelAnalytics()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasPelravelAnalytics();
        }
        public async Task<bool> HasWelneriaAnalytics()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasWelneriaAnalytics();
        }
        public async Task<bool> HasPtz2Support()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasPtz2Support();
        }
        public async Task<bool> HasUnityAnalytics()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HasUnityAnalytics();
        }
        public async Task<bool> HomePositionSupported()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.HomePositionSupported();
        }

        public async Task<Outcome> IsSpaceshipPano()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.IsSpaceshipPano();
        }
        public async Task<bool> SupportsMoveAndTrack()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.SupportsMoveAndTrack();
        }
        /// <summary>
        /// Returns no value; a failure in the inner call surfaces through the awaited task after
        /// the lock is released.
        /// </summary>
        public async Task ExecuteMoveAndTrack(string objectId)
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            await _onvifService.ExecuteMoveAndTrack(objectId);
        }
        public async Task Reset()
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            await _onvifService.Reset();
        }
        /// <summary>
        /// IsEndpointInfoSet and IsUsingTls are read without the lock, so a read made while this
        /// call runs is not ordered against it.
        /// </summary>
        public async Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.SetEndpointInfo(info);
        }
        
        public async Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask)
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.UpdateDynamicObjectMask(mask);
        }
        /// <summary>
        /// Both the rule and its name go through unchanged, and the inner Outcome is returned as
        /// is.
        /// </summary>
        public async Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name)
        {
            using var l = await _mitmOnvifService.Locker.Lock(_mitmOnvifService.GetLockId());
            return await _onvifService.UpdateRule(ruleInfo, name);
        }
    }
}
