/*
 * Connects to two kinds of endpoint: a network camera, reached with the camera's user and password
 * through SendDigestAsync, and the Elevate cloud API, reached with a bearer token. Camera
 * operations first post an ONVIF GetDeviceInformation request. They then read or change the
 * camera's Elevate connection settings at one of two paths, and write the path that answered into
 * the camera info. Cloud operations start from LoginToElevate, which returns a JWT whose expiry
 * comes from its "exp" claim; callers pass that token to the site, camera, license and token
 * calls. Public methods report failures through an Outcome error text, and a static certificate
 * callback accepts certificate errors only from camera hosts registered by the URL builder, never
 * from the Elevate host.
 */
using Broker.Common.Extensions;
using Broker.Common.Services.Elevate.Types;
using Broker.Common.Services.Elevate.Types.Responses;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.DaemonLib.Services.LogPipe;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;

namespace Broker.Common.Services.Elevate
{
    using Utilities = Broker.Common.Types.Utilities;

    /// <summary>
    /// An instance holds two HttpClient objects whose default headers are cleared and set again at
    /// the start of each request method, so a header set for one call, such as a bearer token or a
    /// Referer, does not carry into the next one; the endpoint info properties are read once per
    /// call into a local.
    /// </summary>
    internal class ElevateService : IElevateService
    {
        /// <summary>
        /// Camera-side paths: the ONVIF device service answers the SOAP requests below, the login
        /// page is sent only as the Referer of the priming request, and
        /// GetCameraElevateSettingsCore tries the two settings paths in order, reaching the second
        /// only when the first fails.
        /// </summary>
        private const string CameraDeviceServicePath = "/onvif/device_service";
        private const string CameraRefererPath = "/web/login.shtml";
        private const string CameraElevateSettingsPath = "/elevate/settings-connection";
        private const string CameraElevateSettingsPath2 = "/cloud-analytics/settings-connection";
        /// <summary>
        /// Elevate API paths, combined with the Elevate client's base address; the ones ending in
        /// Fmt take one string.Format argument, so companyId "7" gives "/api/company/7/sites".
        /// </summary>
        private const string ElevateLoginPath = "/api/login";
        private const string ElevateVersionPath = "/api/version";
        private const string ElevateSitesPathFmt = "/api/company/{0}/sites";
        private const string ElevateCompanyLicenseFmt = "/api/licenses/company/{0}";
        /// <summary>
        /// The site id is placed in the query string as given, so "abc" yields
        /// "/api/cameras?siteId=abc&amp;include=hardware".
        /// </summary>
        private const string ElevateCamerasPathFmt = "/api/cameras?siteId={0}&include=hardware";
        private const string ElevateTokensPath = "/api/tokens";
        /// <summary>
        /// The form content type is the one the SOAP requests in EnsureCookie and GetScopes are
        /// sent with; JSON is used for every body sent to the camera settings path and to the
        /// Elevate API.
        /// </summary>
        private const string ContentTypeFormUrlEncoded = "application/x-www-form-urlencoded";
        private const string ContentTypeJson = "application/json";
        private const string BearerScheme = "Bearer";
        /// <summary>
        /// ONVIF GetDeviceInformation as a SOAP 1.2 envelope; EnsureCookie posts it and checks only
        /// the status code, never the body of the reply.
        /// </summary>
        private const string GetDeviceInformationSoapRequest = @"   <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:ns1=""http://www.onvif.org/ver10/device/wsdl"">
       <soap:Body>
           <ns1:GetDeviceInformation/>
       </soap:Body>
   </soap:Envelope>";
        /// <summary>
        /// ONVIF GetScopes envelope; GetScopes parses the XML reply into an Envelope and maps each
        /// scope entry.
        /// </summary>
        private const string GetScopesSoapRequest = @"    <soap:Envelope xmlns:soap=""http://www.w3.org/2003/05/soap-envelope"" xmlns:ns1=""http://www.onvif.org/ver10/device/wsdl"">
        <soap:Body>
            <ns1:GetScopes/>
        </soap:Body>
    </soap:Envelope>";

        /// <summary>
        /// Both clients come from the factory by name, so their handlers, base addresses and
        /// timeouts are whatever the registration of those names supplies.
        /// </summary>
        private readonly HttpClient _cameraHttpClient;
        private readonly HttpClient _elevateHttpClient;
        private readonly ILogPipeService<ElevateService> _logger;
        private readonly IUtilitiesService _utilities;

        /// <summary>
        /// Static so that the static certificate callback can read it; volatile so that a value
        /// written by a constructor on one thread is seen by a handshake running on another.
        /// </summary>
        private static volatile Uri _elevateBaseAddress;
        /// <summary>
        /// Used as a case-insensitive set of host names whose certificates may fail validation; the
        /// byte values carry nothing, and this class only ever adds entries.
        /// </summary>
        private static readonly ConcurrentDictionary<string, byte> _cameraHosts = new ConcurrentDictionary<string, byte>(StringComparer.OrdinalIgnoreCase);

        public ElevateService(IHttpClientFactory httpClientFactory, ILogPipeService<ElevateService> logger, IUtilitiesService utilities)
        {
            _cameraHttpClient = httpClientFactory.CreateClient("CameraHttpClient");
            _elevateHttpClient = httpClientFactory.CreateClient("ElevateHttpClient");
            // Only a configured base address overwrites the shared static, so with several
            // instances the most recently constructed one that has a base address decides which
            // host the certificate callback treats as Elevate.
            if (_elevateHttpClient.BaseAddress != null)
            {
                _elevateBaseAddress = _elevateHttpClient.BaseAddress;
            }
            _logger = logger;
            _utilities = utilities;
        }

        /// <summary>
        /// Runs once, before the class is first used, and replaces the process-wide
        /// ServicePointManager callback, so it governs certificate checks for HttpWebRequest-based
        /// connections throughout the process, not only for this class.
        /// </summary>
        static ElevateService()
        {
            System.Net.ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) =>
            {
                // A certificate that validates without errors is accepted for any host.
                if (sslPolicyErrors == SslPolicyErrors.None)
                {
                    return true;
                }

                // Cameras commonly present certificates of their own; the Elevate cloud service must present a valid one.
                var elevateBaseAddress = _elevateBaseAddress;
                // When sender is not an HttpWebRequest, webRequest is null; the Elevate test is
                // skipped and the final expression returns false.
                var webRequest = sender as System.Net.HttpWebRequest;
                // Any certificate error on the Elevate host rejects the connection, even when that
                // host name was also added to the camera set.
                if (elevateBaseAddress != null && webRequest?.RequestUri != null &&
                    string.Equals(webRequest.RequestUri.Host, elevateBaseAddress.Host, StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                return webRequest?.RequestUri != null && _cameraHosts.ContainsKey(webRequest.RequestUri.Host);
            };

            // Raises the default number of concurrent connections per endpoint for
            // ServicePoint-based requests to 100.
            System.Net.ServicePointManager.DefaultConnectionLimit = 100;
        }

        /// <summary>
        /// Must be set by the caller before any camera method; each method copies it to a local and
        /// returns an "Invalid CameraEndpointInfo" error when either validity check fails.
        /// </summary>
        public CameraEndpointInfo CameraEndpointInfo { get; set; }
        /// <summary>
        /// Read the same way by LoginToElevate, the only method that uses the Elevate user and
        /// password.
        /// </summary>
        public ElevateEndpointInfo ElevateEndpointInfo { get; set; }

        /// <summary>
        /// Reduces GetCameraElevateSettingsCore to a yes/no answer: any failure there, whether a
        /// failed priming request, a bad response or a serial number under 5 characters, comes back
        /// as "Unsupported camera".
        /// </summary>
        public async Task<Outcome> CameraCanElevate()
        {
            var outcome = new Outcome();

            var cameraInfo = CameraEndpointInfo;
            // Both checks must pass; with short-circuit evaluation the IsValid property is read
            // only after the extension check has succeeded.
            if (!cameraInfo.IsValid() || !cameraInfo.IsValid)
            {
                outcome.Error = $"Invalid {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            // Only the Success flag is kept; the settings and the detailed error from the core
            // call are dropped.
            outcome.Success = (await GetCameraElevateSettingsCore(cameraInfo)).Success;
            if (!outcome.Success)
            {
                outcome.Error = "Unsupported camera";
            }

            return outcome;
        }

        /// <summary>
        /// Not async: an invalid camera info is answered with an already completed task, otherwise
        /// the core method's task is returned directly, and its own catch turns exceptions into
        /// error outcomes.
        /// </summary>
        public Task<Outcome<CameraElevateSettingsResponse>> GetCameraElevateSettings()
        {
            var cameraInfo = CameraEndpointInfo;
            if (!cameraInfo.IsValid() || !cameraInfo.IsValid)
            {
                var result = new Outcome<CameraElevateSettingsResponse>(null, $"Invalid {nameof(CameraEndpointInfo)}");
                _logger.LogWarning(result.Error);
                return Task.FromResult(result);
            }

            return GetCameraElevateSettingsCore(cameraInfo);
        }

        /// <summary>
        /// Performs one GET with a token from LoginToElevate and accepts the result only when the
        /// status is a success, the body passes IsValid, it deserializes, and its Data passes
        /// IsValid; each failing step sets its own error and logs a warning.
        /// </summary>
        public async Task<Outcome<ElevateCamerasResponse>> GetElevateCameras(string token, string siteId)
        {
            var outcome = new Outcome<ElevateCamerasResponse>();

            if (!token.IsValid() || !siteId.IsValid())
            {
                // The error names the first invalid parameter, checking token before siteId.
                outcome.Error = !token.IsValid() ? "Token parameter is invalid" : !siteId.IsValid() ? "SiteId parameter is invalid" : "Invalid parameter";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                var elevateCamerasPath = string.Format(ElevateCamerasPathFmt, siteId);
                // The Elevate client must have a base address; if it is null, reading AbsoluteUri
                // throws and the catch below turns that into an error outcome.
                var url = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, elevateCamerasPath);

                // Clearing first drops any header left on this shared client by an earlier call
                // before the bearer token is set.
                _elevateHttpClient.DefaultRequestHeaders.Clear();
                _elevateHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(BearerScheme, token);

                // The response is disposed when the block exits on every path, including the early
                // error returns.
                using (var response = await _elevateHttpClient.GetAsync(url))
                {
                    if (!response.IsValid() || !response.IsSuccessStatusCode)
                    {
                        outcome.Error = $"Failed to get Elevate cameras at {ElevateCamerasPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    // The body is read only after the status check and must pass IsValid before
                    // deserialization is attempted.
                    var content = await response.Content.ReadAsStringAsync();
                    if (!content.IsValid())
                    {
                        outcome.Error = $"Received invalid response from {ElevateCamerasPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var camerasResponse = _utilities.FromJson<ElevateCamerasResponse>(content);
                    if (!camerasResponse.IsValid())
                    {
                        outcome.Error = $"Unable to deserialize response from {ElevateCamerasPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    if (!camerasResponse.Data.IsValid())
                    {
                        outcome.Error = $"Data is not valid in response from {ElevateCamerasPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    // Result holds the whole deserialized response, not only its Data.
                    outcome.Result = camerasResponse;
                    return outcome;
                }
            }
            catch (Exception ex)
            {
                // Any exception from building the URL, sending the request or reading the body
                // ends here; its message goes into the error and the exception is logged.
                outcome.Error = $"{nameof(GetElevateCameras)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(GetElevateCameras)}");
                return outcome;
            }
        }

        /// <summary>
        /// Follows the same request and validation chain as GetElevateCameras, but the last check
        /// applies to the first entry of Data rather than to Data as a whole.
        /// </summary>
        public async Task<Outcome<ElevateLicenseResponse>> GetElevateCompanyLicense(string token, string companyId)
        {
            var outcome = new Outcome<ElevateLicenseResponse>();

            if (!token.IsValid() || !companyId.IsValid())
            {
                outcome.Error = !token.IsValid() ? "Token parameter is invalid" : !companyId.IsValid() ? "CompanyId parameter is invalid" : "Invalid parameter";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                var elevateCompanyLicensePath = string.Format(ElevateCompanyLicenseFmt, companyId);
                var url = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, elevateCompanyLicensePath);

                _elevateHttpClient.DefaultRequestHeaders.Clear();
                _elevateHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(BearerScheme, token);

                using (var response = await _elevateHttpClient.GetAsync(url))
                {
                    if (!response.IsValid() || !response.IsSuccessStatusCode)
                    {
                        outcome.Error = $"Failed to get Elevate company license at {ElevateCompanyLicenseFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    if (!content.IsValid())
                    {
                        outcome.Error = $"Received invalid response from {ElevateCompanyLicenseFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var elevateLicense = _utilities.FromJson<ElevateLicenseResponse>(content);
                    if (!elevateLicense.IsValid())
                    {
                        outcome.Error = $"Unable to deserialize response from {ElevateCompanyLicenseFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    // If Data is null, the null-conditional makes the negated value null and ??
                    // true turns it into a failure; otherwise the first element, or its default
                    // when Data is empty, must pass IsValid.
                    if (!elevateLicense.Data?.FirstOrDefault().IsValid() ?? true)
                    {
                        outcome.Error = $"Data is not valid in response from {ElevateCompanyLicenseFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    outcome.Result = elevateLicense;
                    return outcome;
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(GetElevateCompanyLicense)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(GetElevateCompanyLicense)}");
                return outcome;
            }
        }

        /// <summary>
        /// Requires CameraElevateSettingsPath to be already set, which GetCameraElevateSettingsCore
        /// writes on the camera info it is given. It then primes the camera, PUTs a JSON disconnect
        /// request to that path, and treats the call as done only when the camera answers with
        /// settings that carry a valid serial number.
        /// </summary>
        public async Task<Outcome> RemoveCameraFromElevate()
        {
            var outcome = new Outcome();

            var cameraInfo = CameraEndpointInfo;
            if (!cameraInfo.IsValid() || !cameraInfo.IsValid)
            {
                outcome.Error = $"Invalid {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            // Checked before any request, so nothing is sent until a settings read has recorded
            // which path this camera answers on.
            if (!cameraInfo.CameraElevateSettingsPath.IsValid())
            {
                outcome.Error = $"{nameof(cameraInfo.CameraElevateSettingsPath)} is not set in {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                // A failed priming request returns EnsureCookie's own error, which that method has
                // already logged.
                var cameraCookieOutcome = await EnsureCookie(cameraInfo);
                if (!cameraCookieOutcome.Success)
                {
                    outcome.Error = cameraCookieOutcome.Error;
                    return outcome;
                }

                var url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), cameraInfo.CameraElevateSettingsPath);
                // Clears the Referer that EnsureCookie set, so only the priming request carries
                // it.
                _cameraHttpClient.DefaultRequestHeaders.Clear();

                var disconnectRequest = new DisconnectCloudRequest("disconnect");
                // The request object is serialized to JSON by the utilities service and sent as a
                // UTF-8 body with the JSON content type.
                var requestBodyJson = _utilities.ToJson(disconnectRequest);

                using (var body = new StringContent(requestBodyJson, Encoding.UTF8, ContentTypeJson))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Put, url) { Content = body })
                    {
                        // The request, its body and the response are each disposed by their own
                        // using block, innermost first.
                        using (var response = await _cameraHttpClient.SendDigestAsync(request, cameraInfo.User, cameraInfo.Password))
                        {
                            if (!response.IsValid() || !response.IsSuccessStatusCode)
                            {
                                outcome.Error = $"Failed to remove camera from Elevate at {cameraInfo.CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var content = await response.Content.ReadAsStringAsync();
                            if (!content.IsValid())
                            {
                                outcome.Error = $"Received invalid response from {cameraInfo.CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var elevateSettings = _utilities.FromJson<CameraElevateSettingsResponse>(content);
                            if (!elevateSettings.IsValid())
                            {
                                outcome.Error = $"Unable to deserialize response from {cameraInfo.CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // Unlike the settings read, this accepts any serial number that passes
                            // IsValid, with no minimum length.
                            if (!elevateSettings.CameraSerialNumber.IsValid())
                            {
                                outcome.Error = $"Serial number is not valid in response from {cameraInfo.CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            outcome.Success = true;
                            return outcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(RemoveCameraFromElevate)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(RemoveCameraFromElevate)}");
                return outcome;
            }
        }

        /// <summary>
        /// Reads the current settings and decides from two flags. Provisioned.Current true is
        /// reported as already provisioned by an Elevate site. Provision.Current true means the
        /// connection is already enabled and nothing is sent. Only when both flags are false does
        /// it PUT a JSON connect request.
        /// </summary>
        public async Task<Outcome> ProvisionCamera()
        {
            var outcome = new Outcome();

            var cameraInfo = CameraEndpointInfo;
            if (!cameraInfo.IsValid() || !cameraInfo.IsValid)
            {
                outcome.Error = $"Invalid {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            // Same requirement as RemoveCameraFromElevate; the check runs before the settings read
            // below, so the path that read might record cannot help this call.
            if (!cameraInfo.CameraElevateSettingsPath.IsValid())
            {
                outcome.Error = $"{nameof(cameraInfo.CameraElevateSettingsPath)} is not set in {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                // The core read makes its own EnsureCookie request, so no separate priming is done
                // here.
                var elevateResponseOutcome = await GetCameraElevateSettingsCore(cameraInfo);
                if (!elevateResponseOutcome.Success)
                {
                    outcome.Error = elevateResponseOutcome.Error;
                    return outcome;
                }

                // Both flag objects must pass IsValid before their Current values are read.
                if (!elevateResponseOutcome.Result.Provisioned.IsValid() || !elevateResponseOutcome.Result.Provision.IsValid())
                {
                    outcome.Error = $"Invalid Elevate settings response";
                    _logger.LogWarning(outcome.Error);
                    return outcome;
                }

                // Provisioned is checked first, so a camera with both flags true is reported as an
                // error rather than as success.
                if (elevateResponseOutcome.Result.Provisioned.Current)
                {
                    outcome.Error = $"Camera has already been provisioned by an Elevate site";
                    _logger.LogWarning(outcome.Error);
                    return outcome;
                }

                if (elevateResponseOutcome.Result.Provision.Current)
                {
                    //already enabled, so just return success
                    outcome.Success = true;
                    return outcome;
                }

                var url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), cameraInfo.CameraElevateSettingsPath);
                // The clear comes after the settings read and drops the Referer left by its
                // priming request.
                _cameraHttpClient.DefaultRequestHeaders.Clear();

                var connectRequest = new ConnectCloudRequest("connect");
                var requestBodyJson = _utilities.ToJson(connectRequest);

                using (var body = new StringContent(requestBodyJson, Encoding.UTF8, ContentTypeJson))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Put, url) { Content = body })
                    {
                        // Only the status code decides success; the body of the reply is not read.
                        using (var response = await _cameraHttpClient.SendDigestAsync(request, cameraInfo.User, cameraInfo.Password))
                        {
                            if (!response.IsValid() || !response.IsSuccessStatusCode)
                            {
                                outcome.Error = $"Failed to provision camera at {cameraInfo.CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            outcome.Success = true;
                            return outcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(ProvisionCamera)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(ProvisionCamera)}");
                return outcome;
            }
        }

        /// <summary>
        /// POSTs the credentials from ElevateEndpointInfo as JSON to the login path and returns the
        /// login response with TokenExpiration filled in from the JWT's "exp" claim. Callers pass
        /// its Token to the bearer-authenticated methods. No bearer header is set here, and the
        /// clear removes any left by an earlier call.
        /// </summary>
        public async Task<Outcome<ElevateLoginResponse>> LoginToElevate()
        {
            var outcome = new Outcome<ElevateLoginResponse>();

            var elevateInfo = ElevateEndpointInfo;
            if (!elevateInfo.IsValid() || !elevateInfo.IsValid)
            {
                outcome.Error = $"Invalid {nameof(ElevateEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                var elevateLoginUrl = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, ElevateLoginPath);
                _elevateHttpClient.DefaultRequestHeaders.Clear();

                var loginRequest = new ElevateLoginRequest(elevateInfo.User, elevateInfo.Password, false);
                var requestBodyJson = _utilities.ToJson(loginRequest);

                using (var body = new StringContent(requestBodyJson, Encoding.UTF8, ContentTypeJson))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Post, elevateLoginUrl) { Content = body })
                    {
                        // The same user and password go both into the JSON body and to
                        // SendDigestAsync.
                        using (var response = await _elevateHttpClient.SendDigestAsync(request, elevateInfo.User, elevateInfo.Password))
                        {
                            if (!response.IsValid() || !response.IsSuccessStatusCode)
                            {
                                outcome.Error = $"Failed to login to Elevate at {ElevateLoginPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var content = await response.Content.ReadAsStringAsync();
                            if (!content.IsValid())
                            {
                                outcome.Error = $"Received invalid response from {ElevateLoginPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var loginResponse = _utilities.FromJson<ElevateLoginResponse>(content);
                            if (!loginResponse.IsValid())
                            {
                                outcome.Error = $"Unable to deserialize response from {ElevateLoginPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // The token must pass IsValid before it is decoded.
                            if (!loginResponse.Token.IsValid())
                            {
                                outcome.Error = $"Login token is not valid in response from {ElevateLoginPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // The decoded payload must exist and hold an "exp" claim; otherwise
                            // the login fails even though a token was received.
                            var jwtPayload = JwtHelper.DecodeJwtPayload(loginResponse.Token);
                            if (jwtPayload == null || !jwtPayload.TryGetValue("exp", out var expValue))
                            {
                                outcome.Error = $"Login jwt does not contain expiration time in response from {ElevateLoginPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // exp counts seconds since the Unix epoch, so "1000" becomes the
                            // instant 1000 seconds after it, with a zero offset; a value
                            // long.Parse cannot read, such as "1000.5", throws and ends up as an
                            // error outcome in the catch below.
                            var tokenExpiration = DateTimeOffset.FromUnixTimeSeconds(long.Parse(expValue.ToString())); //this is an unix timestamp, will convert it to DateTimeOffset
                            loginResponse.TokenExpiration = tokenExpiration;

                            outcome.Result = loginResponse;
                            return outcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(LoginToElevate)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(LoginToElevate)}");
                return outcome;
            }
        }

        /// <summary>
        /// POSTs a JSON body built from siteId and serialNumber to the tokens path with the bearer
        /// token and returns the deserialized response once its Data passes IsValid.
        /// </summary>
        public async Task<Outcome<ElevateTokensResponse>> AddCameraToElevate(string token, string siteId, string serialNumber)
        {
            var outcome = new Outcome<ElevateTokensResponse>();

            // The non-short-circuit & evaluates both the siteId and the serialNumber check; the
            // guard fails when any of the three values is invalid.
            if (!token.IsValid() || !(siteId.IsValid() & serialNumber.IsValid()))
            {
                // The error names the first invalid value in the order token, siteId,
                // serialNumber.
                outcome.Error = !token.IsValid() ? "Token parameter is invalid" : !siteId.IsValid() ? "SiteId parameter is invalid" : !serialNumber.IsValid() ? "SerialNumber parameter is invalid" : "Invalid parameter";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                var elevateTokenUrl = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, ElevateTokensPath);

                _elevateHttpClient.DefaultRequestHeaders.Clear();
                // The token goes in as a Bearer Authorization header on the shared client, right
                // after the clear.
                _elevateHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(BearerScheme, token);

                var tokenRequest = new AddCameraToElevateRequest(siteId, serialNumber);
                var tokenRequestJson = _utilities.ToJson(tokenRequest);
                using (var body = new StringContent(tokenRequestJson, Encoding.UTF8, ContentTypeJson))
                {
                    // Unlike the camera calls and the login, this uses PostAsync directly, so the
                    // bearer header is the only credential sent.
                    using (var response = await _elevateHttpClient.PostAsync(elevateTokenUrl, body))
                    {
                        if (!response.IsValid() || !response.IsSuccessStatusCode)
                        {
                            outcome.Error = $"Failed to add camera to Elevate at {ElevateTokensPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        var content = await response.Content.ReadAsStringAsync();
                        if (!content.IsValid())
                        {
                            outcome.Error = $"Received invalid response from {ElevateTokensPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        var sitesResponse = _utilities.FromJson<ElevateTokensResponse>(content);
                        if (!sitesResponse.IsValid())
                        {
                            outcome.Error = $"Unable to deserialize response from {ElevateTokensPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        if (!sitesResponse.Data.IsValid())
                        {
                            outcome.Error = $"Data is not valid in response from {ElevateTokensPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        outcome.Result = sitesResponse;
                        return outcome;
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(AddCameraToElevate)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(AddCameraToElevate)}");
                return outcome;
            }
        }

        /// <summary>
        /// Lists the sites of a company with the bearer token; the request and the validation chain
        /// match GetElevateCameras, with Data required to pass IsValid.
        /// </summary>
        public async Task<Outcome<ElevateSitesResponse>> GetElevateSites(string token, string companyId)
        {
            var outcome = new Outcome<ElevateSitesResponse>();

            if (!token.IsValid() || !companyId.IsValid())
            {
                outcome.Error = !token.IsValid() ? "Token parameter is invalid" : !companyId.IsValid() ? "CompanyId parameter is invalid" : "Invalid parameter";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                var elevateSitesPath = string.Format(ElevateSitesPathFmt, companyId);
                var url = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, elevateSitesPath);

                _elevateHttpClient.DefaultRequestHeaders.Clear();
                _elevateHttpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue(BearerScheme, token);

                using (var response = await _elevateHttpClient.GetAsync(url))
                {
                    if (!response.IsValid() || !response.IsSuccessStatusCode)
                    {
                        outcome.Error = $"Failed to get sites for Elevate at {ElevateSitesPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    if (!content.IsValid())
                    {
                        outcome.Error = $"Received invalid response from {ElevateSitesPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var sitesResponse = _utilities.FromJson<ElevateSitesResponse>(content);
                    if (!sitesResponse.IsValid())
                    {
                        outcome.Error = $"Unable to deserialize response from {ElevateSitesPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    if (!sitesResponse.Data.IsValid())
                    {
                        outcome.Error = $"Data is not valid in response from {ElevateSitesPathFmt}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    outcome.Result = sitesResponse;
                    return outcome;
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"GetSites: {ex.Message}";
                _logger.LogError(ex, "Threw while GetSites");
                return outcome;
            }
        }

        /// <summary>
        /// The only Elevate call that needs neither a token nor endpoint info; clearing the headers
        /// keeps a bearer token from an earlier call off this request, and the result counts only
        /// when its Status passes IsValid.
        /// </summary>
        public async Task<Outcome<ElevateVersionResponse>> GetElevateVersion()
        {
            var outcome = new Outcome<ElevateVersionResponse>();

            try
            {
                var url = Utilities.CombineUrl(_elevateHttpClient.BaseAddress.AbsoluteUri, ElevateVersionPath);

                _elevateHttpClient.DefaultRequestHeaders.Clear();

                using (var response = await _elevateHttpClient.GetAsync(url))
                {
                    if (!response.IsValid() || !response.IsSuccessStatusCode)
                    {
                        outcome.Error = $"Failed to get Elevate version at {ElevateVersionPath}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var content = await response.Content.ReadAsStringAsync();
                    if (!content.IsValid())
                    {
                        outcome.Error = $"Received invalid response from {ElevateVersionPath}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    var elevateVersion = _utilities.FromJson<ElevateVersionResponse>(content);
                    if (!elevateVersion.IsValid())
                    {
                        outcome.Error = $"Unable to deserialize response from {ElevateVersionPath}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    if (!elevateVersion.Status.IsValid())
                    {
                        outcome.Error = $"{nameof(elevateVersion.Status)} is not valid in response from {ElevateVersionPath}";
                        _logger.LogWarning(outcome.Error);
                        return outcome;
                    }

                    outcome.Result = elevateVersion;
                    return outcome;
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(GetElevateVersion)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(GetElevateVersion)}");
                return outcome;
            }
        }

        /// <summary>
        /// Primes the camera, then POSTs the ONVIF GetScopes envelope to the device service and
        /// converts the XML reply into CameraScope pairs of definition and item.
        /// </summary>
        public async Task<Outcome<CameraScopesResponse>> GetScopes()
        {
            var outcome = new Outcome<CameraScopesResponse>();

            var cameraInfo = CameraEndpointInfo;
            if (!cameraInfo.IsValid() || !cameraInfo.IsValid)
            {
                outcome.Error = $"Invalid {nameof(CameraEndpointInfo)}";
                _logger.LogWarning(outcome.Error);
                return outcome;
            }

            try
            {
                // A failed priming request ends the call with EnsureCookie's error before the
                // scopes request is sent.
                var cameraCookieOutcome = await EnsureCookie(cameraInfo);
                if (!cameraCookieOutcome.Success)
                {
                    outcome.Error = cameraCookieOutcome.Error;
                    return outcome;
                }

                var url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), CameraDeviceServicePath);
                _cameraHttpClient.DefaultRequestHeaders.Clear();

                // The SOAP body goes out with the form content type, the same as the priming
                // request in EnsureCookie.
                using (var body = new StringContent(GetScopesSoapRequest, Encoding.UTF8, ContentTypeFormUrlEncoded))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = body })
                    {
                        using (var response = await _cameraHttpClient.SendDigestAsync(request, cameraInfo.User, cameraInfo.Password))
                        {
                            if (!response.IsValid() || !response.IsSuccessStatusCode)
                            {
                                outcome.Error = $"Failed to receive response from {CameraDeviceServicePath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var content = await response.Content.ReadAsStringAsync();
                            if (!content.IsValid())
                            {
                                outcome.Error = $"Received invalid response from {CameraDeviceServicePath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            var envelope = _utilities.FromXml<Envelope>(content);
                            // A null Envelope, Body or GetScopesResponse makes the expression
                            // null, and ?? true turns it into a failure; otherwise
                            // GetScopesResponse must pass IsValid.
                            if (!envelope?.Body?.GetScopesResponse?.IsValid() ?? true)
                            {
                                outcome.Error = $"Unable to deserialize response from {CameraDeviceServicePath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // Each entry becomes one CameraScope, and Select keeps the order of
                            // the reply.
                            var cameraScopes = envelope.Body.GetScopesResponse.Select(x => new CameraScope(x.ScopeDef, x.ScopeItem)).ToArray();
                            outcome.Result = new CameraScopesResponse(cameraScopes);
                            return outcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(GetScopes)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(GetScopes)}");
                return outcome;
            }
        }

        /// <summary>
        /// Sends the ONVIF GetDeviceInformation request with a Referer that points at the camera's
        /// login page and reports success from the status code alone. Every camera operation here
        /// calls it after validation and stops when it fails. The body of the reply is not read.
        /// </summary>
        private async Task<Outcome> EnsureCookie(CameraEndpointInfo cameraInfo)
        {
            var outcome = new Outcome();

            try
            {
                // This device service URL is the same one GetScopes posts to.
                var url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), CameraDeviceServicePath);
                _cameraHttpClient.DefaultRequestHeaders.Clear();
                // The Referer is set on the shared client, so it goes out with this request;
                // callers clear the headers again before their next request.
                _cameraHttpClient.DefaultRequestHeaders.Referrer = new Uri(GetReferer(cameraInfo));
                
                using (var body = new StringContent(GetDeviceInformationSoapRequest, Encoding.UTF8, ContentTypeFormUrlEncoded))
                {
                    using (var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = body })
                    {
                        using (var response = await _cameraHttpClient.SendDigestAsync(request, cameraInfo.User, cameraInfo.Password))
                        {
                            if (!response.IsValid() || !response.IsSuccessStatusCode)
                            {
                                outcome.Error = $"Failed to receive response from {CameraDeviceServicePath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            outcome.Success = true;
                            return outcome;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                outcome.Error = $"{nameof(EnsureCookie)}: {ex.Message}";
                _logger.LogError(ex, $"Threw while {nameof(EnsureCookie)}");
                return outcome;
            }
        }

        /// <summary>
        /// Shared by CameraCanElevate, GetCameraElevateSettings and ProvisionCamera. After priming,
        /// it GETs the settings from the stored path, or from /elevate/settings-connection when the
        /// stored path is null, and on a failed status retries once at
        /// /cloud-analytics/settings-connection. The body from whichever request answered must
        /// deserialize and carry a serial number of at least 5 characters.
        /// </summary>
        private async Task<Outcome<CameraElevateSettingsResponse>> GetCameraElevateSettingsCore(CameraEndpointInfo cameraInfo)
        {
            var outcome = new Outcome<CameraElevateSettingsResponse>();

            try
            {
                // A failed priming request ends the read before any settings request, so
                // CameraCanElevate reports such a camera as unsupported as well.
                var cameraCookieOutcome = await EnsureCookie(cameraInfo);
                if (!cameraCookieOutcome.Success)
                {
                    outcome.Error = cameraCookieOutcome.Error;
                    return outcome;
                }

                var content = default(string);
                // ?? replaces only null, so an empty stored path is passed to CombineUrl as it is
                // rather than replaced by the default.
                var url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), cameraInfo.CameraElevateSettingsPath ?? CameraElevateSettingsPath);

                _cameraHttpClient.DefaultRequestHeaders.Clear();

                using (var request = new HttpRequestMessage(HttpMethod.Get, url))
                {
                    using (var response = await _cameraHttpClient.SendDigestAsync(request, cameraInfo.User, cameraInfo.Password))
                    {
                        // The fallback does not depend on which path was tried first: any failed
                        // status leads to the /cloud-analytics path, even when that was the stored
                        // path.
                        if (!response.IsValid() || !response.IsSuccessStatusCode)
                        {
                            //try /cloud-analytics path
                            url = Utilities.CombineUrl(GetBaseUrl(cameraInfo), CameraElevateSettingsPath2);
                            // The second request is sent inside the first response's using block,
                            // so that response is still undisposed while the second is in flight.
                            using (var request2 = new HttpRequestMessage(HttpMethod.Get, url))
                            {
                                using (var response2 = await _cameraHttpClient.SendDigestAsync(request2, cameraInfo.User, cameraInfo.Password))
                                {
                                    if (!response2.IsValid() || !response2.IsSuccessStatusCode)
                                    {
                                        outcome.Error = $"Failed to receive response from {CameraElevateSettingsPath2}, probably unsupported";
                                        // Logged at debug level, since a camera that answers
                                        // neither path is the case CameraCanElevate reports as
                                        // unsupported.
                                        _logger.LogDebug(outcome.Error);
                                        return outcome;
                                    }

                                    content = await response2.Content.ReadAsStringAsync();
                                    if (!content.IsValid())
                                    {
                                        outcome.Error = $"Received invalid response from {CameraElevateSettingsPath2}";
                                        _logger.LogWarning(outcome.Error);
                                        return outcome;
                                    }

                                    // The path is recorded before the body is deserialized, so it
                                    // stays set even when the checks below reject the response.
                                    cameraInfo.CameraElevateSettingsPath = CameraElevateSettingsPath2;
                                }
                            }
                        }
                        else
                        {
                            content = await response.Content.ReadAsStringAsync();
                            if (!content.IsValid())
                            {
                                outcome.Error = $"Received invalid response from {CameraElevateSettingsPath}";
                                _logger.LogWarning(outcome.Error);
                                return outcome;
                            }

                            // A stored path is kept when the first request succeeds; only one that
                            // fails IsValid is replaced with the default path.
                            if (!cameraInfo.CameraElevateSettingsPath.IsValid())
                            {
                                cameraInfo.CameraElevateSettingsPath = CameraElevateSettingsPath;
                            }
                        }
                    
                        // This runs inside the first response's using block, so that response
                        // stays open until the settings have been checked.
                        var elevateSettings = _utilities.FromJson<CameraElevateSettingsResponse>(content);
                        if (!elevateSettings.IsValid())
                        {
                            outcome.Error = $"Unable to deserialize response from {CameraElevateSettingsPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        if (!elevateSettings.CameraSerialNumber.IsValid())
                        {
                            outcome.Error = $"Camera serial number is not valid in response from {CameraElevateSettingsPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        // For example "12345" passes, while "1234" fails here with the "too short"
                        // error.
                        if (elevateSettings.CameraSerialNumber.Length < 5)
                        {
                            outcome.Error = $"Camera serial number is too short in response from {CameraElevateSettingsPath}";
                            _logger.LogWarning(outcome.Error);
                            return outcome;
                        }

                        outcome.Result = elevateSettings;
                        return outcome;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either request or from reading a body end here as an error
                // outcome.
                outcome.Error = $"GetElevateConnectionSettings: {ex.Message}";
                _logger.LogError(ex, "Threw while GetElevateConnectionSettings");
                return outcome;
            }
        }

        /// <summary>
        /// TlsEnabled selects https; otherwise plain http is used.
        /// </summary>
        private string GetScheme(CameraEndpointInfo cameraInfo) => cameraInfo.TlsEnabled ? "https" : "http";
        private string GetBaseUrl(CameraEndpointInfo cameraInfo)
        {
            var baseUrl = $"{GetScheme(cameraInfo)}://{cameraInfo.Host}:{cameraInfo.Port}";
            TrustCameraHost(baseUrl);
            return baseUrl;
        }

        /// <summary>
        /// Lets the host of a camera URL present a certificate of its own (see the static constructor).
        /// </summary>
        internal static void TrustCameraHost(string url)
        {
            // A URL that does not parse is ignored; TryAdd leaves an existing entry unchanged, and
            // because comparison ignores case, "CAM1" and "cam1" are one entry.
            if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                _cameraHosts.TryAdd(uri.Host, 0);
            }
        }
        private string GetReferer(CameraEndpointInfo cameraInfo) => Utilities.CombineUrl(GetBaseUrl(cameraInfo), CameraRefererPath);
    }
}
