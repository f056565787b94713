/*
 * Talks to one camera over ONVIF SOAP services. It logs in over HTTP or HTTPS, discovers the
 * services the device advertises, and then exposes analytics rules, dynamic object masks, PTZ
 * moves and presets, stream and snapshot URIs. Every remote call starts in GetClient, which finds
 * the service address in a cached device service list, reuses a cached ChannelFactory for that
 * address and opens a fresh channel that the caller disposes. Per-channel media lookups (profile,
 * video source, analytics configuration) go through a nested helper chosen per call: the newer
 * media service when the device advertises it, otherwise the older one. Those lookups and the
 * service list live in a static MemoryCache keyed by calling method name, endpoint and TLS flag,
 * so SetEndpointInfo must succeed before other calls do useful work. Most failures are absorbed
 * and come back as null, false, empty lists or an Outcome carrying an error text.
 */
using Broker.AnalyticsConfig.Onvif.Analytics;
using Broker.AnalyticsConfig.Onvif.Device;
using Broker.AnalyticsConfig.Onvif.Ptz2;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Onvif.Types.Abstractions.Media;
using Broker.Common.Services.Onvif.Types.Abstractions.Media.Types;
using Broker.Common.Services.Onvif.Types.DynamicPrivacy;
using Broker.Common.Services.Onvif.Types.Primitives;
using Broker.Common.Services.Onvif.Types.Soap;
using Broker.Common.Services.Rtsp;
using Broker.Common.Services.Rtsp.Types;
using Broker.Common.Types;
using Broker.Common.Types.Misc;
using Broker.DaemonLib.Services.LogPipe;
using Pelravel.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reactive.Linq;
using System.Runtime.Caching;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using OnvifMedia = Broker.AnalyticsConfig.Onvif.Media;
using OnvifMedia2 = Broker.AnalyticsConfig.Onvif.Media2;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace Broker.Common.Services.Onvif
{
    /// <summary>
    /// Builds on the EndpointInfo and IsUsingTls state kept by BaseOnvifService; every cache key
    /// and every service URI built here depends on those two values.
    /// </summary>
    internal class DirectOnvifService : BaseOnvifService, IOnvifService
    {
        /// <summary>
        /// Local part of the qualified module name that HasAnnexSupport searches for; the namespace
        /// half is supplied at the call site.
        /// </summary>
        private const string VideoAnalyticsModule = "VideoAnalyticsModule";
        /// <summary>
        /// Parameter name that, when it appears among that module's simple item descriptions, makes
        /// HasAnnexSupport return true.
        /// </summary>
        private const string ChipGenerationEnable = "ChipGenerationEnable";
        /// <summary>
        /// Used both as the Name and as the local part of the Type of the audio analytics module
        /// that EnableAudioAnalyticsModule creates.
        /// </summary>
        private const string AudioAnalyticsModule = "AudioAnalyticsModule";
        /// <summary>
        /// Device model prefix, compared without regard to case, which IsSpaceshipPano requires
        /// together with channel index 0.
        /// </summary>
        private const string SpaceshipPrefix = "OPTEPT";

        /// <summary>
        /// Shared by every instance. Entries stay apart per camera because CacheKey folds the
        /// endpoint and TLS flag into each key, so two instances pointing at the same endpoint
        /// reuse each other's entries.
        /// </summary>
        private static readonly MemoryCache s_cache;

        private readonly ILogPipeService<DirectOnvifService> _logger;
        private readonly IRtspService _rtsp;
        private readonly Types.Snapshots.ISnapshotService _snapshot;
        /// <summary>
        /// Helpers for the two media service generations; both hold a back reference to this
        /// instance and GetNewestMediaService picks one on every call.
        /// </summary>
        private readonly MediaService _media;
        private readonly Media2Service _media2;

        static DirectOnvifService()
        {
            s_cache = new MemoryCache("DirectOnvifService");
        }

        /// <summary>
        /// Chains to the private constructor first, which builds the media helpers and sets these
        /// three fields to null; the assignments here then replace those nulls, so the order
        /// matters.
        /// </summary>
        public DirectOnvifService(ILogPipeService<DirectOnvifService> logger, IRtspService rtsp, Types.Snapshots.ISnapshotService snapshot)
            : this()
        {
            _logger  = logger;
            _rtsp    = rtsp;
            _snapshot = snapshot;
        }

        /// <summary>
        /// Format string with placeholders for host and port. The scheme follows IsUsingTls at the
        /// moment the property is read, so TryLoginHttp and TryLoginHttps switch the URI just by
        /// setting the flag.
        /// </summary>
        private string DeviceServiceUriFmt => "http" + (IsUsingTls ? "s" : string.Empty) + "://{0}:{1}/onvif/device_service";

        public override bool IsEndpointInfoSet => EndpointInfo.IsValid();

        /// <summary>
        /// Falls back to the base description until a valid endpoint is stored.
        /// </summary>
        public override string ToString()
        {
            if(!IsEndpointInfoSet)
            {
                return base.ToString();
            }

            return EndpointInfo.ToString();
        }

        /// <summary>
        /// Accepts a new endpoint only if a login with its credentials works. Setting the same
        /// valid endpoint again returns true without any network call; any other input clears the
        /// current state first, so a rejected endpoint leaves the service with no endpoint at all
        /// rather than the previous one.
        /// </summary>
        public async Task<bool> SetEndpointInfo(OnvifEndpointInfo info)
        {
            if(info.IsValid() && info == EndpointInfo) // If its the same, bail
            {
                return true;
            }

            // Reset runs before the credential check, so an endpoint without credentials also
            // clears the old endpoint.
            await Reset().IgnoreContext();
            if(!info.HasCredentials) // Credentials are required
            {
                return false;
            }

            EndpointInfo = info; // Store endpoint before login check or device service factory will barf
            // CanLogin leaves IsUsingTls set to whichever scheme worked, and all later service
            // URIs and cache keys use that value.
            bool canLogin = await CanLogin().IgnoreContext();
            if(!canLogin)
            {
                await Reset().IgnoreContext(); // Reset on failure
            }

            return canLogin;
        }

        /// <summary>
        /// True when the device advertises the PTZ service and a channel to it could be created;
        /// the channel is disposed straight away.
        /// </summary>
        public async Task<bool> HasPtz2Support()
        {
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            return ptz2.IsValid();
        }

        /// <summary>
        /// Packs the stored endpoint and the current TLS choice into a credential; the timestamp is
        /// the default DateTime value.
        /// </summary>
        public Task<OnvifCredential> GetCredentials()
        {
            OnvifCredential credential =
                new OnvifCredential(
                    new CameraEndpointInfo(EndpointInfo.Host, EndpointInfo.Username,
                        EndpointInfo.Password, IsUsingTls, EndpointInfo.Port), new DateTime());
            return Task.FromResult(credential);
        }

        /// <summary>
        /// The checks run in order: any supported rule tagged FirmwareBase.Welneria wins, then
        /// Unity-tagged rules or dynamic privacy mask support give Unity, otherwise Unknown. Each
        /// Has call queries the rule service again, so this can make several remote round trips.
        /// </summary>
        public async Task<FirmwareBase> GetFirmwareBase()
        {
            FirmwareBase result = FirmwareBase.Unknown;

            if(await HasWelneriaAnalytics().IgnoreContext())
            {
                result = FirmwareBase.Welneria;
            }
            else if(await HasUnityAnalytics().IgnoreContext() || await HasDynamicPrivacyMaskSupport().IgnoreContext())
            {
                result = FirmwareBase.Unity;
            }

            return result;
        }

        /// <summary>
        /// Two-stage check: the device must list the advanced privacy mask service, and that
        /// service must also return mask options for this channel's video source configuration.
        /// </summary>
        public async Task<bool> HasDynamicPrivacyMaskSupport()
        {
            bool supported = (await GetService("http://www.ralromex.com/onvif/media/advancedprivacymasks").IgnoreContext()).IsValid();
            if(supported)
            {
                supported = (await GetRemovableDynamicObjectMaskOptions().IgnoreContext()).IsValid();
            }

            return supported;
        }

        /// <summary>
        /// Takes the channel's video source configuration and asks the privacy mask service for
        /// removable mask options on its token. Returns null when the configuration, the service
        /// channel or the reply is missing; errors of the remote call are swallowed by
        /// EatExceptions.
        /// </summary>
        public async Task<DynamicObjectMaskOptions> GetRemovableDynamicObjectMaskOptions()
        {
            // CacheKey takes its name from the calling method, so this entry is stored apart from
            // the ones in GetRemovableDynamicObjectMasks and UpdateDynamicObjectMask even though
            // they hold the same kind of configuration.
            MediaVideoSourceConfiguration config =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoSourceForChannel).IgnoreContext();

            if(!config.IsValid())
            {
                return null;
            }

            using DisposableClient<AdvancedPrivacyMask> client = await GetAdvancedPrivacyMaskService().IgnoreContext();
            // Testing client?.Client covers both a null wrapper from GetClient and a wrapper
            // without a channel.
            if(!(client?.Client).IsValid())
            {
                return null;
            }

            RemovableDynamicObjectMaskOptions options =
                await client.Client.GetRemovableDynamicObjectMaskOptionsAsync(config.Token).EatExceptions()
                            .IgnoreContext();

            return options.IsValid() ? new DynamicObjectMaskOptions(options) : null;
        }

        /// <summary>
        /// Every failure path returns an empty array rather than null, so callers can enumerate the
        /// result directly.
        /// </summary>
        public async Task<IReadOnlyList<DynamicObjectMasks>> GetRemovableDynamicObjectMasks()
        {
            MediaVideoSourceConfiguration config =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoSourceForChannel).IgnoreContext();

            if(!config.IsValid())
            {
                return Array.Empty<DynamicObjectMasks>();
            }

            using DisposableClient<AdvancedPrivacyMask> client = await GetAdvancedPrivacyMaskService().IgnoreContext();
            if(!(client?.Client).IsValid())
            {
                return Array.Empty<DynamicObjectMasks>();
            }

            var request = new GetRemovableDynamicObjectMasksRequest(config.Token);
            GetRemovableDynamicObjectMasksResponse response =
                await client.Client.GetRemovableDynamicObjectMasksAsync(request).EatExceptions().IgnoreContext();

            if(!(response?.Masks).IsValid())
            {
                return Array.Empty<DynamicObjectMasks>();
            }

            var result = new List<DynamicObjectMasks>();
            result.AddRange(response.Masks.Select(x => new DynamicObjectMasks(x)));
            return result;
        }

        /// <summary>
        /// Creates a new mask or updates an existing one on the camera. It first reads the masks
        /// already on the device; only when mask.Token is set and matches one of their tokens does
        /// it call Set with that token, while an empty or unknown token leads to Create. Returns
        /// whether the remote write ran to completion.
        /// </summary>
        public async Task<bool> UpdateDynamicObjectMask(NewDynamicObjectMask mask)
        {
            MediaVideoSourceConfiguration config =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoSourceForChannel).IgnoreContext();

            if(!config.IsValid())
            {
                return false;
            }

            using DisposableClient<AdvancedPrivacyMask> client = await GetAdvancedPrivacyMaskService().IgnoreContext();
            if(!(client?.Client).IsValid())
            {
                return false;
            }

            bool updateMask = false;
            var request = new GetRemovableDynamicObjectMasksRequest(config.Token);
            GetRemovableDynamicObjectMasksResponse response =
                await client.Client.GetRemovableDynamicObjectMasksAsync(request).EatExceptions().IgnoreContext();

            // A failed or empty list call leaves updateMask false, so the mask is then created
            // rather than set.
            if(response?.Masks.IsValid() ?? false)
            {
                if(mask.Token.IsValid() && response.Masks.Any(x => x.token == mask.Token))
                {
                    updateMask = true;
                }
            }

            // Each inclusion zone becomes an array of vectors converted from normalized
            // coordinates by Const.NormalizedToOnvifPoint; the Specified flags are set so that x
            // and y are written by the XML serializer.
            Pelravel.Media.Vector[][] inclusionZones =
                mask.InclusionZones.Select(x => x.Points.Select(xx =>
                {
                    Point p = Types.Const.NormalizedToOnvifPoint(xx);
                    return new Pelravel.Media.Vector
                    {
                        x = (float)p.X,
                        y = (float)p.Y,
                        xSpecified = true,
                        ySpecified = true
                    };
                }).ToArray()).ToArray();

            // Same conversion for the exclusion zones, read from the ExclustionZones property.
            Pelravel.Media.Vector[][] exclusionZones =
                mask.ExclustionZones.Select(x => x.Points.Select(xx =>
                {
                    Point p = Types.Const.NormalizedToOnvifPoint(xx);
                    return new Pelravel.Media.Vector
                    {
                        x = (float)p.X,
                        y = (float)p.Y,
                        xSpecified = true,
                        ySpecified = true
                    };
                }).ToArray()).ToArray();

            // The mask token is left unset here and added only on the update path below, so Create
            // is sent without one.
            var newMask = new RemovableDynamicObjectMask
            {
                InclusionZones = inclusionZones,
                ExclusionZones = exclusionZones,
                ClassFilter = mask.ClassFilters,
                ConfigurationToken = config.Token,
                Enabled = mask.IsEnabled,
                BlurIntensity = mask.BlurIntensity.ToString(),
                BlurRadius = mask.BlurRadius.ToString()
            };

            bool success;
            if(updateMask)
            {
                newMask.token = mask.Token;
                success = await client.Client.SetRemovableDynamicObjectMaskAsync(newMask).RanToCompletion().IgnoreContext();
            }
            else
            {
                success = await client.Client.CreateRemovableDynamicObjectMaskAsync(newMask).RanToCompletion().IgnoreContext();
            }

            return success;
        }

        /// <summary>
        /// True when any supported rule has a recognized firmware base; only if that is false does
        /// it fall back to the privacy mask check.
        /// </summary>
        public async Task<bool> HasAnalyticConfigSupport()
        {
            bool enabled = await HasPelravelAnalytics().IgnoreContext();
            if(!enabled)
            {
                enabled = await HasDynamicPrivacyMaskSupport().IgnoreContext();
            }

            return enabled;
        }

        /// <summary>
        /// These three each fetch the supported rules afresh through GetPelravelSupportedRules and
        /// differ only in which FirmwareBase values they accept.
        /// </summary>
        public async Task<bool> HasPelravelAnalytics() =>
            (await GetPelravelSupportedRules().IgnoreContext()).Any();

        public async Task<bool> HasWelneriaAnalytics() =>
            (await GetPelravelSupportedRules().IgnoreContext()).Any(x => x.FirmwareBase == FirmwareBase.Welneria);

        public async Task<bool> HasUnityAnalytics() =>
            (await GetPelravelSupportedRules().IgnoreContext()).Any(x => x.FirmwareBase == FirmwareBase.Unity);

        /// <summary>
        /// Searches the analytics service's supported modules for the one whose qualified name is
        /// VideoAnalyticsModule in the namespace given below, and reports whether its parameter
        /// descriptions include ChipGenerationEnable. Any missing service, configuration, module or
        /// description yields false.
        /// </summary>
        public async Task<bool> HasAnnexSupport()
        {
            using DisposableClient<AnalyticsEnginePort> analytics = await GetAnalyticsService().IgnoreContext();
            if(!analytics.IsValid())
            {
                return false;
            }

            MediaVideoAnalyticsConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(model.IsValid())
            {
                SupportedAnalyticsModules modules = await analytics.Client.GetSupportedAnalyticsModulesAsync(model.Token).EatExceptions().IgnoreContext();
                if(!modules.IsValid())
                    return false;

                ConfigDescription moduleDescription = modules.AnalyticsModuleDescription.FirstOrDefault(x => x.Name.Equals(new XmlQualifiedName(VideoAnalyticsModule, "http://www.galrarel.com/onvif/ver10/galrarel-types")));
                if(moduleDescription?.Parameters?.SimpleItemDescription?.IsValid() ?? false)
                {
                    return moduleDescription.Parameters.SimpleItemDescription.Any(x => x.Name == ChipGenerationEnable);
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the width and height of the video source bounds reported by the media service,
        /// dropping their origin; without a configuration or bounds the result is an empty Size of
        /// 0 by 0.
        /// </summary>
        public async Task<Size> GetVideoSourceConfigurationBounds()
        {
            var bounds = new Size();
            MediaVideoSourceConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoSourceForChannel).IgnoreContext();

            if(model.IsValid() && model.Bounds.IsValid())
            {
                bounds = new Size(model.Bounds.Width, model.Bounds.Height);
            }

            return bounds;
        }

        /// <summary>
        /// Measures the bounds from the stream itself: it takes the first RTSP URI of the channel's
        /// profile and hands it, with the endpoint's username and password, to the RTSP service.
        /// Returns an empty Rect when no URI is found.
        /// </summary>
        public async Task<Rect> GetUnityVideoSourceConfigurationBounds()
        {
            var bounds = new Rect();
            string endpoint = await GetFirstRtspUri().IgnoreContext();
            _logger.LogDebug("Found RTSP URI " + endpoint);
            if(!endpoint.IsValid())
            {
                return bounds;
            }

            var info = new RtspEndpointInfo
            {
                Endpoint = endpoint,
                Username = EndpointInfo.Username,
                Password = EndpointInfo.Password
            };

            bounds = await _rtsp.GetBounds(info).IgnoreContext();
            return bounds;
        }

        /// <summary>
        /// Lists the rule types the channel's analytics configuration supports, keeping only
        /// descriptions with a name. A failed rules call is only logged and the empty list is
        /// returned.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
        {
            var rules = new List<RuleInfo>();
            using DisposableClient<RuleEnginePort> rule = await GetRuleService().IgnoreContext();
            if(!rule.IsValid())
            {
                return rules;
            }

            MediaVideoAnalyticsConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(!model.IsValid())
            {
                return rules;
            }

            SupportedRules supportedRules = await rule.Client.GetSupportedRulesAsync(model.Token).EatExceptions()
                        .IgnoreContext();

            if(supportedRules.IsValid())
            {
                foreach(ConfigDescription ruleDescription in supportedRules.RuleDescription.OrEmpty())
                {
                    if(ruleDescription.Name.IsValid())
                    {
                        var ruleInfo = new RuleInfo(ruleDescription);
                        rules.Add(ruleInfo);
                    }
                }
            }
            else
            {
                // Cache may be stale and camera hard rebooted
                _logger.LogWarning("Tried to GetSupportedRules, got GetVideoAnalyticsForChannel, but failed to GetSupportedRules");
            }

            return rules;
        }

        /// <summary>
        /// Keeps only rules whose FirmwareBase is Unity or Welneria; an empty result means the
        /// device offers no such analytics.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
        {
            IReadOnlyList<RuleInfo> rules = await GetSupportedRules().IgnoreContext();

            var validRules = new List<RuleInfo>();
            validRules.AddRange(rules.Where(x => x.FirmwareBase is FirmwareBase.Unity or FirmwareBase.Welneria));
            rules = validRules;

            return rules;
        }

        /// <summary>
        /// Sends the PTZ head of this channel's profile to its home position with no speed given;
        /// false if the PTZ service, the profile or the call fails.
        /// </summary>
        public async Task<bool> GoToHomePosition()
        {
            bool success = false;
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return success;
            }

            MediaProfile profile = await s_cache.GetOrCreateEx(CacheKey(), GetProfileForChannel).IgnoreContext();

            if(!profile.IsValid())
            {
                return success;
            }

            success = await ptz2.Client.GotoHomePositionAsync(profile.Token, null).RanToCompletion().IgnoreContext();
            return success;
        }

        /// <summary>
        /// Only the first PTZ node is examined; a missing reply, node list or node gives false.
        /// </summary>
        public async Task<bool> HomePositionSupported()
        {
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return false;
            }

            var request = new GetNodesRequest();
            GetNodesResponse nodes = await ptz2.Client.GetNodesAsync(request).EatExceptions().IgnoreContext();

            return nodes?.PTZNode?.FirstOrDefault()?.HomeSupported ?? false;
        }

        /// <summary>
        /// Reads the device information, cached per endpoint under this method's name, and succeeds
        /// only when the model starts with SpaceshipPrefix and the endpoint uses channel 0. Each
        /// failure reason goes into Outcome.Error.
        /// </summary>
        public async Task<Outcome> IsSpaceshipPano()
        {
            var result = new Outcome();
            using DisposableClient<Device> device = await GetDeviceService().IgnoreContext();
            if(!device.IsValid())
            {
                result.Error = "Unable to create the Device service";
                return result;
            }

            // The lambda runs only on a cache miss, so on a hit the device channel opened above is
            // not used for any call.
            GetDeviceInformationResponse info =
                await s_cache.GetOrCreateEx(CacheKey(),
                                            () => device.Client.GetDeviceInformationAsync(new GetDeviceInformationRequest()).EatExceptions()).IgnoreContext();

            if(!info.IsValid())
            {
                result.Error = "Unable to get device information";
                return result;
            }

            if(info.Model.InsensitiveStartsWith(SpaceshipPrefix) && EndpointInfo.ChannelIdx == 0)
            {
                result.Success = true;
                return result;
            }

            result.Error = "Device is not a Spaceship pano";
            return result;
        }

        /// <summary>
        /// Reads the PTZ service capabilities and looks in MoveAndTrack for an entry that equals
        /// ObjectID after trimming, with case taken into account.
        /// </summary>
        public async Task<bool> SupportsMoveAndTrack()
        {
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return false;
            }

            Broker.AnalyticsConfig.Onvif.Ptz2.Capabilities info = await ptz2.Client.GetServiceCapabilitiesAsync().EatExceptions().IgnoreContext();
            if(!info.IsValid())
            {
                return false;
            }

            return info.MoveAndTrack.IsValid() && info.MoveAndTrack.Any(x => x.Trim().SensitiveEquals("ObjectID"));
        }

        /// <summary>
        /// Stops both pan/tilt and zoom on the channel's profile before asking the camera to move
        /// to and start tracking the given object id. Both calls swallow errors and nothing is
        /// returned, so the caller gets no sign of success; a missing PTZ service or profile also
        /// returns silently.
        /// </summary>
        public async Task ExecuteMoveAndTrack(string objectId)
        {
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return;
            }

            MediaProfile profile = await s_cache.GetOrCreateEx(CacheKey(), GetProfileForChannel).IgnoreContext();

            if(!profile.IsValid())
            {
                return;
            }

            await ptz2.Client.StopAsync(profile.Token, true, true).EatExceptions().IgnoreContext();
            var request = new MoveAndStartTrackingRequest(profile.Token, null, null, null, null, objectId, null);
            await ptz2.Client.MoveAndStartTrackingAsync(request).EatExceptions().IgnoreContext();
        }

        /// <summary>
        /// An empty preset token is rejected before any channel is opened; otherwise the channel's
        /// profile moves to that preset with no speed given.
        /// </summary>
        public async Task<bool> GoToPreset(string presetToken)
        {
            bool success = false;

            if(!presetToken.IsValid())
            {
                return success;
            }

            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return success;
            }

            MediaProfile profile = await s_cache.GetOrCreateEx(CacheKey(), GetProfileForChannel).IgnoreContext();

            if(!profile.IsValid())
            {
                return success;
            }

            success = await ptz2.Client.GotoPresetAsync(profile.Token, presetToken, null).RanToCompletion().IgnoreContext();
            return success;
        }

        /// <summary>
        /// Unlike GetService, this asks for the services with their capabilities and does not cache
        /// the reply; each advertised service becomes an OnvifService with namespace, address and
        /// capabilities.
        /// </summary>
        public async Task<IReadOnlyList<OnvifService>> GetServices()
        {
            var services = new List<OnvifService>();
            using DisposableClient<Device> device = await GetDeviceService().IgnoreContext();
            if(!device.IsValid())
            {
                return services;
            }

            var request = new GetServicesRequest(true);
            GetServicesResponse response = await device.Client.GetServicesAsync(request).EatExceptions().IgnoreContext();
            if(!(response?.Service).IsValid())
            {
                return services;
            }

            response.Service.ForEach(x => services.Add(new OnvifService(x.Namespace, x.XAddr, x.Capabilities)));
            return services;
        }

        /// <summary>
        /// Lists the presets of the channel's profile; an empty list covers a missing PTZ service,
        /// profile or reply.
        /// </summary>
        public async Task<IReadOnlyList<Preset>> GetPresets()
        {
            var presets = new List<Preset>();
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                return presets;
            }

            MediaProfile profile = await s_cache.GetOrCreateEx(CacheKey(), GetProfileForChannel).IgnoreContext();

            if(profile.IsValid())
            {
                var request = new GetPresetsRequest(profile.Token);
                GetPresetsResponse response = await ptz2.Client.GetPresetsAsync(request).EatExceptions().IgnoreContext();

                if(response?.Preset.IsValid() ?? false)
                {
                    // The index is the preset's position in the reply: the first preset gets 0,
                    // the second 1.
                    IEnumerable<Preset> ps = response.Preset.Select((x, y) => new Preset(x, (ushort)y));
                    presets.AddRange(ps);
                }
            }

            return presets;
        }

        /// <summary>
        /// Converts a normalized image point to the -1..1 range with ToOnvifPoint and sends it as a
        /// relative pan/tilt in the FOV translation space, optionally with a zoom step. Example: a
        /// point at (0.75, 0.25) is sent as pan 0.5 and tilt 0.5.
        /// </summary>
        public async Task<Outcome> RelativeMoveFov(Point normalizedPoint, double zoomValue = 0)
        {
            var result = new Outcome();
            using DisposableClient<PTZ> ptz2 = await GetPtz2Service().IgnoreContext();
            if(!ptz2.IsValid())
            {
                result.Error = "Unable to crerate the PTZ service";
                return result;
            }

            MediaProfile profile = await s_cache.GetOrCreateEx(CacheKey(), GetProfileForChannel).IgnoreContext();

            if(profile.IsValid())
            {
                Point opoint = ToOnvifPoint(normalizedPoint);
                var translation = new PTZVector
                {
                    PanTilt = new Vector2D
                    {
                        x = (float)opoint.X,
                        y = (float)opoint.Y,
                        space = "http://www.onvif.org/ver10/tptz/PanTiltSpaces/TranslationSpaceFov"
                    }
                };

                if(zoomValue.IsValid())
                {
                    // Use custom zoom space since the camera zoom range of [-1,1] corresponds to a zoom factor
                    // in the range [1, 128] which is a pretty broad jump. Additionally, the default camera
                    // translation uses the FOV space for the pan/tilt and generic space for zoom so we'll use
                    // FOV zoom space to match their movements
                    translation.Zoom = new Vector1D
                    {
                        x = (float)zoomValue,
                        space = "http://www.ralromex.com/on/pritatro/ZoomSpaces/TranslationSpaceFov"
                    };
                }

                bool success =
                    await ptz2.Client.RelativeMoveAsync(profile.Token, translation, null).RanToCompletion().IgnoreContext();

                if(!success)
                {
                    result.Error = "Failed to successfully RelativeMoveAsync";
                    return result;
                }

                result.Success = true;
            }
            else
            {
                result.Error = "Media profile for channel not found";
            }

            return result;
        }

        /// <summary>
        /// Lists the rule options for this channel's analytics configuration, with no rule type
        /// given in the request. Only options carrying an XML payload are kept, and that payload is
        /// parsed again from its OuterXml into an XElement.
        /// </summary>
        public async Task<IReadOnlyList<RuleOption>> GetRuleOptions()
        {
            var ruleOptions = new List<RuleOption>();
            using DisposableClient<RuleEnginePort> rule = await GetRuleService().IgnoreContext();
            if(!rule.IsValid())
            {
                return ruleOptions;
            }

            MediaVideoAnalyticsConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(!model.IsValid())
            {
                return ruleOptions;
            }

            var request = new GetRuleOptionsRequest(null, model.Token);
            GetRuleOptionsResponse response = await rule.Client.GetRuleOptionsAsync(request).EatExceptions().IgnoreContext();
            if(!response.IsValid())
            {
                return ruleOptions;
            }

            foreach(ConfigOptions ruleOption in response.RuleOptions.OrEmpty())
            {
                if(ruleOption?.Any.IsValid() ?? false)
                {
                    var options = new RuleOption(ruleOption.Name, ruleOption.RuleType, XElement.Parse(ruleOption.Any.OuterXml));
                    ruleOptions.Add(options);
                }
            }

            return ruleOptions;
        }

        /// <summary>
        /// Reads the rules currently configured on this channel's analytics configuration, skipping
        /// entries without a name.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetRules()
        {
            var rules = new List<RuleInfo>();
            using DisposableClient<RuleEnginePort> rule = await GetRuleService().IgnoreContext();
            if(!rule.IsValid())
            {
                return rules;
            }

            MediaVideoAnalyticsConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(!model.IsValid())
            {
                return rules;
            }

            var request = new GetRulesRequest(model.Token);
            GetRulesResponse response = await rule.Client.GetRulesAsync(request).EatExceptions().IgnoreContext();
            if(!(response?.Rule).IsValid())
            {
                return rules;
            }

            foreach(Config ruleDescription in response.Rule.OrEmpty())
            {
                if(ruleDescription.Name.IsValid())
                {
                    var ruleInfo = new RuleInfo(ruleDescription);
                    rules.Add(ruleInfo);
                }
            }

            return rules;
        }

        /// <summary>
        /// Replaces the rule called name with ruleInfo.Rule, which may carry a new name. It
        /// modifies in place when the names match; when they differ, or the modify fails, it
        /// deletes the old rule and creates the new one; if that create fails too, it recreates the
        /// old rule. With no analytics configuration it returns an unsuccessful Outcome without
        /// error text.
        /// </summary>
        public async Task<Outcome> UpdateRule(RuleInfo ruleInfo, string name)
        {
            var result = new Outcome();
            using DisposableClient<RuleEnginePort> rule = await GetRuleService().IgnoreContext();
            if(!rule.IsValid() || !ruleInfo.IsValid() || !ruleInfo.IsRule)
            {
                result.Error = "Rule service or rule info is invalid";
                _logger.LogDebug(result.Error);
                return result;
            }

            MediaVideoAnalyticsConfiguration analyticConfig =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(analyticConfig.IsValid())
            {
                IReadOnlyList<RuleInfo> rules = await GetRules().IgnoreContext();

                // The existing rule is found by the old name; when there is none, the update
                // becomes a plain create.
                RuleInfo currentRule = rules.FirstOrDefault(x => x.Rule?.Name == name);
                if(currentRule.IsValid())
                {
                    if(name == ruleInfo.Rule.Name)
                    {
                        var updateRuleRequest = new ModifyRulesRequest(analyticConfig.Token, new[] { ruleInfo.Rule });
                        result = await rule.Client.ModifyRulesAsync(updateRuleRequest).RanToCompletionOutcome().IgnoreContext();
                    }

                    // Reached both when the names differ, with result still the default
                    // unsuccessful Outcome, and when the modify call failed. Example: renaming A
                    // to B skips the modify and deletes A here.
                    if(!result.Success)
                    {
                        var deleteRuleRequest = new DeleteRulesRequest(analyticConfig.Token, new[] { name });
                        await rule.Client.DeleteRulesAsync(deleteRuleRequest).RanToCompletion().IgnoreContext();
                    }
                }

                // A modify error, if there was one, is kept over the creation error, so the caller
                // sees the first failure.
                if(!result.Success)
                {
                    var createRuleRequest = new CreateRulesRequest(analyticConfig.Token, new[] { ruleInfo.Rule });
                    Outcome creationResult = await rule.Client.CreateRulesAsync(createRuleRequest).RanToCompletionOutcome().IgnoreContext();
                    if(creationResult.Success)
                    {
                        result = creationResult;
                    }
                    else if(!result.Error.IsValid())
                    {
                        result.Error = creationResult.Error;
                    }
                }

                // Puts the original rule back so a failed update leaves the channel with its old
                // rule. Example: renaming A to B, A is deleted, creating B fails, so A is created
                // again and the Outcome still reports failure.
                if(!result.Success && currentRule.IsValid())
                {
                    var removeRequest = new CreateRulesRequest(analyticConfig.Token, new[] { currentRule.Rule });
                    await rule.Client.CreateRulesAsync(removeRequest).RanToCompletion().IgnoreContext();
                }
            }

            return result;
        }

        /// <summary>
        /// Deletes the named rule from this channel's analytics configuration; false when the
        /// service, the configuration or the call fails.
        /// </summary>
        public async Task<bool> DeleteRule(string name)
        {
            bool result = false;
            using DisposableClient<RuleEnginePort> rule = await GetRuleService().IgnoreContext();
            if(!rule.IsValid())
            {
                return result;
            }

            MediaVideoAnalyticsConfiguration model =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();

            if(model.IsValid())
            {
                var request = new DeleteRulesRequest(model.Token, new[] { name });
                result = await rule.Client.DeleteRulesAsync(request).RanToCompletion().IgnoreContext();
            }

            return result;
        }

        /// <summary>
        /// Same firmware filter as GetPelravelSupportedRules, applied to the rules currently
        /// configured.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetPelravelRules()
        {
            IReadOnlyList<RuleInfo> rules = await GetRules().IgnoreContext();

            var validRules = new List<RuleInfo>();
            validRules.AddRange(rules.Where(x => x.FirmwareBase is FirmwareBase.Unity or FirmwareBase.Welneria));
            rules = validRules;

            return rules;
        }

        /// <summary>
        /// Makes sure the audio analytics module exists on this channel's analytics configuration.
        /// An existing module of that type counts as success without any change; otherwise one is
        /// created with Name and Type both built from AudioAnalyticsModule, and the creation
        /// Outcome is returned.
        /// </summary>
        public async Task<Outcome> EnableAudioAnalyticsModule()
        {
            var result = new Outcome();
            using DisposableClient<AnalyticsEnginePort> analytics = await GetAnalyticsService().IgnoreContext();
            if(!analytics.IsValid())
            {
                result.Error = "Failed to GetAnalyticsService";
                _logger.LogWarning(result.Error);
                return result;
            }

            MediaVideoAnalyticsConfiguration analyticConfig =
                await s_cache.GetOrCreateEx(CacheKey(), GetVideoAnalyticsForChannel).IgnoreContext();
            if(!analyticConfig.IsValid())
            {
                result.Error = "Failed to GetVideoAnalyticsForChannel";
                _logger.LogWarning(result.Error);
                return result;
            }

            var request = new GetAnalyticsModulesRequest(analyticConfig.Token);
            GetAnalyticsModulesResponse response = await analytics.Client.GetAnalyticsModulesAsync(request).EatExceptions().IgnoreContext();
            if(!response.IsValid())
            {
                result.Error = "Failed to GetAnalyticsModulesAsync";
                _logger.LogWarning(result.Error);
                return result;
            }

            var configType = new XmlQualifiedName(AudioAnalyticsModule, "http://www.ralromex.com/onvif/ver10/analytics");
            // The match is on Type only, so a module of the same type under any other name is
            // accepted.
            Config configuration = response.AnalyticsModule?.OrEmpty().FirstOrDefault(x => x.Type == configType);
            if(!configuration.IsValid())
            {
                configuration = new Config
                {
                    Name = AudioAnalyticsModule,
                    Type = configType
                };

                var createEntryRequest = new CreateAnalyticsModulesRequest(analyticConfig.Token, new[] { configuration });
                result = await analytics.Client.CreateAnalyticsModulesAsync(createEntryRequest).RanToCompletionOutcome().IgnoreContext();
            }
            else
            {
                result.Success = true;
            }

            return result;
        }

        /// <summary>
        /// Returns an empty observable when no snapshot URI is found; otherwise the snapshot
        /// service produces images from that URI using the stored endpoint info.
        /// </summary>
        public async Task<IObservable<byte[]>> GetSnapshots()
        {
            string endpoint = await GetSnapshotUri().IgnoreContext();
            if(!endpoint.IsValid())
            {
                return Observable.Empty<byte[]>();
            }

            return _snapshot.GetSnapshots(EndpointInfo, endpoint);
        }

        /// <summary>
        /// Clears the TLS choice and the endpoint. Cached entries stay in s_cache but cannot be
        /// reached through CacheKey until the same endpoint and TLS value are set again.
        /// </summary>
        public Task Reset()
        {
            IsUsingTls = false;
            EndpointInfo = default;
            return Task.CompletedTask;
        }

        /// <summary>
        /// Builds keys of the form Caller.Endpoint.Tls, with the caller filled in from the calling
        /// member's name; for example a call from GetPresets over HTTP gives GetPresets, the
        /// endpoint text and False joined by dots. Returns null while no valid endpoint is stored.
        /// </summary>
        private string CacheKey([CallerMemberName] string name = null)
        {
            if(!EndpointInfo.IsValid())
            {
                return null;
            }

            return $"{name}.{EndpointInfo}.{IsUsingTls}";
        }

        /// <summary>
        /// Maps normalized image coordinates (0..1, y growing downward) to the -1..1 range with y
        /// growing upward. Example: (0.75, 0.25) becomes (0.5, 0.5), and the image centre (0.5,
        /// 0.5) becomes (0, 0).
        /// </summary>
        private Point ToOnvifPoint(Point normalizedPoint)
        {
            double x = normalizedPoint.X * 2 - 1;
            double y = 1 - normalizedPoint.Y * 2;
            return new Point(x, y);
        }

        /// <summary>
        /// Tries plain HTTP before HTTPS. Each attempt sets IsUsingTls for the URIs it builds, and
        /// the HTTPS attempt sets it back to false on failure, so after a false result the flag is
        /// off.
        /// </summary>
        private async Task<bool> CanLogin()
        {
            if(await TryLoginHttp().IgnoreContext())
            {
                _logger.LogInfo("CanLogin: true / Able to login with HTTP");
                return true;
            }

            if(await TryLoginHttps().IgnoreContext())
            {
                _logger.LogInfo("CanLogin: true / Able to login with HTTPS");
                return true;
            }

            _logger.LogInfo("CanLogin: false / Unable to login with either HTTP or HTTPS");
            return false;
        }

        /// <summary>
        /// A login counts as working when the device service can be reached and answers GetNTP; the
        /// NTP content is ignored and serves only to prove the credentials are accepted.
        /// </summary>
        private async Task<bool> TryLoginHttp()
        {
            IsUsingTls = false;
            using DisposableClient<Device> device = await GetDeviceService().EatExceptions().IgnoreContext();
            if(!device.IsValid())
            {
                _logger.LogInfo("CanLogin: false / DeviceService invalid");
                return false;
            }

            NTPInformation info = await device.Client.GetNTPAsync().EatExceptions().IgnoreContext();
            if(!info.IsValid())
            {
                _logger.LogInfo("CanLogin: false / Unable to get NTP");
                return false;
            }

            return true;
        }

        private async Task<bool> TryLoginHttps()
        {
            // The flag is set before the client is built so that the service list and the device
            // URI use HTTPS; on success it stays true for all later calls.
            IsUsingTls = true;
            using DisposableClient<Device> device = await GetDeviceService().EatExceptions().IgnoreContext();
            if(!device.IsValid())
            {
                _logger.LogInfo("CanLogin: false / DeviceService invalid");
                IsUsingTls = false;
                return false;
            }

            NTPInformation info = await device.Client.GetNTPAsync().EatExceptions().IgnoreContext();
            if(!info.IsValid())
            {
                _logger.LogInfo("CanLogin: false / Unable to get NTP");
                IsUsingTls = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a device client straight from host and port, without the service list; GetService
        /// uses it to fetch that list in the first place. If construction throws, the error is
        /// logged and null is returned.
        /// </summary>
        private DisposableClient<DeviceClient> GetDeviceServiceImpl()
        {
            try
            {
                var binding = new OnvifBinding(IsUsingTls);
                string deviceServiceUri = string.Format(DeviceServiceUriFmt, EndpointInfo.Host, EndpointInfo.Port);
                // Allow the camera's self-signed cert (needed for service discovery caller)
                Elevate.ElevateService.TrustCameraHost(deviceServiceUri);
                var endpoint = new EndpointAddress(deviceServiceUri);
                var client = new DeviceClient(binding, endpoint);
                // HTTP digest authentication with the stored username and password; GetFactory
                // applies the same setup to every cached factory.
                client.ClientCredentials.HttpDigest.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                client.ClientCredentials.HttpDigest.ClientCredential = new NetworkCredential(EndpointInfo.Username, EndpointInfo.Password);
                return client.Disposable();
            }
            catch(Exception e)
            {
                _logger.LogError(e, "Threw while GetDeviceService");
            }

            return null;
        }

        /// <summary>
        /// These accessors differ only in the advertised namespace they look up. The analytics and
        /// rule clients share one namespace and so one address, but they get separate factories
        /// because the factory key includes the contract type.
        /// </summary>
        private Task<DisposableClient<Device>> GetDeviceService() =>
            GetClient<Device>("http://www.onvif.org/ver10/device/wsdl");

        private Task<DisposableClient<AnalyticsEnginePort>> GetAnalyticsService() =>
            GetClient<AnalyticsEnginePort>("http://www.onvif.org/ver20/analytics/wsdl");

        private Task<DisposableClient<RuleEnginePort>> GetRuleService() =>
            GetClient<RuleEnginePort>("http://www.onvif.org/ver20/analytics/wsdl");

        private Task<DisposableClient<PTZ>> GetPtz2Service() =>
            GetClient<PTZ>("http://www.onvif.org/ver20/ptz/wsdl");

        private Task<DisposableClient<AdvancedPrivacyMask>> GetAdvancedPrivacyMaskService() =>
            GetClient<AdvancedPrivacyMask>("http://www.ralromex.com/onvif/media/advancedprivacymasks");

        /// <summary>
        /// Returns the channel factory for one contract type and service address, cached per
        /// endpoint and TLS flag with a two-minute sliding expiration. Each reuse keeps it alive;
        /// after two idle minutes the removal callback closes it.
        /// </summary>
        private async Task<ChannelFactory<T>> GetFactory<T>(string endpoint) where T : class
        {
            // CacheKey resolves to this method's name here, so the key joins the GetFactory key,
            // the contract type's full name and the address with colons.
            string key = $"{CacheKey()}:{typeof(T).FullName}:{endpoint}";
            return await s_cache.GetOrCreateEx(key, async () =>
            {
                Elevate.ElevateService.TrustCameraHost(endpoint);
                var binding = new OnvifBinding(IsUsingTls);
                var ep = new EndpointAddress(endpoint);
                var factory = new ChannelFactory<T>(binding, ep);
                factory.Credentials.HttpDigest.AllowedImpersonationLevel = System.Security.Principal.TokenImpersonationLevel.Impersonation;
                factory.Credentials.HttpDigest.ClientCredential = new NetworkCredential(EndpointInfo.Username, EndpointInfo.Password);
                return factory;
            }, () => new CacheItemPolicy
            {
                SlidingExpiration = TimeSpan.FromMinutes(2.0), 
                RemovedCallback = args => 
                {
                    if (args.CacheItem.Value is ChannelFactory<T> fac)
                    {
                        // Properly close out the channel factory instead of waiting for the GC to do it
                        try
                        {
                            fac.Close();
                        }
                        catch
                        {
                            fac.Abort();
                        }
                    }
                }
            }).IgnoreContext();
        }

        /// <summary>
        /// Turns a namespace into a ready channel: it finds the service advertising onvifNamespace,
        /// takes its XAddr, gets the cached factory for that address and opens a new channel
        /// wrapped for disposal. Every failure, exceptions included, is logged and yields null,
        /// which callers test with IsValid().
        /// </summary>
        private async Task<DisposableClient<T>> GetClient<T>(string onvifNamespace) where T : class
        {
            try
            {
                Service service = await GetService(onvifNamespace).IgnoreContext();
                if(!service.IsValid())
                {
                    _logger.LogWarning($"Attempted to GetClient for {onvifNamespace}, service is null");
                    return null;
                }

                ChannelFactory<T> factory = await GetFactory<T>(service.XAddr).IgnoreContext();
                if(!factory.IsValid())
                {
                    _logger.LogWarning($"Attempted to GetClient for {onvifNamespace}, factory is null");
                    return null;
                }

                // Each call opens a new channel on the shared, cached factory.
                T client = factory.CreateChannel();
                if(!client.IsValid())
                {
                    _logger.LogWarning($"Attempted to GetClient for {onvifNamespace}, client object is null");
                    return null;
                }

                return new DisposableClient<T>(client);
            }
            catch(Exception e)
            {
                _logger.LogError(e, "Threw while GetClient");
                return null;
            }
        }

        /// <summary>
        /// Fetches the device's service list without capabilities and caches the whole response per
        /// endpoint and TLS flag. The namespace is not part of the key, so every namespace is
        /// answered from that one list.
        /// </summary>
        private async Task<Service> GetService(string onvifNamespace)
        {
            GetServicesResponse result =
                await s_cache.GetOrCreateEx(CacheKey(), async () =>
                {
                    // Without a valid endpoint there is no host to contact, so no device client is
                    // built.
                    if(!IsEndpointInfoSet)
                    {
                        _logger.LogWarning("Attempted to GetService, endpoint not set");
                        return null;
                    }

                    using DisposableClient<DeviceClient> device = GetDeviceServiceImpl();
                    if(!device.IsValid())
                    {
                        _logger.LogDebug($"Attempted to GetService for {onvifNamespace}, Device service is null");
                        return null;
                    }

                    GetServicesResponse response = await device.Client.GetServicesAsync(false).EatExceptions().IgnoreContext();
                    if(!(response?.Service).IsValid())
                    {
                        _logger.LogWarning($"Attempted to GetService for {onvifNamespace}, got response but service list is invalid");
                        return null;
                    }

                    return response;
                });

            // Picks the first service whose namespace matches exactly; a missing response or
            // service array gives null.
            return result?.Service.OrEmpty().FirstOrDefault(x => x.Namespace == onvifNamespace);
        }

        #region LEGACY MEDIA SERVICES

        /// <summary>
        /// Sets up what both constructors need, namely the two media helpers; the public
        /// constructor runs this first and then fills in the other fields.
        /// </summary>
        private DirectOnvifService()
        {
            _snapshot = null;
            _logger   = null;
            _rtsp     = null;
            _media    = new MediaService(this);
            _media2    = new Media2Service(this);
        }

        /// <summary>
        /// Both URI accessors delegate to whichever media service generation the device advertises
        /// at the time of the call.
        /// </summary>
        public async Task<string> GetSnapshotUri()
        {
            return await (await GetNewestMediaService()).GetSnapshotUri();
        }

        public async Task<string> GetFirstRtspUri()
        {
            return await (await GetNewestMediaService()).GetFirstRtspUri();
        }

        private async Task<DisposableClient<OnvifMedia.Media>> GetMediaService()
        {
            return await GetClient<OnvifMedia.Media>("http://www.onvif.org/ver10/media/wsdl");
        }

        private async Task<DisposableClient<OnvifMedia2.Media2>> GetMedia2Service()
        {
            return await GetClient<OnvifMedia2.Media2>("http://www.onvif.org/ver20/media/wsdl");
        }

        private async Task<bool> Media2Supported()
        {
            return (await GetService("http://www.onvif.org/ver20/media/wsdl")).IsValid();
        }

        /// <summary>
        /// Prefers the newer media service whenever its namespace appears in the cached service
        /// list; the choice is made on every call, not stored.
        /// </summary>
        private async Task<IMediaService> GetNewestMediaService()
        {
            return !await Media2Supported() ? _media : _media2;
        }

        /// <summary>
        /// These wrappers are the factories that the public methods pass to s_cache.GetOrCreateEx,
        /// so they run only on a cache miss.
        /// </summary>
        private async Task<MediaProfile> GetProfileForChannel()
        {
            return await (await GetNewestMediaService()).GetProfileForChannel();
        }

        private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
        {
            return await (await GetNewestMediaService()).GetVideoSourceForChannel();
        }

        private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
        {
            return await (await GetNewestMediaService()).GetVideoAnalyticsForChannel();
        }

        /// <summary>
        /// Channel lookups against the newer media service. A channel index picks the video source
        /// configuration at that position, the profile is the first fixed one using that
        /// configuration, and the analytics configuration is the first one returned for that
        /// profile.
        /// </summary>
        private class Media2Service : IMediaService
        {
            private readonly DirectOnvifService _parent;

            public Media2Service(DirectOnvifService parent)
            {
                _parent = parent;
            }

            public async Task<string> GetSnapshotUri()
            {
                string snapshotUri = null;
                using DisposableClient<OnvifMedia2.Media2> media = await _parent.GetMedia2Service();
                // Checks both the IsValid() extension on the wrapper and the wrapper's own IsValid
                // property; either failing means there is no usable channel.
                if(!media.IsValid() || !media.IsValid)
                {
                    return snapshotUri;
                }

                // The profile is looked up on the same channel, so a missing video source or fixed
                // profile leaves the URI null.
                MediaProfile profile = await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx);

                if(profile.IsValid())
                {
                    var request = new OnvifMedia2.GetSnapshotUriRequest(profile.Token);
                    OnvifMedia2.GetSnapshotUriResponse response = await media.Client.GetSnapshotUriAsync(request).EatExceptions();
                    snapshotUri = response?.Uri;
                }

                return snapshotUri;
            }

            public async Task<string> GetFirstRtspUri()
            {
                string uri = null;
                using DisposableClient<OnvifMedia2.Media2> media = await _parent.GetMedia2Service();
                if(!media.IsValid() || !media.IsValid)
                {
                    return uri;
                }

                MediaProfile profile = await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx);

                if(profile.IsValid())
                {
                    // Asks for an RTSP stream URI for the profile; a failed call leaves the URI
                    // null.
                    var request = new OnvifMedia2.GetStreamUriRequest("RTSP", profile.Token);
                    OnvifMedia2.GetStreamUriResponse response = await media.Client.GetStreamUriAsync(request).EatExceptions();
                    uri = response?.Uri;
                }

                return uri;
            }

            /// <summary>
            /// Each public lookup opens its own channel and disposes it when done.
            /// </summary>
            public async Task<MediaProfile> GetProfileForChannel()
            {
                using DisposableClient<OnvifMedia2.Media2> media = await _parent.GetMedia2Service();
                
                return media.IsValid() && media.IsValid ? await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx) : null;
            }

            public async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
            {
                using DisposableClient<OnvifMedia2.Media2> media = await _parent.GetMedia2Service();
                
                return media.IsValid() && media.IsValid ? await GetVideoSourceForChannel(media.Client, _parent.EndpointInfo.ChannelIdx) : null;
            }

            public async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
            {
                using DisposableClient<OnvifMedia2.Media2> media = await _parent.GetMedia2Service();
                
                return media.IsValid() && media.IsValid ? await GetVideoAnalyticsForChannel(media.Client, _parent.EndpointInfo.ChannelIdx) : null;
            }

            /// <summary>
            /// Resolves the channel's profile in two round trips: first the video source
            /// configuration at channelIdx, then the profile list, keeping the first fixed profile
            /// whose video source token matches. Profiles that are not fixed are never chosen, so a
            /// channel without a fixed profile yields null.
            /// </summary>
            private async Task<MediaProfile> GetProfileForChannel(OnvifMedia2.Media2 client, ushort channelIdx)
            {
                MediaProfile profile = null;

                MediaVideoSourceConfiguration config = await GetVideoSourceForChannel(client, channelIdx);
                if(config.IsValid())
                {
                    // No single profile token is given, so all profiles are requested, with these
                    // configuration types filled in.
                    var request = new OnvifMedia2.GetProfilesRequest(null, new[]
                    {
                        "VideoSource",
                        "VideoEncoder",
                        "AudioSource",
                        "AudioEncoder",
                        "AudioOutput",
                        "AudioDecoder",
                        "PTZ",
                        "Metadata"
                    });

                    OnvifMedia2.GetProfilesResponse response = await client.GetProfilesAsync(request).EatExceptions();
                    Broker.AnalyticsConfig.Onvif.Media2.MediaProfile profileModel =
                        response?.Profiles.OrEmpty().FirstOrDefault(x =>
                                                                        x.@fixed &&
                                                                        x.Configurations?.VideoSource?.token == config.Token);

                    if(profileModel.IsValid())
                    {
                        profile = new MediaProfile
                        {
                            IsFixed = profileModel.@fixed,
                            Name = profileModel.Name,
                            Token = profileModel.token
                        };

                        // Copies the video source token and, when present, its bounds into the
                        // result, so callers get the configuration without a second lookup.
                        if(profileModel?.Configurations?.VideoSource.IsValid() ?? false)
                        {
                            profile.VideoSourceConfiguration =
                                new MediaVideoSourceConfiguration
                                {
                                    Token = profileModel.Configurations.VideoSource.token
                                };

                            if(profileModel.Configurations.VideoSource.Bounds.IsValid())
                            {
                                profile.VideoSourceConfiguration.Bounds =
                                    new Rect(profileModel.Configurations.VideoSource.Bounds.x,
                                             profileModel.Configurations.VideoSource.Bounds.y,
                                             profileModel.Configurations.VideoSource.Bounds.width, profileModel.Configurations.VideoSource.Bounds.height);
                            }
                        }
                    }
                }

                return profile;
            }

            /// <summary>
            /// Picks the configuration by position: channel 0 takes the first entry in the reply.
            /// An index past the end, or a failed call, gives null.
            /// </summary>
            private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel(OnvifMedia2.Media2 client, ushort channelIdx)
            {
                MediaVideoSourceConfiguration config = null;

                var request = new OnvifMedia2.GetVideoSourceConfigurationsRequest(null, null);
                OnvifMedia2.GetVideoSourceConfigurationsResponse response = await client.GetVideoSourceConfigurationsAsync(request).EatExceptions();

                OnvifMedia2.VideoSourceConfiguration configModel = response?.Configurations.OrEmpty().ElementAtOrDefault(channelIdx);
                if(configModel.IsValid())
                {
                    config = new MediaVideoSourceConfiguration
                    {
                        Token = configModel.token
                    };

                    if(configModel.Bounds.IsValid())
                    {
                        config.Bounds = new Rect(configModel.Bounds.x,
                                                 configModel.Bounds.y,
                                                 configModel.Bounds.width, configModel.Bounds.height);
                    }
                }

                return config;
            }

            /// <summary>
            /// Builds on GetProfileForChannel, so it needs a fixed profile; it then takes the first
            /// analytics configuration listed for that profile's token.
            /// </summary>
            private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel(OnvifMedia2.Media2 client, ushort channelIdx)
            {
                MediaVideoAnalyticsConfiguration config = null;

                MediaProfile profile = await GetProfileForChannel(client, channelIdx);
                if(profile.IsValid())
                {
                    var request = new OnvifMedia2.GetAnalyticsConfigurationsRequest(null, profile.Token);

                    OnvifMedia2.GetAnalyticsConfigurationsResponse response =
                        await client.GetAnalyticsConfigurationsAsync(request).EatExceptions();

                    OnvifMedia2.VideoAnalyticsConfiguration configModel =
                        response?.Configurations.OrEmpty().FirstOrDefault();

                    if(configModel.IsValid())
                    {
                        config = new MediaVideoAnalyticsConfiguration { Token = configModel.token };
                    }
                }

                return config;
            }
        }

        /// <summary>
        /// Same lookups against the older media service and with the same matching rules; only the
        /// request shapes differ, since profiles carry their video source configuration directly
        /// and analytics configurations come from the compatible list for a profile.
        /// </summary>
        private class MediaService : IMediaService
        {
            private readonly DirectOnvifService _parent;

            public MediaService(DirectOnvifService parent)
            {
                _parent = parent;
            }

            public async Task<string> GetSnapshotUri()
            {
                string snapshotUri = null;
                using DisposableClient<OnvifMedia.Media> media = await _parent.GetMediaService();
                if(!media.IsValid() || !media.IsValid)
                {
                    return snapshotUri;
                }

                MediaProfile profile = await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx);

                if(profile.IsValid())
                {
                    OnvifMedia.MediaUri response = await media.Client.GetSnapshotUriAsync(profile.Token).EatExceptions();
                    snapshotUri = response?.Uri;
                }

                return snapshotUri;
            }

            public async Task<string> GetFirstRtspUri()
            {
                string uri = null;
                using DisposableClient<OnvifMedia.Media> media = await _parent.GetMediaService();
                if(!media.IsValid() || !media.IsValid)
                {
                    return uri;
                }

                MediaProfile profile = await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx);

                if(profile.IsValid())
                {
                    // Asks for a unicast RTP stream carried over RTSP.
                    var request = new OnvifMedia.StreamSetup
                    {
                        Stream = OnvifMedia.StreamType.RTPUnicast,
                        Transport = new OnvifMedia.Transport
                        {
                            Protocol = OnvifMedia.TransportProtocol.RTSP
                        }
                    };

                    OnvifMedia.MediaUri response = await media.Client.GetStreamUriAsync(request, profile.Token).EatExceptions();
                    uri = response?.Uri;
                }

                return uri;
            }

            public async Task<MediaProfile> GetProfileForChannel()
            {
                using DisposableClient<OnvifMedia.Media> media = await _parent.GetMediaService();
                
                return media.IsValid() && media.IsValid ? await GetProfileForChannel(media.Client, _parent.EndpointInfo.ChannelIdx) : null;
            }

            public async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
            {
                using DisposableClient<OnvifMedia.Media> media = await _parent.GetMediaService();
                
                return media.IsValid() && media.IsValid ? await GetVideoSourceForChannel(media.Client, _parent.EndpointInfo.ChannelIdx) : null;
            }

            public async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
            {
                using var media = await _parent.GetMediaService();
                if(!media.IsValid() || !media.IsValid)
                {
                    return null;
                }

                return await GetVideoAnalyticsForChannel(media.Client, _parent.EndpointInfo.ChannelIdx);
            }

            /// <summary>
            /// Same matching as the newer helper: the video source configuration at channelIdx,
            /// then the first fixed profile that uses its token.
            /// </summary>
            private async Task<MediaProfile> GetProfileForChannel(OnvifMedia.Media client, ushort channelIdx)
            {
                MediaProfile profile = null;

                MediaVideoSourceConfiguration config = await GetVideoSourceForChannel(client, channelIdx);
                if(config.IsValid())
                {
                    var request = new OnvifMedia.GetProfilesRequest();
                    OnvifMedia.GetProfilesResponse response = await client.GetProfilesAsync(request).EatExceptions();

                    OnvifMedia.Profile profileModel =
                        response?.Profiles.OrEmpty().FirstOrDefault(x =>
                                                                        x.@fixed &&
                                                                        x.VideoSourceConfiguration?.token == config.Token);

                    if(profileModel.IsValid())
                    {
                        profile = new MediaProfile
                        {
                            IsFixed = profileModel.@fixed,
                            Name = profileModel.Name,
                            Token = profileModel.token
                        };

                        if(profileModel.VideoSourceConfiguration.IsValid())
                        {
                            profile.VideoSourceConfiguration =
                                new MediaVideoSourceConfiguration { Token = profileModel.VideoSourceConfiguration.token };

                            if(profileModel.VideoSourceConfiguration.Bounds.IsValid())
                            {
                                profile.VideoSourceConfiguration.Bounds =
                                    new Rect(profileModel.VideoSourceConfiguration.Bounds.x,
                                             profileModel.VideoSourceConfiguration.Bounds.y,
                                             profileModel.VideoSourceConfiguration.Bounds.width, profileModel.VideoSourceConfiguration.Bounds.height);
                            }
                        }
                    }
                }

                return profile;
            }

            /// <summary>
            /// Positional pick as in the newer helper; an index out of range or a failed call gives
            /// null.
            /// </summary>
            private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel(OnvifMedia.Media client, ushort channelIdx)
            {
                MediaVideoSourceConfiguration config = null;

                var request = new OnvifMedia.GetVideoSourceConfigurationsRequest();
                OnvifMedia.GetVideoSourceConfigurationsResponse response = await client.GetVideoSourceConfigurationsAsync(request).EatExceptions();

                OnvifMedia.VideoSourceConfiguration configModel = response?.Configurations.OrEmpty().ElementAtOrDefault(channelIdx);
                if(configModel.IsValid())
                {
                    config = new MediaVideoSourceConfiguration { Token = configModel.token };
                    if(configModel.Bounds.IsValid())
                    {
                        config.Bounds = new Rect(configModel.Bounds.x,
                                                 configModel.Bounds.y,
                                                 configModel.Bounds.width, configModel.Bounds.height);
                    }
                }

                return config;
            }

            /// <summary>
            /// Takes the first analytics configuration the device lists as compatible with the
            /// channel's fixed profile; no profile or an empty list gives null.
            /// </summary>
            private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel(OnvifMedia.Media client, ushort channelIdx)
            {
                MediaVideoAnalyticsConfiguration config = null;

                MediaProfile profile = await GetProfileForChannel(client, channelIdx);
                if(profile.IsValid())
                {
                    var request = new OnvifMedia.GetCompatibleVideoAnalyticsConfigurationsRequest(profile.Token);
                    OnvifMedia.GetCompatibleVideoAnalyticsConfigurationsResponse response =
                        await client.GetCompatibleVideoAnalyticsConfigurationsAsync(request).EatExceptions();

                    OnvifMedia.VideoAnalyticsConfiguration configModel =
                        response?.Configurations.OrEmpty().FirstOrDefault();

                    if(configModel.IsValid())
                    {
                        config = new MediaVideoAnalyticsConfiguration { Token = configModel.token };
                    }
                }

                return config;
            }
        }

        #endregion
    }
}
