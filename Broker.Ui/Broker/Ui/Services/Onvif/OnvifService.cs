/*
 * Talks to one ONVIF camera at a time using the endpoint given to SetEndpointInfo. The device
 * service is addressed directly from host and port. Every other service (media, media2, analytics,
 * rules, PTZ) is found by namespace in the device's GetServices list and then built as a SOAP
 * client with HTTP digest credentials. Media work goes through two IMediaService implementations,
 * and on each call the Media2 one is chosen if the device lists that namespace. Many device
 * replies go into a static memory cache keyed by call name plus endpoint, so repeated lookups of
 * services, profiles, URIs and supported rules skip the network. Many failures are logged or
 * swallowed and come back as null, false, empty lists or default values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reactive;
using System.Reactive.Linq;
using System.Security.Principal;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using Broker.Ui.Extensions;
using Broker.Ui.Onvif.Analytics;
using Broker.Ui.Onvif.Device;
using Broker.Ui.Onvif.Media;
using Broker.Ui.Onvif.Media2;
using Broker.Ui.Onvif.Ptz2;
using Broker.Ui.Services.Onvif.Types;
using Broker.Ui.Services.Onvif.Types.Abstractions.Media;
using Broker.Ui.Services.Onvif.Types.Abstractions.Media.Types;
using Broker.Ui.Services.Onvif.Types.Primitives;
using Broker.Ui.Services.Rtsp;
using Broker.Ui.Services.Rtsp.Types;
using Broker.Ui.Types;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Preset = Broker.Ui.Services.Onvif.Types.Preset;
using Profile = Broker.Ui.Onvif.Media.Profile;
using MediaProfile = Broker.Ui.Services.Onvif.Types.Abstractions.Media.Types.MediaProfile;
using VideoAnalyticsConfiguration = Broker.Ui.Onvif.Media.VideoAnalyticsConfiguration;
using VideoSourceConfiguration = Broker.Ui.Onvif.Media.VideoSourceConfiguration;
// ReSharper disable InconsistentNaming

namespace Broker.Ui.Services.Onvif
{
    /// <summary>
    /// Callers must set the endpoint first; every client factory here returns null until
    /// EndpointInfoSet is true.
    /// </summary>
    internal class OnvifService : IOnvifService
    {
        #region Medias

        #region MediaNamepsace

        private const string MediaNamespace = "http://www.onvif.org/ver10/media/wsdl";

        private async Task<DisposableClient<MediaClient>> GetMediaService()
        {
            return await GetClient<MediaClient>(MediaNamespace);
        }
        #endregion

        #region Media2Namepsace

        private const string Media2Namespace = "http://www.onvif.org/ver20/media/wsdl";

        private async Task<DisposableClient<Media2Client>> GetMedia2Service()
        {
            return await GetClient<Media2Client>(Media2Namespace);
        }

        // Note: This uses the cached version of the devices's getservices result not the actual device
        private async Task<bool> Media2Supported()
        {
            // When the cached GetServices array is present it is searched directly. Otherwise
            // GetService fetches and caches it, and Media2 counts as supported when a service
            // entry for that namespace comes back.
            return _cache.TryGetValue(GetCacheKey(_info, KeyDeviceGS), out var cres) &&
                   cres is Service[] services
                ? services.Any(x => x.Namespace == Media2Namespace)
                : await GetService(Media2Namespace) != null;
        }
        #endregion

        #region Media Abstraction

        private async Task<IMediaService> GetNewestMediaService()
        {
            // Decided again on every call, so the choice follows the cached service list of the
            // current endpoint. Both implementations exist from construction.
            return await Media2Supported()
                ? _media2
                : _media;
        }

        /// <summary>
        ///     Returns the snapshot uri from the device
        /// </summary>
        public async Task<string> GetSnapshotUri()
        {
            // The inner await picks the implementation; the outer one runs its snapshot URI
            // lookup.
            return await (await GetNewestMediaService()).GetSnapshotUri();
        }

        /// <summary>
        ///     Returns first rtsp uri from device
        /// </summary>
        public async Task<string> GetFirstRtspUri()
        {
            return await (await GetNewestMediaService()).GetFirstRtspUri();
        }

        /// <summary>
        /// Returns the "main" (fixed) profile
        /// </summary>
        private async Task<MediaProfile> GetProfileForChannel()
        {
            return await (await GetNewestMediaService()).GetProfileForChannel();
        }

        /// <summary>
        /// Returns the video source config attached to the "main" profile
        /// </summary>
        private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
        {
            return await (await GetNewestMediaService()).GetVideoSourceForChannel();
        }

        /// <summary>
        /// Returns the VA config
        /// </summary>
        private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
        {
            return await (await GetNewestMediaService()).GetVideoAnalyticsForChannel();
        }

        /// <summary>
        /// Both implementations keep a back-reference to this service and read its endpoint info
        /// and client factories on each call, so they follow later SetEndpointInfo calls.
        /// </summary>
        private void MediaAbstraction()
        {
            _media  = new MediaService(this);
            _media2 = new Media2Service(this);
        }
        #endregion
        #endregion

        #region Data

        private readonly IRtspService                               _rtsp;
        private readonly ILogger<OnvifService>                      _logger;
        private          MediaService                               _media;
        private          Media2Service                              _media2;
        /// <summary>
        /// Host, port, credentials and channel index of the current camera; replaced wholesale by
        /// SetEndpointInfo.
        /// </summary>
        private          OnvifEndpointInfo                          _info;
        public           bool                                      EndpointInfoSet => _info.IsValid();
        /// <summary>
        /// Static, so cached replies are shared by every OnvifService instance. GetCacheKey appends
        /// the endpoint info's string form to each key to keep entries for different endpoints
        /// apart.
        /// </summary>
        private static readonly Microsoft.Extensions.Caching.Memory.MemoryCache _cache = new(new MemoryCacheOptions());
        
        #endregion

        #region Construction

        public OnvifService(ILogger<OnvifService> logger, IRtspService rtsp)
        {
            _logger = logger;
            _rtsp   = rtsp;

            MediaAbstraction();
        }

        #endregion

        #region Private

        /// <summary>
        /// Each call asks the Utilities resolver for an HttpClient; GetSnapshots takes one per
        /// subscription and sets its timeout.
        /// </summary>
        private HttpClient GetNewHttpClient()
        {
            return Utilities.Resolve<HttpClient>();
        }
        #endregion

        #region Public

        /// <summary>
        /// Swaps the target camera without touching the cache, since cache keys carry the endpoint.
        /// </summary>
        public void SetEndpointInfo(OnvifEndpointInfo info)
        {
            _info = info;
        }

        #region Higher Order Functions
        /// <summary>
        /// The only client built from host and port alone, at the fixed ONVIF device path; all
        /// other services are discovered through it. Callers wrap the result in using and test
        /// IsValid, because it is null when the endpoint is unset or construction threw.
        /// </summary>
        private async Task<DisposableClient<DeviceClient>> GetDeviceService()
        {
            DisposableClient<DeviceClient> client = null;

            if (!EndpointInfoSet)
            {
                _logger.LogWarning("Attempted to GetDeviceService, endpoint not set");

                return client;
            }

            try
            {
                // Client construction runs on the thread pool; any exception is logged below and
                // leaves the result null.
                client = await Task.Run(() =>
                {
                    return new DeviceClient(
                        new OnvifBinding(false),
                        new EndpointAddress($"http://{_info.Host}:{_info.Port}/onvif/device_service"))
                     {
                         ClientCredentials =
                         {
                             HttpDigest =
                             {
                                 AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation,
                                 ClientCredential          = new NetworkCredential(_info.Username, _info.Password)
                             }
                         }
                     }.Disposable();
                });
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                                 "Threw while GetDeviceService");
            }

            return client;
        }

        private async Task<DisposableClient<AnalyticsEnginePortClient>> GetAnalyticsService()
        {
            return await GetClient<AnalyticsEnginePortClient>(AnalyticsNamespace);
        }

        /// <summary>
        /// The rule engine port and the analytics engine port share the analytics namespace entry,
        /// so both are built from the same service address.
        /// </summary>
        private async Task<DisposableClient<RuleEnginePortClient>> GetRuleService()
        {
            return await GetClient<RuleEnginePortClient>(AnalyticsNamespace);
        }

        private async Task<DisposableClient<PTZClient>> GetPtz2Service()
        {
            return await GetClient<PTZClient>(Ptz2Namespace);
        }

        // Note: This uses the cached version of the devices's getservices result not the actual device
        public async Task<bool> HasPtz2Support()
        {
            // Support here means a client could be built, which requires the PTZ2 namespace in the
            // service list; no PTZ call is made.
            using var ptz2 = await GetPtz2Service();
            return ptz2.IsValid();
        }

        /// <summary>
        /// Generic factory for every discovered service. It looks up the namespace's XAddr through
        /// GetService, then creates T by reflection with a binding and that address. Credentials
        /// are set through dynamic because the constraint only guarantees ICommunicationObject,
        /// which has no ClientCredentials member. An unset endpoint, an unlisted namespace or a
        /// throw each give null, with a log entry.
        /// </summary>
        private async Task<DisposableClient<T>> GetClient<T>(string onvifNamespace) where T : class, ICommunicationObject
        {
            DisposableClient<T> client = null;

            if (!EndpointInfoSet)
            {
                _logger.LogWarning("Attempted to GetClient for {OnvifNamespace}, endpoint not set",
                                   onvifNamespace);

                return client;
            }

            try
            {
                // Served from the cached service list after the first call per endpoint.
                var service = await GetService(onvifNamespace);

                if (service.IsValid())
                {
                    client = await Task.Run(() =>
                    {
                        // T must have a constructor taking a binding and an endpoint address, or
                        // Activator throws and the catch below logs it.
                        dynamic instance = Activator.CreateInstance(typeof(T),
                                                                    new OnvifBinding(false),
                                                                    new EndpointAddress(service.XAddr));

                        instance.ClientCredentials.HttpDigest.AllowedImpersonationLevel = TokenImpersonationLevel.Impersonation;
                        instance.ClientCredentials.HttpDigest.ClientCredential          = new NetworkCredential(_info.Username, _info.Password);

                        return (instance as T).Disposable();
                    });
                }
                else
                {
                    _logger.LogWarning(
                                       "Attempted to GetClient for {OnvifNamespace}, service is null",
                                       onvifNamespace);
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                                 "Threw while GetClient");
            }

            return client;
        }
        #endregion

        #region Camera Brand
        /// <summary>
        /// Resolves the brand in this order: a cached name, then supported rules from the
        /// DranetiaAdvanced engine, then from the GalrarelAdvanced engine, then the manufacturer
        /// from GetDeviceInformation. When both engines are present the Dranetia constant wins.
        /// Only a name that passes IsValid is cached, with NeverRemove priority, so a device that
        /// gave nothing is asked again next time.
        /// </summary>
        public async Task<CameraBrands> GetCameraBrand()
        {
            var cameraBrand = CameraBrands.Unknown;

            if (!EndpointInfoSet)
            {
                _logger.LogDebug("Attempted to GetCameraBrand, endpoint not set");

                return cameraBrand;
            }

            const string dranetia    = "Dranetia";
            const string galrarel = "Galrarel";
            var          cacheKey = GetCacheKey(_info, KeyDeviceGDI);

            // The cached value is the raw name, so the brand mapping below runs on every call.
            if (!_cache.TryGetValue(cacheKey, out string model))
            {
                if (await HasDranetiaAdvancedAnalytics())
                {
                    model = dranetia;
                }
                else if (await HasGalrarelAdvancedAnalytics())
                {
                    model = galrarel;
                }
                else
                {
                    var request = new GetDeviceInformationRequest();

                    using var device = await GetDeviceService();
                    if (device.IsValid())
                    {
                        // A failed or swallowed call leaves res null, and model stays unset.
                        var res = await Task.Run(() => device.Client.GetDeviceInformationAsync(request)).EatExceptions();

                        model = res?.Manufacturer;
                    }
                }

                if (model.IsValid())
                {
                    _cache.Set(cacheKey, model, new MemoryCacheEntryOptions
                    {
                        Priority = CacheItemPriority.NeverRemove
                    });
                }
            }

            // Matching is case-insensitive but on the whole string, so a manufacturer name with
            // any extra words maps to Unknown.
            if (model.IsValid())
            {
                if (model.InsensitiveEquals(dranetia))
                {
                    cameraBrand = CameraBrands.Dranetia;
                }
                else if (model.InsensitiveEquals(galrarel))
                {
                    cameraBrand = CameraBrands.Galrarel;
                }
            }

            return cameraBrand;
        }
        #endregion

        #region Analytics

        /// <summary>
        /// True if any supported rule comes from either advanced engine. All three checks refetch
        /// the list, but GetSupportedRules answers from the cache once the device has replied for
        /// the same analytics token.
        /// </summary>
        public async Task<bool> HasPelravelAdvancedAnalytics()
        {
            var rules = await GetPelravelSupportedRules();
            return rules.Any();
        }

        public async Task<bool> HasDranetiaAdvancedAnalytics()
        {
            var rules = await GetPelravelSupportedRules();
            return rules.Any(x => x.Engine == RuleInfo.Engines.DranetiaAdvanced);
        }

        public async Task<bool> HasGalrarelAdvancedAnalytics()
        {
            var rules = await GetPelravelSupportedRules();
            return rules.Any(x => x.Engine == RuleInfo.Engines.GalrarelAdvanced);
        }

        /// <summary>
        /// Looks among the analytics modules the channel's analytics configuration supports for
        /// VideoAnalyticsModule in the GalrarelTypesNamespace. Returns true only if that module
        /// declares a ChipGenerationEnable parameter. The module list is cached per analytics
        /// configuration token.
        /// </summary>
        public async Task<bool> HasAnnexSupport()
        {
            const string vaModule       = "VideoAnalyticsModule";
            const string chipGeneration = "ChipGenerationEnable";
            var          supported      = false;

            using var analytics = await GetAnalyticsService();

            if (!analytics.IsValid())
            {
                return supported;
            }

            var analyticConfig = await GetVideoAnalyticsForChannel();
            // With no analytics configuration, modules stays null and the result is false.
            var modules = analyticConfig.IsValid()
                ? await _cache.GetOrCreateEx(GetCacheKey(_info,
                                                         $"{KeyAnalyticsGSAM}.{analyticConfig.Token}"),
                                             analytics.Client.GetSupportedAnalyticsModules,
                                             analyticConfig.Token)
                : null;
            // XmlQualifiedName equality compares both the local name and the namespace, so a
            // same-named module in another namespace does not match.
            var module = modules?.AnalyticsModuleDescription?.FirstOrDefault(x => x.Name.Equals(new XmlQualifiedName(vaModule, GalrarelTypesNamespace)));

            if (module.IsValid())
            {
                supported = module.Parameters.SimpleItemDescription.Any(x => x.Name == chipGeneration);
            }

            return supported;
        }

        /// <summary>
        /// Returns an empty Size when the channel has no video source configuration or it carries
        /// no bounds.
        /// </summary>
        public async Task<Size> GetVideoSourceConfigurationBounds()
        {
            var bounds = new Size();
            var config = await GetVideoSourceForChannel();

            if (config.IsValid() && config.Bounds.IsValid())
            {
                bounds = new Size(config.Bounds.Width,
                                  config.Bounds.Height);
            }

            return bounds;
        }

        /// <summary>
        /// Galrarel Video Object (AVO) overlay metadata is sent out on RTSP Stream along with the
        /// exclusion and inclusion masks in the camera's location. This is a non-standard ONVIF
        /// method of getting this information.
        /// </summary>
        public async Task<Rect> GetAvoVideoSourceConfigurationBounds()
        {
            var bounds = new Rect();

            if (!EndpointInfoSet)
            {
                _logger.LogDebug("Attempted to GetAvoVideoSourceConfigurationBounds, endpoint not set");

                return bounds;
            }

            // The RTSP probe runs only when the cache has no entry for this endpoint. The entry is
            // kept with NeverRemove priority, so later calls return the stored Rect without
            // touching the stream.
            bounds = await _cache.GetOrCreateValue(GetCacheKey(_info,
                                                               KeyGAVSCB),
                                                   async () =>
                                                   {
                                                       var streamBounds = new Rect();
                                                       // Resolved through whichever media service is
                                                       // newest, so this depends on a valid channel
                                                       // profile.
                                                       var endpoint     = await GetFirstRtspUri();

                                                       _logger.LogDebug("Found RTSP URI {Endpoint}",
                                                                        endpoint);
                                                       
                                                       if (endpoint.IsValid())
                                                       {
                                                           // The RTSP request reuses the ONVIF username and
                                                           // password.
                                                           var rstpConfig = new RtspEndpointInfo
                                                           {
                                                               Endpoint = endpoint,
                                                               Username = _info.Username,
                                                               Password = _info.Password
                                                           };

                                                           streamBounds = await _rtsp.GetBounds(rstpConfig);
                                                       }

                                                       return streamBounds;
                                                   },
                                                   new MemoryCacheEntryOptions
                                                   {
                                                       // These don't appear to change much
                                                       Priority = CacheItemPriority.NeverRemove
                                                   });

            return bounds;
        }

        /// <summary>
        /// Lists the rule types the rule engine offers for the channel's analytics configuration,
        /// caching the reply per configuration token. Descriptions without a valid name are
        /// dropped. Any exception is logged and the rules collected so far are returned.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetSupportedRules()
        {
            var rules = new List<RuleInfo>();
            using var rule = await GetRuleService();

            try
            {
                if (!rule.IsValid())
                {
                    return rules;
                }

                var analyticConfig = await GetVideoAnalyticsForChannel();

                if (analyticConfig.IsValid())
                {
                    var res = await _cache.GetOrCreateEx(GetCacheKey(_info,
                                                                     $"{KeyRuleGSR}.{analyticConfig.Token}"),
                                                         rule.Client.GetSupportedRules,
                                                         analyticConfig.Token);

                    // A null reply falls through to the empty sequence; a reply without
                    // descriptions is handled by OrEmpty.
                    foreach (var description in res?.RuleDescription.OrEmpty() ?? Enumerable.Empty<ConfigDescription>())
                    {
                        if (description.Name.IsValid())
                        {
                            var info = new RuleInfo(description);

                            rules.Add(info);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                                 "Threw while GetSupportedRules");
            }

            return rules;
        }

        /// <summary>
        /// Keeps only rule types from the two advanced engines; everything else the device reports
        /// is ignored.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetPelravelSupportedRules()
        {
            var rules = await GetSupportedRules();

            return rules
                  .Where(x => x.Engine == RuleInfo.Engines.GalrarelAdvanced ||
                              x.Engine == RuleInfo.Engines.DranetiaAdvanced)
                  .ToList();
        }
        #endregion

        #region Raw Service actions

        /// <summary>
        /// Needs both a PTZ2 client and the channel's fixed profile, and returns false without a
        /// call if either is missing. The result reflects whether the goto task ran to completion,
        /// not anything in its reply.
        /// </summary>
        public async Task<bool> GoToHomePosition()
        {
            var success = false;
            using var ptz2 = await GetPtz2Service();

            if (!ptz2.IsValid())
            {
                return success;
            }

            var profile = await GetProfileForChannel();

            if (!profile.IsValid())
            {
                return success;
            }

            success = await Task.Run(() =>
            {
                return ptz2.Client.GotoHomePositionAsync(profile.Token, null);
            }).RanToCompletion();

            return success;
        }

        public async Task<bool> HomePositionSupported()
        {
            var success = false;
            using var ptz2 = await GetPtz2Service();

            if (!ptz2.IsValid())
            {
                return success;
            }

            var response = await Task.Run(ptz2.Client.GetNodesAsync).EatExceptions();

            // Only the first PTZ node is consulted; a missing reply, node list or node gives
            // false.
            success = response?.PTZNode?.FirstOrDefault()?.HomeSupported ?? false;

            return success;
        }

        /// <summary>
        /// An invalid preset token returns false before any client is created.
        /// </summary>
        public async Task<bool> GoToPreset(string presetToken)
        {
            var success = false;

            if (!presetToken.IsValid())
            {
                return success;
            }

            using var ptz2 = await GetPtz2Service();

            if (!ptz2.IsValid())
            {
                return success;
            }

            var profile = await GetProfileForChannel();

            if (!profile.IsValid())
            {
                return success;
            }

            success = await Task.Run(() =>
            {
                return ptz2.Client.GotoPresetAsync(profile.Token, presetToken, null);
            }).RanToCompletion();

            return success;
        }

        /// <summary>
        /// Each preset is built with its zero-based position in the device's list, so the first is
        /// 0 and the second 1. A missing client, profile or reply gives an empty list.
        /// </summary>
        public async Task<IReadOnlyList<Preset>> GetPresets()
        {
            var presets = new List<Preset>();
            using var ptz2 = await GetPtz2Service();

            if (!ptz2.IsValid())
            {
                return presets;
            }

            var profile = await GetProfileForChannel();

            if (profile.IsValid())
            {
                var res = await Task.Run(() =>
                {
                    return ptz2.Client.GetPresets(profile.Token);
                }).EatExceptions();

                if (res.IsValid())
                {
                    var preses = res.Select((x,
                                             y) => new Preset(x,
                                                              (ushort) y));

                    presets.AddRange(preses);
                }
            }

            return presets;
        }

        /// <summary>
        /// Reads the rules currently configured for the channel. Unlike GetSupportedRules this is
        /// not cached, so it reflects the device on every call. Unnamed rules are skipped.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetRules()
        {
            var rules = new List<RuleInfo>();
            using var rule = await GetRuleService();

            if (!rule.IsValid())
            {
                return rules;
            }

            var analyticConfig = await GetVideoAnalyticsForChannel();

            if (analyticConfig.IsValid())
            {
                var resp = await Task.Run(() => rule.Client.GetRules(analyticConfig.Token)).EatExceptions();

                foreach (var description in resp.OrEmpty())
                {
                    if (description.Name.IsValid())
                    {
                        var info = new RuleInfo(description);

                        rules.Add(info);
                    }
                }
            }

            return rules;
        }

        /// <summary>
        /// Updates as delete-then-create. The rule stored under name is deleted (skipped when name
        /// fails IsValid), then ruleInfo.Rule is created under the same analytics configuration.
        /// The delete's outcome is not checked, so a missing old rule does not block creation, and
        /// the returned flag reflects only the create.
        /// </summary>
        public async Task<bool> UpdateRule(RuleInfo ruleInfo,
                                           string   name)
        {
            var success = false;
            using var rule = await GetRuleService();

            if (!rule.IsValid() || !ruleInfo.IsValid() || !ruleInfo.IsRule)
            {
                return success;
            }

            var analyticConfig = await GetVideoAnalyticsForChannel();

            if (analyticConfig.IsValid())
            {
                if (name.IsValid())
                {
                    // Deleting by the previous name lets a renamed rule replace its old entry
                    // instead of sitting beside it.
                    await Task.Run(() => rule.Client.DeleteRules(analyticConfig.Token,
                                                                 new[] { name })).RanToCompletion();
                }

                success = await Task.Run(() => rule.Client.CreateRules(analyticConfig.Token,
                                                                       new[] { ruleInfo.Rule })).RanToCompletion();
            }

            return success;
        }

        /// <summary>
        /// Deletes by name under the channel's analytics configuration; false when the client or
        /// configuration is missing or the call did not complete.
        /// </summary>
        public async Task<bool> DeleteRule(string name)
        {
            var success = false;
            using var rule = await GetRuleService();

            if (!rule.IsValid())
            {
                return success;
            }

            var analyticConfig = await GetVideoAnalyticsForChannel();

            if (analyticConfig.IsValid())
            {
                success = await Task.Run(() => rule.Client.DeleteRules(analyticConfig.Token,
                                                                       new[] { name })).RanToCompletion();
            }

            return success;
        }

        /// <summary>
        /// Same engine filter as GetPelravelSupportedRules, applied to the configured rules.
        /// </summary>
        public async Task<IReadOnlyList<RuleInfo>> GetPelravelRules()
        {
            var rules = await GetRules();

            return rules
                  .Where(x => x.Engine == RuleInfo.Engines.GalrarelAdvanced ||
                              x.Engine == RuleInfo.Engines.DranetiaAdvanced)
                  .ToList();
        }
        #endregion

        /// <summary>
        /// Returns the device's GetServices entry for one namespace, or null. A device client is
        /// still built on each call, even when the list comes from the cache.
        /// </summary>
        private async Task<Service> GetService(string onvifNamespace)
        {
            Service service = null;
            using var device = await GetDeviceService();

            if (!device.IsValid())
            {
                _logger.LogDebug("Attempted to GetService for {OnvifNamespace}, Device service is null",
                                 onvifNamespace);

                return service;
            }

            // The full list is cached under one key per endpoint, so only the first lookup per
            // endpoint reaches the device, and Media2Supported reads the same entry. The false
            // argument is GetServices' include-capability flag.
            var services = await _cache.GetOrCreateEx(GetCacheKey(_info,
                                                                  KeyDeviceGS),
                                                      device.Client.GetServices,
                                                      false);

            service = services
                     .OrEmpty()
                     .FirstOrDefault(x => x.Namespace == onvifNamespace);

            return service;
        }

        #endregion

        #region Required

        /// <summary>
        /// Login is judged by whether a GetNTP call with the configured credentials returns a valid
        /// reply; a missing client or a swallowed exception gives false.
        /// </summary>
        public async Task<bool> CanLogin()
        {
            var canLogin = false;
            using var device = await GetDeviceService();

            if (device.IsValid())
            {
                var res = await Task.Run(device.Client.GetNTPAsync).EatExceptions();

                canLogin = res.IsValid();
            }

            return canLogin;
        }

        /// <summary>
        /// Returns a cold observable: each subscription runs its own polling loop on the thread
        /// pool. The loop resolves the snapshot URI once, then requests an image, waits 250 ms, and
        /// repeats until the subscription token is cancelled, then completes. Failed or empty
        /// frames are skipped silently; only a missing URI or a thrown exception ends the stream
        /// with an error.
        /// </summary>
        public IObservable<byte[]> GetSnapshots()
        {
            if (!EndpointInfoSet)
            {
                _logger.LogWarning("Attempted to GetSnapshots, endpoint not set");

                // Fails immediately at creation time, so no polling task is started.
                return Observable.Throw<byte[]>(new Exception("Attempted to GetSnapshots, endpoint not set"));
            }

            return Observable.Create<byte[]>(async (observer,
                                                    token) =>
                                             {
                                                 await Task.Run(async () =>
                                                 {
                                                     // Checked again at subscription time, because
                                                     // SetEndpointInfo can change the endpoint between
                                                     // creating and subscribing.
                                                     if (!EndpointInfoSet)
                                                     {
                                                         _logger.LogWarning("Attempted to GetSnapshots, endpoint not set");

                                                         observer.OnError(new Exception("Attempted to GetSnapshots, endpoint not set"));

                                                         return;
                                                     }
                                                     
                                                     try
                                                     {
                                                         // Credentials and URI are read once per
                                                         // subscription, so a later SetEndpointInfo does not
                                                         // redirect a running stream.
                                                         var username = _info.Username;
                                                         var password = _info.Password;
                                                         var address  = await GetSnapshotUri();

                                                         if (address.IsValid())
                                                         {
                                                             var httpClient = GetNewHttpClient();

                                                             // Caps each single image request at two minutes.
                                                             httpClient.Timeout = TimeSpan.FromMinutes(2);

                                                             while (!token.IsCancellationRequested)
                                                             {
                                                                 var image = await GetNextImage(address,
                                                                                                httpClient,
                                                                                                username,
                                                                                                password);

                                                                 if (image.IsValid())
                                                                 {
                                                                     observer.OnNext(image);
                                                                 }

                                                                 // The delay ignores the token, so cancellation takes
                                                                 // effect after the current wait and request finish.
                                                                 await Task.Delay(TimeSpan.FromMilliseconds(250));
                                                             }

                                                             observer.OnCompleted();
                                                         }
                                                         else
                                                         {
                                                             observer.OnError(new Exception(
                                                                                  "Unable to GetSnapshotUri for some reason"));
                                                         }
                                                     }
                                                     catch (Exception ex)
                                                     {
                                                         observer.OnError(ex);
                                                     }
                                                 },
                                                       token);
                                             });
        }

        /// <summary>
        /// Makes one digest-authenticated GET. Returns the body bytes for a success status, and
        /// null for any other status or an exception, which GetSnapshots treats as a skipped frame.
        /// </summary>
        private async Task<byte[]> GetNextImage(string      address,
                                                HttpClient  httpClient,
                                                string      username,
                                                string      password)
        {
            byte[] image = null;

            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Get,
                                                           address);

                using var response = await httpClient.SendDigestAsync(request,
                                                                      username,
                                                                      password);

                if (response.IsSuccessStatusCode)
                {
                    image = await response.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception ex)
            {
                _logger.LogError(ex,
                                 "Threw while GetNextImage");
            }

            return image;
        }
        #endregion

        #region Implementations

        /// <summary>
        /// IMediaService over the ver10 Media client. ChannelIdx indexes the device's video source
        /// configuration list. The profile is the first fixed profile bound to that configuration's
        /// token, and the analytics configuration is the first one compatible with that profile.
        /// Each public method opens its own client, and the device replies are cached per endpoint.
        /// </summary>
        private class MediaService : IMediaService
        {
            private readonly OnvifService _parent;

            public MediaService(OnvifService parent)
            {
                _parent = parent;
            }

            #region Cache Keys

            private const string KeyMediaGP    = "Media.GetProfiles";
            private const string KeyMediaGSU   = "Media.GetSnapshotUri";
            private const string KeyMediaGVSC  = "Media.GetVideoSourceConfigurations";
            private const string KeyMediaGSUri = "Media.GetStreamUri";

            #endregion

            public async Task<string> GetSnapshotUri()
            {
                string snapshotUri = null;
                using var media = await _parent.GetMediaService();

                if (!media.IsValid())
                {
                    return snapshotUri;
                }

                // Profile lookup itself goes through the cached video source and profile lists.
                var profile = await GetProfileForChannel(media.Client,
                                                         _parent._info.ChannelIdx);

                if (profile.IsValid())
                {
                    // Cached per profile token. A missing reply leaves the URI null.
                    var snapshot = await _cache.GetOrCreateEx(GetCacheKey(_parent._info,
                                                                          $"{KeyMediaGSU}.{profile.Token}"),
                                                              media.Client.GetSnapshotUri,
                                                              profile.Token);

                    snapshotUri = snapshot?.Uri;
                }

                return snapshotUri;
            }

            public async Task<string> GetFirstRtspUri()
            {
                string uri = null;
                using var media = await _parent.GetMediaService();

                if (!media.IsValid())
                {
                    return uri;
                }

                var profile = await GetProfileForChannel(media.Client,
                                                         _parent._info.ChannelIdx);

                if (profile.IsValid())
                {
                    // Asks for an RTP unicast stream over RTSP; the reply is cached per profile
                    // token.
                    var streamUri = await _cache.GetOrCreateEx(GetCacheKey(_parent._info,
                                                                           $"{KeyMediaGSUri}.{profile.Token}"),
                                                               media.Client.GetStreamUri,
                                                               new StreamSetup
                                                               {
                                                                   Stream    = StreamType.RTPUnicast,
                                                                   Transport = new Transport { Protocol = TransportProtocol.RTSP }
                                                               },
                                                               profile.Token);

                    uri = streamUri?.Uri;
                }

                return uri;
            }

            public async Task<MediaProfile> GetProfileForChannel()
            {
                using var media = await _parent.GetMediaService();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetProfileForChannel(media.Client, _parent._info.ChannelIdx);
            }

            public async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
            {
                using var media = await _parent.GetMediaService();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetVideoSourceForChannel(media.Client, _parent._info.ChannelIdx);
            }

            public async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
            {
                using var media = await _parent.GetMediaService();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetVideoAnalyticsForChannel(media.Client, _parent._info.ChannelIdx);
            }

            /// <summary>
            /// Resolves the video source for the channel, then picks the first fixed profile whose
            /// video source token matches it. The result is copied into the shared MediaProfile
            /// type, with bounds only when the device sent them. Null when no configuration or
            /// matching profile exists.
            /// </summary>
            private async Task<MediaProfile> GetProfileForChannel(
                MediaClient client,
                ushort      channelIdx)
            {
                MediaProfile profile = null;

                var  config = await GetVideoSourceForChannel(client, channelIdx);


                if (config.IsValid())
                {
                    var matches = await _cache.GetOrCreateEx(
                                                             GetCacheKey(_parent._info,
                                                                         KeyMediaGP),
                                                             client.GetProfiles
                                                            );

                    // @fixed is the escaped form of the C# keyword; non-fixed profiles are never
                    // chosen.
                    var p = matches
                           .OrEmpty()
                           .FirstOrDefault(x => x.@fixed && x.VideoSourceConfiguration?.token == config.Token);

                    if (p.IsValid())
                    {
                        profile = new MediaProfile
                        {
                            IsFixed = p.@fixed,
                            Name    = p.Name,
                            Token   = p.token
                        };

                        if (p.VideoSourceConfiguration.IsValid())
                        {
                            profile.VideoSourceConfiguration = new MediaVideoSourceConfiguration
                            {
                                Token = p.VideoSourceConfiguration.token
                            };

                            if (p.VideoSourceConfiguration.Bounds.IsValid())
                            {
                                profile.VideoSourceConfiguration.Bounds =
                                    new Rect(p.VideoSourceConfiguration.Bounds.x,
                                             p.VideoSourceConfiguration.Bounds.y,
                                             p.VideoSourceConfiguration.Bounds.width,
                                             p.VideoSourceConfiguration.Bounds.height);
                            }
                        }
                    }
                }

                return profile;
            }

            private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel(
                MediaClient client,
                ushort      channelIdx)
            {
                MediaVideoSourceConfiguration config = null;

                // ElementAtOrDefault makes channel 0 the first configuration, and an index past
                // the end gives null instead of an exception.
                var first = (await _cache.GetOrCreateEx(
                                                        GetCacheKey(_parent._info,
                                                                    KeyMediaGVSC),
                                                        client.GetVideoSourceConfigurations,
                                                        new MemoryCacheEntryOptions
                                                        {
                                                            // Wish this didn't have to be done, its a really static call
                                                            Priority = CacheItemPriority.NeverRemove
                                                        }))
                                               .OrEmpty()
                                               .ElementAtOrDefault((int) channelIdx);


                if (first.IsValid())
                {
                    config = new MediaVideoSourceConfiguration
                    {
                        Token = first.token
                    };

                    if (first.Bounds.IsValid())
                    {
                        config.Bounds = new Rect(first.Bounds.x,
                                                 first.Bounds.y,
                                                 first.Bounds.width,
                                                 first.Bounds.height);
                    }
                }

                return config;
            }

            private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel(
                MediaClient client,
                ushort      channelIdx)
            {
                MediaVideoAnalyticsConfiguration config = null;
                var                              profile = await GetProfileForChannel(client,
                                                                                      channelIdx);

                if (profile.IsValid())
                {
                    // Only the first compatible configuration is used; an empty list gives null.
                    var first = (await _cache.GetOrCreateEx(
                                                            GetCacheKey(_parent._info,
                                                                        $"{KeyGCVAC}.{profile.Token}"),
                                                            client.GetCompatibleVideoAnalyticsConfigurations,
                                                            profile.Token))
                                            .OrEmpty()
                                            .FirstOrDefault();

                    if (first.IsValid())
                    {
                        config = new MediaVideoAnalyticsConfiguration
                        {
                            Token = first.token
                        };
                    }
                }

                return config;
            }
        }

        /// <summary>
        /// Same channel selection as MediaService over the ver20 Media2 client. Here the snapshot
        /// and stream calls return URI strings directly, GetProfiles takes a token filter and a
        /// list of configuration types, and analytics configurations are filtered by profile token.
        /// </summary>
        private class Media2Service : IMediaService
        {
            private readonly OnvifService _parent;

            public Media2Service(OnvifService parent)
            {
                _parent = parent;
            }

            #region Cache Keys

            private const string KeyMediaGP    = "Media.GetProfiles";
            private const string KeyMediaGSU   = "Media.GetSnapshotUri";
            private const string KeyMediaGVSC  = "Media.GetVideoSourceConfigurations";
            private const string KeyMediaGSUri = "Media.GetStreamUri";

            #endregion

            public async Task<string> GetSnapshotUri()
            {
                string snapshotUri = null;
                using var media = await _parent.GetMedia2Service();

                if (!media.IsValid())
                {
                    return snapshotUri;
                }

                var profile = await GetProfileForChannel(media.Client,
                                                         _parent._info.ChannelIdx);

                if (profile.IsValid())
                {
                    // Media2 returns the URI as a string, so no reply object is unwrapped; cached
                    // per profile token.
                    snapshotUri = await _cache.GetOrCreateEx(GetCacheKey(_parent._info,
                                                                         $"{KeyMediaGSU}.{profile.Token}"),
                                                             media.Client.GetSnapshotUri,
                                                             profile.Token);
                }

                return snapshotUri;
            }

            public async Task<string> GetFirstRtspUri()
            {
                string uri = null;
                using var media = await _parent.GetMedia2Service();

                if (!media.IsValid())
                {
                    return uri;
                }

                var profile = await GetProfileForChannel(media.Client,
                                                         _parent._info.ChannelIdx);

                if (profile.IsValid())
                {
                    // Media2 names the transport by the string "RTSP" rather than a StreamSetup.
                    uri = await _cache.GetOrCreateEx(GetCacheKey(_parent._info,
                                                                 $"{KeyMediaGSUri}.{profile.Token}"),
                                                     media.Client.GetStreamUri,
                                                     "RTSP",
                                                     profile.Token);
                }

                return uri;
            }

            public async Task<MediaProfile> GetProfileForChannel()
            {
                using var media = await _parent.GetMedia2Service();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetProfileForChannel(media.Client, _parent._info.ChannelIdx);
            }

            public async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel()
            {
                using var media = await _parent.GetMedia2Service();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetVideoSourceForChannel(media.Client, _parent._info.ChannelIdx);
            }

            public async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel()
            {
                using var media = await _parent.GetMedia2Service();

                if (!media.IsValid())
                {
                    return null;
                }

                return await GetVideoAnalyticsForChannel(media.Client, _parent._info.ChannelIdx);
            }

            private async Task<MediaProfile> GetProfileForChannel(
                Media2Client client,
                ushort       channelIdx)
            {
                MediaProfile profile = null;

                var  config = await GetVideoSourceForChannel(client, channelIdx);


                if (config.IsValid())
                {
                    // A null token asks for all profiles. The type list asks the device to fill in
                    // those configurations, which is what makes Configurations.VideoSource
                    // available for matching below.
                    var profiles = await _cache.GetOrCreateEx(
                                                              GetCacheKey(_parent._info,
                                                                          KeyMediaGP),
                                                              client.GetProfiles,
                                                              (string) null,
                                                              new[]
                                                              {
                                                                  "VideoSource",
                                                                  "VideoEncoder",
                                                                  "AudioSource",
                                                                  "AudioEncoder",
                                                                  "AudioOutput",
                                                                  "AudioDecoder",
                                                                  "PTZ",
                                                                  "Metadata"
                                                              }
                                                             );

                    // A profile whose Configurations is null cannot match, because the
                    // null-conditional chain compares null to the token.
                    var p = profiles
                           .OrEmpty()
                           .FirstOrDefault(x => x.@fixed && x.Configurations?.VideoSource?.token == config.Token);

                    if (p.IsValid())
                    {
                        profile = new MediaProfile
                        {
                            IsFixed = p.@fixed,
                            Name    = p.Name,
                            Token   = p.token
                        };

                        // Compared with true so a null Configurations counts as absent.
                        if (p.Configurations?.VideoSource.IsValid() == true)
                        {
                            profile.VideoSourceConfiguration = new MediaVideoSourceConfiguration
                            {
                                Token = p.Configurations.VideoSource.token
                            };

                            if (p.Configurations.VideoSource.Bounds.IsValid())
                            {
                                profile.VideoSourceConfiguration.Bounds =
                                    new Rect(p.Configurations.VideoSource.Bounds.x,
                                             p.Configurations.VideoSource.Bounds.y,
                                             p.Configurations.VideoSource.Bounds.width,
                                             p.Configurations.VideoSource.Bounds.height);
                            }
                        }
                    }
                }

                return profile;
            }

            private async Task<MediaVideoSourceConfiguration> GetVideoSourceForChannel(
                Media2Client client,
                ushort      channelIdx)
            {
                MediaVideoSourceConfiguration config = null;

                // Both tokens are null, asking for every configuration rather than one filtered by
                // configuration or profile.
                var first = (await _cache.GetOrCreateEx(
                                                        GetCacheKey(_parent._info,
                                                                    KeyMediaGVSC),
                                                        client.GetVideoSourceConfigurations,
                                                        (string) null,
                                                        (string) null,
                                                        new MemoryCacheEntryOptions
                                                        {
                                                            // Wish this didn't have to be done, its a really static call
                                                            Priority = CacheItemPriority.NeverRemove
                                                        }))
                                               .OrEmpty()
                                               .ElementAtOrDefault((int) channelIdx);

                if (first.IsValid())
                {
                    config = new MediaVideoSourceConfiguration
                    {
                        Token = first.token
                    };

                    if (first.Bounds.IsValid())
                    {
                        config.Bounds = new Rect(first.Bounds.x,
                                                 first.Bounds.y,
                                                 first.Bounds.width,
                                                 first.Bounds.height);
                    }
                }

                return config;
            }

            private async Task<MediaVideoAnalyticsConfiguration> GetVideoAnalyticsForChannel(
                Media2Client client,
                ushort       channelIdx)
            {
                MediaVideoAnalyticsConfiguration config = null;
                var                              profile = await GetProfileForChannel(client,
                                                                                      channelIdx);

                if (profile.IsValid())
                {
                    // No configuration token and the channel's profile token: asks for the
                    // analytics configurations attached to that profile.
                    var first = (await _cache.GetOrCreateEx(
                                                            GetCacheKey(_parent._info,
                                                                        $"{KeyGCVAC}.{profile.Token}"),
                                                            client.GetAnalyticsConfigurations,
                                                            (string) null,
                                                            profile.Token))
                                            .OrEmpty()
                                            .FirstOrDefault();

                    if (first.IsValid())
                    {
                        config = new MediaVideoAnalyticsConfiguration
                        {
                            Token = first.token
                        };
                    }
                }

                return config;
            }
        }
        #endregion

        #region External Service Strings

        #region GalrarelTypes

        public const string GalrarelTypesNamespace = "http://www.galrarel.com/onvif/ver10/galrarel-types";

        #endregion

        #region DranetiaAdvanced

        public const string DranetiaAdvancedNamespace = "urn:schemas-dranetia-com:onvif:advanced_analytics:1";

        #endregion

        #region Analytics

        /// <summary>
        /// Shared by the analytics engine and rule engine clients.
        /// </summary>
        private const string AnalyticsNamespace = "http://www.onvif.org/ver20/analytics/wsdl";

        #endregion

        #region Device

        private const string DeviceNamespace = "http://www.onvif.org/ver10/device/wsdl";

        #endregion

        #region PTZ

        public const string Ptz2Namespace = "http://www.onvif.org/ver20/ptz/wsdl";

        #endregion

        #endregion

        #region Cache Keys

        /// <summary>
        /// Each key is combined with the endpoint by GetCacheKey; calls made per profile or
        /// configuration also append that token to the key.
        /// </summary>
        private const string KeyDeviceGS       = "Device.GetServices";
        private const string KeyDeviceGDI      = "Device.GetDeviceInformation";
        private const string KeyAnalyticsGSAM  = "Analytics.GetSupportedAnalyticsModules";
        private const string KeyRuleGSR        = "Rule.GetSupportedRules";
        private const string KeyGCVAC          = "Media.GetCompatibleVideoAnalyticsConfigurations";
        private const string KeyGAVSCB         = "GetAvoVideoSourceConfigurationBounds";

        #endregion

        /// <summary>
        /// Produces "key.info". For example, GetSupportedRules passes "Rule.GetSupportedRules."
        /// plus the token as key, so each configuration of each endpoint gets its own entry.
        /// </summary>
        private static string GetCacheKey(OnvifEndpointInfo info,
                                          string            key)
        {
            return $"{key}.{info}";
        }
    }
}
