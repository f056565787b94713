// Stand-in camera (no device here): the camera model behind IOnvifService, for hosts whose WCF cannot complete DirectOnvifService's calls (Mono).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using System.Xml.Serialization;
using Broker.AnalyticsConfig.Onvif.Analytics;
using PTZPreset = Broker.AnalyticsConfig.Onvif.Ptz2.PTZPreset;
using Broker.Common.Services.Onvif;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Types;

namespace OnvifCamera
{
    /// <summary>
    /// Answers the analytics, preset and snapshot calls from a <see cref="CameraModel" />, reading and
    /// writing the same XML the camera's services carry. UpdateRule follows DirectOnvifService:
    /// modify a rule kept under its name, otherwise delete it and create the new one, and put the
    /// old rule back when that fails.
    /// </summary>
    public class CameraOnvifService : IOnvifService
    {
        private static readonly XmlSerializer s_ruleSerializer = new(typeof(Config));
        private static readonly XmlSerializer s_descriptionSerializer =
            new(typeof(ConfigDescription), new XmlRootAttribute("RuleDescription") { Namespace = CameraModel.Tt.NamespaceName });

        private readonly Guid _id = Guid.NewGuid();
        private OnvifEndpointInfo? _endpoint;

        public CameraOnvifService(CameraModel camera) => Camera = camera;

        public CameraModel Camera { get; }

        public bool IsEndpointInfoSet => _endpoint.HasValue;

        public bool IsUsingTls => false;

        public Task Reset()
        {
            _endpoint = null;
            return Task.CompletedTask;
        }

        public Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
        {
            // Keeps the info only when it carries credentials and ignores the address; no
            // connection is made, so the returned flag says only whether credentials were given.
            _endpoint = info.HasCredentials ? info : null;
            return Task.FromResult(IsEndpointInfoSet);
        }

        /// <summary>
        /// Gives a new, empty credential each time; the endpoint kept by SetEndpointInfo is never
        /// read back.
        /// </summary>
        public Task<OnvifCredential> GetCredentials() => Task.FromResult(new OnvifCredential());

        public async Task<FirmwareBase> GetFirmwareBase()
        {
            var rules = await GetPelravelSupportedRules();
            return rules.Any(x => x.FirmwareBase == FirmwareBase.Welneria) ? FirmwareBase.Welneria
                : rules.Any(x => x.FirmwareBase == FirmwareBase.Unity) ? FirmwareBase.Unity
                : FirmwareBase.Unknown;
        }

        public Task<bool> HasAnnexSupport() => Task.FromResult(false);

        public async Task<bool> HasPelravelAnalytics() => (await GetPelravelSupportedRules()).Any();

        public async Task<bool> HasWelneriaAnalytics() => await GetFirmwareBase() == FirmwareBase.Welneria;

        public async Task<bool> HasUnityAnalytics() => (await GetPelravelSupportedRules()).Any(x => x.FirmwareBase == FirmwareBase.Unity);

        public Task<bool> HasAnalyticConfigSupport() => HasPelravelAnalytics();

        public Task<IReadOnlyList<RuleInfo>> GetSupportedRules() =>
            Task.FromResult<IReadOnlyList<RuleInfo>>(Camera.SupportedRules
                .Select(x => new RuleInfo((ConfigDescription)s_descriptionSerializer.Deserialize(x.CreateReader())))
                .ToList());

        public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules() =>
            (await GetSupportedRules()).Where(x => x.FirmwareBase is FirmwareBase.Unity or FirmwareBase.Welneria).ToList();

        public Task<IReadOnlyList<RuleOption>> GetRuleOptions() =>
            Task.FromResult<IReadOnlyList<RuleOption>>(Camera.RuleOptions
                .Where(x => x.HasElements)
                .Select(x => new RuleOption((string)x.Attribute("Name"), CameraModel.TypeOf(x, "RuleType"), new XElement(x.Elements().First())))
                .ToList());

        public Task<IReadOnlyList<RuleInfo>> GetRules() =>
            Task.FromResult<IReadOnlyList<RuleInfo>>(Camera.Rules
                .Select(x => new RuleInfo((Config)s_ruleSerializer.Deserialize(x.CreateReader())))
                .ToList());

        public async Task<IReadOnlyList<RuleInfo>> GetPelravelRules() =>
            (await GetRules()).Where(x => x.FirmwareBase is FirmwareBase.Unity or FirmwareBase.Welneria).ToList();

        public Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name)
        {
            var result = new Outcome();
            if (ruleInfo?.Rule == null)
            {
                result.Error = "Rule service or rule info is invalid";
                return Task.FromResult(result);
            }

            XElement rule = ToXml(ruleInfo.Rule);
            XElement? current = Camera.Rules.FirstOrDefault(x => (string)x.Attribute("Name") == name);
            if (current != null)
            {
                if (name == ruleInfo.Rule.Name)
                    result = ToOutcome(Camera.ModifyRules([rule]));
                if (!result.Success)
                    Camera.DeleteRules([name]);
            }

            if (!result.Success)
            {
                result = ToOutcome(Camera.CreateRules([rule]));
                if (!result.Success && current != null)
                    Camera.CreateRules([current]);
            }

            return Task.FromResult(result);
        }

        public Task<bool> DeleteRule(string name) => Task.FromResult(Camera.DeleteRules([name]) == null);

        /// <summary>
        /// No snapshot or stream address exists here, so both URI calls give null; frames come only
        /// from GetSnapshots.
        /// </summary>
        public Task<string> GetSnapshotUri() => Task.FromResult<string>(null);

        public Task<string> GetFirstRtspUri() => Task.FromResult<string>(null);

        public Task<Size> GetVideoSourceConfigurationBounds() => Task.FromResult(new Size(Camera.Width, Camera.Height));

        public Task<Rect> GetUnityVideoSourceConfigurationBounds() => Task.FromResult(new Rect(0, 0, Camera.Width, Camera.Height));

        public Task<IReadOnlyList<Preset>> GetPresets() =>
            Task.FromResult<IReadOnlyList<Preset>>(Camera.Presets
                .Select((x, i) => new Preset(new PTZPreset { token = (string)x.Attribute("token"), Name = (string)x.Attribute("Name") }, (ushort)i))
                .ToList());

        public Task<bool> HasPtz2Support() => Task.FromResult(Camera.Presets.Any());

        public Task<bool> GoToPreset(string presetToken) => Task.FromResult(Camera.GoToPreset(presetToken));

        /// <summary>
        /// The observable carries one JPEG, made when this method runs, and then completes, so
        /// later preset moves do not reach a subscriber.
        /// </summary>
        public Task<IObservable<byte[]>> GetSnapshots() => Task.FromResult(Observable.Return(Camera.Snapshot()));

        public Task<bool> HomePositionSupported() => HasPtz2Support();

        public Task<bool> GoToHomePosition()
        {
            Camera.GoToHome();
            return Task.FromResult(true);
        }

        public Task<bool> HasDynamicPrivacyMaskSupport() => Task.FromResult(false);

        public Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks() => Task.FromResult<IReadOnlyList<DynamicObjectMasks>>([]);

        public Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask) => Task.FromResult(false);

        public Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions() => Task.FromResult<DynamicObjectMaskOptions>(null);

        /// <summary>
        /// Reports success without changing anything on the model.
        /// </summary>
        public Task<Outcome> EnableAudioAnalyticsModule() => Task.FromResult(new Outcome(true, null));

        public Task<IReadOnlyList<Broker.Common.Services.Onvif.Types.OnvifService>> GetServices() =>
            Task.FromResult<IReadOnlyList<Broker.Common.Services.Onvif.Types.OnvifService>>([]);

        /// <summary>
        /// Always fails; the point and zoom are ignored and the current preset stays as it is.
        /// </summary>
        public Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = 0.0) => Task.FromResult(new Outcome(false, "Not supported"));

        public Task<bool> SupportsMoveAndTrack() => Task.FromResult(false);

        public Task ExecuteMoveAndTrack(string objectId) => Task.CompletedTask;

        public Task<Outcome> IsSpaceshipPano() => Task.FromResult(new Outcome(false, null));

        public override string ToString() => $"{nameof(CameraOnvifService)}.{Camera.Kind}.{_id}";

        private static XElement ToXml(Config rule)
        {
            using var writer = new StringWriter();
            s_ruleSerializer.Serialize(writer, rule);
            return XElement.Parse(writer.ToString());
        }

        private static Outcome ToOutcome(string? error) => new(error == null, error);
    }
}
