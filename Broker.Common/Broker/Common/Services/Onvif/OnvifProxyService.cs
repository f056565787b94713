/*
 * Routes every ONVIF call to one of two backends, a "direct" one and a "custom" one, each resolved
 * by name and wrapped in cached, guarded and locked layers. SetEndpointInfo picks the backend and
 * stores it in _onvifImpl. Custom is tried first, and when its credentials let the direct backend
 * reach the camera, direct is used and a background loop renews those credentials before they
 * expire. Otherwise custom serves the calls, or direct is used alone at the original endpoint.
 * While no backend is chosen, each forwarded call goes to OnvifImplNull with a per-method fallback
 * value. Reset clears the choice, both backends, the loop and the stored expiry.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Onvif {
	internal class OnvifProxyService : MitmOnvifService, IOnvifService {
		private readonly IOnvifService _custom;
		private readonly IOnvifService _direct;
		private readonly ILogPipeService<OnvifProxyService> _logger;
		/// <summary>
		/// Runs OnUpdateDirectCreds, and is started only when the direct backend uses credentials
		/// taken from the custom backend.
		/// </summary>
		private readonly BgTask _updateDirectCreds;
		private readonly IUtilitiesService _utilities;
		/// <summary>
		/// UTC expiry of the credentials that the direct backend got from the custom backend. It is
		/// written only by TrySetDirectCredsWithCustomCreds, cleared by Reset and polled by the
		/// renewal loop.
		/// </summary>
		private DateTimeOffset? _directCredsExpiration;

		/// <summary>
		/// Null until SetEndpointInfo succeeds and again after Reset; while it is null the two
		/// properties below report false.
		/// </summary>
		private IOnvifService _onvifImpl;
		public OnvifProxyService(ILogPipeService<OnvifProxyService> logger, IUtilitiesService utilities) {
			this._logger = logger;
			this._utilities = utilities;
			this._updateDirectCreds = new BgTask();

			var directOnvifService = Broker.Common.Types.Utilities.Resolve<IOnvifService>(Types.Const.DirectOnvifService);
			// Caching is innermost and locking outermost; the locking layer also receives this
			// proxy.
			IOnvifService direct = new LockedOnvifService(new GuardedOnvifService(new CachedOnvifService(directOnvifService)), this);
			this._direct = direct;

			var customOnvifService = Broker.Common.Types.Utilities.Resolve<IOnvifService>(Types.Const.CustomOnvifService);
			IOnvifService custom = new LockedOnvifService(new GuardedOnvifService(new CachedOnvifService(customOnvifService)), this);
			this._custom = custom;
		}

		public override bool IsEndpointInfoSet => this._onvifImpl?.IsEndpointInfoSet ?? false;

		public override bool IsUsingTls => this._onvifImpl?.IsUsingTls ?? false;

		public override string ToString() {
			return this.EndpointInfo.IsValid() ? this.EndpointInfo.ToString() : base.ToString();
		}

		public Task<bool> DeleteRule(string name) {
			return this._onvifImpl?.DeleteRule(name) ?? this.OnvifImplNull<bool>(false);
		}

		public async Task<OnvifCredential> GetCredentials() {
			// With no backend chosen, the fallback value here is null.
			OnvifCredential creds = await (this._onvifImpl?.GetCredentials() ?? this.OnvifImplNull<OnvifCredential>(null));
			// Credentials that are valid but have no valid expiry take the one recorded for the
			// direct backend. For example, an unset Expiration with a stored expiry of 10:00 UTC
			// is returned as 10:00.
			if (creds.IsValid()
				&& !creds.Expiration.IsValid()
				&& this._directCredsExpiration is { } d
				&& d != default
			) {
				creds.Expiration = this._directCredsExpiration.Value.UtcDateTime;
			}
			return creds;
		}

		public Task<Outcome> EnableAudioAnalyticsModule() {
			return this._onvifImpl?.EnableAudioAnalyticsModule() ?? this.OnvifImplNull<Outcome>(default);
		}

		public Task<FirmwareBase> GetFirmwareBase() {
			return this._onvifImpl?.GetFirmwareBase() ?? this.OnvifImplNull<FirmwareBase>(FirmwareBase.Unknown);
		}

		public Task<string> GetFirstRtspUri() {
			return this._onvifImpl?.GetFirstRtspUri() ?? this.OnvifImplNull<string>(null);
		}

		public Task<IReadOnlyList<RuleInfo>> GetPelravelRules() {
			return this._onvifImpl?.GetPelravelRules() ?? this.OnvifImplNull<IReadOnlyList<RuleInfo>>(Array.Empty<RuleInfo>());
		}

		public Task<IReadOnlyList<OnvifService>> GetServices() {
			return this._onvifImpl?.GetServices() ?? this.OnvifImplNull<IReadOnlyList<OnvifService>>(Array.Empty<OnvifService>());
		}

		public Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules() {
			return this._onvifImpl?.GetPelravelSupportedRules() ?? this.OnvifImplNull<IReadOnlyList<RuleInfo>>(Array.Empty<RuleInfo>());
		}

		public Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = 0) {
			return this._onvifImpl?.RelativeMoveFov(normalizedPoint, zoomValue) ?? this.OnvifImplNull<Outcome>(default);
		}

		public Task<IReadOnlyList<Preset>> GetPresets() {
			return this._onvifImpl?.GetPresets() ?? this.OnvifImplNull<IReadOnlyList<Preset>>(Array.Empty<Preset>());
		}

		public Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions() {
			return this._onvifImpl?.GetRemovableDynamicObjectMaskOptions() ?? this.OnvifImplNull<DynamicObjectMaskOptions>(null);
		}

		public Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks() {
			return this._onvifImpl?.GetRemovableDynamicObjectMasks() ?? this.OnvifImplNull<IReadOnlyList<DynamicObjectMasks>>(Array.Empty<DynamicObjectMasks>());
		}

		public Task<IReadOnlyList<RuleOption>> GetRuleOptions() {
			return this._onvifImpl?.GetRuleOptions() ?? this.OnvifImplNull<IReadOnlyList<RuleOption>>(Array.Empty<RuleOption>());
		}

		public Task<IReadOnlyList<RuleInfo>> GetRules() {
			return this._onvifImpl?.GetRules() ?? this.OnvifImplNull<IReadOnlyList<RuleInfo>>(Array.Empty<RuleInfo>());
		}

		public Task<IObservable<byte[]>> GetSnapshots() {
			return this._onvifImpl?.GetSnapshots() ?? this.OnvifImplNull<IObservable<byte[]>>(Observable.Empty<byte[]>());
		}

		public Task<string> GetSnapshotUri() {
			return this._onvifImpl?.GetSnapshotUri() ?? this.OnvifImplNull<string>(null);
		}

		public Task<IReadOnlyList<RuleInfo>> GetSupportedRules() {
			return this._onvifImpl?.GetSupportedRules() ?? this.OnvifImplNull<IReadOnlyList<RuleInfo>>(Array.Empty<RuleInfo>());
		}

		public Task<Rect> GetUnityVideoSourceConfigurationBounds() {
			return this._onvifImpl?.GetUnityVideoSourceConfigurationBounds() ?? this.OnvifImplNull<Rect>(default);
		}

		public Task<Size> GetVideoSourceConfigurationBounds() {
			return this._onvifImpl?.GetVideoSourceConfigurationBounds() ?? this.OnvifImplNull<Size>(default);
		}

		public Task<bool> GoToHomePosition() {
			return this._onvifImpl?.GoToHomePosition() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> GoToPreset(string presetToken) {
			return this._onvifImpl?.GoToPreset(presetToken) ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasAnalyticConfigSupport() {
			return this._onvifImpl?.HasAnalyticConfigSupport() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasAnnexSupport() {
			return this._onvifImpl?.HasAnnexSupport() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasDynamicPrivacyMaskSupport() {
			return this._onvifImpl?.HasDynamicPrivacyMaskSupport() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasPelravelAnalytics() {
			return this._onvifImpl?.HasPelravelAnalytics() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasWelneriaAnalytics() {
			return this._onvifImpl?.HasWelneriaAnalytics() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasPtz2Support() {
			return this._onvifImpl?.HasPtz2Support() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HasUnityAnalytics() {
			return this._onvifImpl?.HasUnityAnalytics() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<bool> HomePositionSupported() {
			return this._onvifImpl?.HomePositionSupported() ?? this.OnvifImplNull<bool>(false);
		}

		public Task<Outcome> IsSpaceshipPano() {
			return this._onvifImpl?.IsSpaceshipPano() ?? this.OnvifImplNull<Outcome>(default);
		}

		public Task<bool> SupportsMoveAndTrack() {
			return this._onvifImpl?.SupportsMoveAndTrack() ?? this.OnvifImplNull<bool>(false);
		}

		public Task ExecuteMoveAndTrack(string objectId) {
			return this._onvifImpl?.ExecuteMoveAndTrack(objectId) ?? this.OnvifImplNull<Task>(default);
		}

		public async Task<bool> SetEndpointInfo(OnvifEndpointInfo info) {
			// The lock is held for the whole switch, so calls that take the same lock wait until a
			// backend is settled.
			using var _ = await this.Locker.Lock(this.GetLockId(false));
			// Re-sending the current valid endpoint keeps the chosen backend and any running
			// renewal loop.
			if (info.IsValid() && info == this.EndpointInfo) { return true; }
			// Reset runs before the assignment because it also sets EndpointInfo back to default.
			await this.Reset();
			this.EndpointInfo = info;
			// An invalid endpoint leaves the proxy in its reset state and reports failure.
			if (!this.EndpointInfo.IsValid()) { return false; }

			if (await this._custom.SetEndpointInfo(this.EndpointInfo)) {
				// Direct is preferred when it accepts the host, port, user and password from
				// custom's credentials; otherwise custom handles the calls.
				if (await this.TrySetDirectCredsWithCustomCreds()) {
					this._onvifImpl = this._direct;
					this._updateDirectCreds.Start(this.OnUpdateDirectCreds);
					return true;
				} else {
					this._onvifImpl = this._custom;
					return true;
				}
			}

			// When custom rejects the endpoint, direct is tried with the caller's own endpoint,
			// and only if the port answers. No expiry is recorded, so no renewal loop starts.
			if (await this._utilities.IsPortOpen(this.EndpointInfo.Host, this.EndpointInfo.Port)) {
				if (await this._direct.SetEndpointInfo(this.EndpointInfo)) {
					this._onvifImpl = this._direct;
					return true;
				}
			}

			// EndpointInfo returns to default here, so a later call with the same info is not
			// short-circuited by the equality check above.
			await this.Reset();
			return false;
		}

		public Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask) {
			return this._onvifImpl?.UpdateDynamicObjectMask(mask) ?? this.OnvifImplNull<bool>(false);
		}

		public async Task Reset() {
			using var _ = await this.Locker.Lock(this.GetLockId(false));
			// Cleared first, so forwarded calls made during teardown get the fallback values.
			this._onvifImpl = null;
			await this._direct.Reset();
			await this._custom.Reset();
			// The loop is stopped before its expiry is cleared.
			await this._updateDirectCreds.Stop();
			this._directCredsExpiration = null;
			this.EndpointInfo = default;
		}

		public Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name) {
			return this._onvifImpl?.UpdateRule(ruleInfo, name) ?? this.OnvifImplNull<Outcome>(default);
		}

		#region Helpers

		private async Task OnUpdateDirectCreds() {
			while (this._updateDirectCreds.IsStarted) {
				// Waits about one second between checks; the wait is tied to the background task's
				// cancellation token.
				await TimeSpan.FromSeconds(1).ShortcutDelay(this._updateDirectCreds.BgItemCts.Token);
				// Unlocked pre-check, so the lock is only sought when an expiry is stored.
				if (this._directCredsExpiration is { } cr
					&& cr != default
					&& !this._updateDirectCreds.BgItemCts.IsCancellationRequested
				) {
					// The lock is only tried for 20 ms. When it is not obtained, Disposable.Empty
					// comes back and the iteration is skipped, so the loop never waits behind a
					// long call.
					using var _ = await this.Locker.TryLock(this.GetLockId(), TimeSpan.FromMilliseconds(20));
					if (_ == System.Reactive.Disposables.Disposable.Empty) { continue; }
					// Checked again under the lock, because SetEndpointInfo or Reset may have
					// changed the expiry meanwhile. Renewal starts 15 s early: for an expiry of
					// 12:00:00 UTC it runs once the clock passes 11:59:45.
					if (this._directCredsExpiration is { } c
						&& c != default
						&& !this._updateDirectCreds.BgItemCts.IsCancellationRequested
						&& DateTimeOffset.UtcNow.AddSeconds(15) > c
					) {
						if (this._updateDirectCreds.BgItemCts.IsCancellationRequested) {
							continue;
						}
						if (!await this.TrySetDirectCredsWithCustomCreds()) {
							// Reset is started without being awaited, because it stops this same
							// background task and takes the lock this iteration still holds.
							this.Reset().RunAsync();
						}
					}
				}
			}
		}

		/// <summary>
		/// Builds the direct endpoint from the current EndpointInfo, keeping its other fields and
		/// swapping in the host, port, user and password from custom's credentials. Success needs
		/// an open port and the direct backend's acceptance. The expiry is recorded only on
		/// success, and _onvifImpl is never changed here.
		/// </summary>
		private async Task<bool> TrySetDirectCredsWithCustomCreds() {
			var info = this.EndpointInfo;
			if (!info.IsValid()) { return false; }
			var creds = await this._custom.GetCredentials();
			if (creds.IsValid()) {
				var directInfo = info with {
										Host = creds.EndpointInfo.Host,
										Port = creds.EndpointInfo.Port,
										Username = creds.EndpointInfo.User,
										Password = creds.EndpointInfo.Password
									};

				if (await this._utilities.IsPortOpen(directInfo.Host, directInfo.Port)) {
					if (await this._direct.SetEndpointInfo(directInfo)) {
						// ToUniversalTime treats a DateTime of unspecified kind as local time
						// before converting it; the result is then stored as a DateTimeOffset.
						this._directCredsExpiration = creds.Expiration.ToUniversalTime();
						return true;
					}
				}
			}
			return false;
		}

		#endregion
	}
}
