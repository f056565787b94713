// Stand-in camera (no device here): answers DirectOnvifService's SOAP calls on 127.0.0.1 from a CameraModel.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace OnvifCamera
{
    /// <summary>
    /// Serves one camera over HTTP on 127.0.0.1: the device, media2, analytics and PTZ services
    /// that the analytics configuration calls, and a JPEG snapshot. Each SOAP request is answered
    /// from the camera model, so rules created, modified or deleted are what later reads return.
    /// Requests are accepted without checking credentials.
    /// </summary>
    public sealed class OnvifCameraServer : IDisposable
    {
        private static readonly XNamespace S = "http://www.w3.org/2003/05/soap-envelope";
        private static readonly XNamespace Tt = CameraModel.Tt;
        private static readonly XNamespace Tds = "http://www.onvif.org/ver10/device/wsdl";
        private static readonly XNamespace Tr2 = "http://www.onvif.org/ver20/media/wsdl";
        private static readonly XNamespace Tan = CameraModel.Tan;
        private static readonly XNamespace Tptz = "http://www.onvif.org/ver20/ptz/wsdl";

        private readonly HttpListener _listener = new();

        public OnvifCameraServer(CameraModel camera, int port)
        {
            Camera = camera;
            Port = port;
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            _ = Task.Run(Serve);
        }

        public CameraModel Camera { get; }
        public int Port { get; }
        private string Url => $"http://127.0.0.1:{Port}";

        public void Dispose() => _listener.Close();

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }

                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, "application/soap+xml; charset=utf-8", Fault(e.Message));
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            if (context.Request.HttpMethod == "GET" && context.Request.Url.AbsolutePath == "/snapshot.jpg")
            {
                Write(context.Response, 200, "image/jpeg", Camera.Snapshot());
                return;
            }

            XElement request;
            // Only the first element of the SOAP Body is read, and the Header is never parsed. So
            // parameters that ONVIF requests carry are ignored: ProfileToken, ConfigurationToken,
            // GotoPreset's Speed, and GetServices' IncludeCapability. Every token reaches the one
            // camera model here, unlike an ONVIF device, which checks the profile or configuration
            // token it is given and faults when that token is unknown.
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                request = XDocument.Load(reader).Root!.Element(S + "Body")!.Elements().First();

            (XElement? body, string? error) = (context.Request.Url.AbsolutePath, request.Name.LocalName) switch
            {
                ("/onvif/device_service", "GetServices") => (new XElement(Tds + "GetServicesResponse",
                    Service("http://www.onvif.org/ver10/device/wsdl", "device_service"),
                    Service("http://www.onvif.org/ver20/media/wsdl", "media2"),
                    Service("http://www.onvif.org/ver20/analytics/wsdl", "analytics"),
                    Service("http://www.onvif.org/ver20/ptz/wsdl", "ptz")), null),
                ("/onvif/device_service", "GetNTP") => (new XElement(Tds + "GetNTPResponse",
                    new XElement(Tds + "NTPInformation", new XElement(Tt + "FromDHCP", false))), null),
                ("/onvif/device_service", "GetDeviceInformation") => (new XElement(Tds + "GetDeviceInformationResponse",
                    new XElement(Tds + "Manufacturer", "Stand-in"), new XElement(Tds + "Model", Camera.Model),
                    new XElement(Tds + "FirmwareVersion", "1.0"), new XElement(Tds + "SerialNumber", Camera.Kind),
                    new XElement(Tds + "HardwareId", Camera.Kind)), null),

                ("/onvif/media2", "GetVideoSourceConfigurations") => (new XElement(Tr2 + "GetVideoSourceConfigurationsResponse",
                    VideoSource(Tr2 + "Configurations")), null),
                ("/onvif/media2", "GetProfiles") => (new XElement(Tr2 + "GetProfilesResponse",
                    new XElement(Tr2 + "Profiles", new XAttribute("token", Camera.ProfileToken), new XAttribute("fixed", true),
                        new XElement(Tr2 + "Name", "Profile 1"),
                        new XElement(Tr2 + "Configurations", VideoSource(Tr2 + "VideoSource")))), null),
                ("/onvif/media2", "GetAnalyticsConfigurations") => (new XElement(Tr2 + "GetAnalyticsConfigurationsResponse",
                    new XElement(Tr2 + "Configurations", new XAttribute("token", Camera.AnalyticsToken),
                        new XElement(Tt + "Name", "Analytics"), new XElement(Tt + "UseCount", 1),
                        new XElement(Tt + "AnalyticsEngineConfiguration"), new XElement(Tt + "RuleEngineConfiguration"))), null),
                ("/onvif/media2", "GetSnapshotUri") => (new XElement(Tr2 + "GetSnapshotUriResponse",
                    new XElement(Tr2 + "Uri", $"{Url}/snapshot.jpg")), null),

                ("/onvif/analytics", "GetSupportedRules") => (new XElement(Tan + "GetSupportedRulesResponse",
                    new XElement(Tan + "SupportedRules", Camera.SupportedRules)), null),
                ("/onvif/analytics", "GetRuleOptions") => (new XElement(Tan + "GetRuleOptionsResponse",
                    Camera.RuleOptions.Where(x => Matches(request, x)).Select(x => Renamed(x, Tan + "RuleOptions"))), null),
                ("/onvif/analytics", "GetRules") => (new XElement(Tan + "GetRulesResponse",
                    Camera.Rules.Select(x => Renamed(x, Tan + "Rule"))), null),
                ("/onvif/analytics", "CreateRules") => Done(request, Camera.CreateRules(request.Elements(Tan + "Rule"))),
                ("/onvif/analytics", "ModifyRules") => Done(request, Camera.ModifyRules(request.Elements(Tan + "Rule"))),
                ("/onvif/analytics", "DeleteRules") => Done(request, Camera.DeleteRules(request.Elements(Tan + "RuleName").Select(x => x.Value))),

                ("/onvif/ptz", "GetPresets") => (new XElement(Tptz + "GetPresetsResponse",
                    Camera.Presets.Select(x => new XElement(Tptz + "Preset", new XAttribute("token", (string)x.Attribute("token")),
                        new XElement(Tt + "Name", (string)x.Attribute("Name"))))), null),
                ("/onvif/ptz", "GotoPreset") => Camera.GoToPreset((string)request.Element(Tptz + "PresetToken"))
                    ? (new XElement(Tptz + "GotoPresetResponse"), null)
                    : (null, "No such preset"),
                ("/onvif/ptz", "GotoHomePosition") => (Home(), null),
                ("/onvif/ptz", "GetNodes") => (new XElement(Tptz + "GetNodesResponse",
                    new XElement(Tptz + "PTZNode", new XAttribute("token", "PTZNode_1"),
                        new XElement(Tt + "Name", "PTZ"), new XElement(Tt + "SupportedPTZSpaces"),
                        new XElement(Tt + "MaximumNumberOfPresets", Camera.Presets.Count), new XElement(Tt + "HomeSupported", true))), null),
                ("/onvif/ptz", "GetServiceCapabilities") => (new XElement(Tptz + "GetServiceCapabilitiesResponse",
                    new XElement(Tptz + "Capabilities")), null),
                _ => (null, $"{request.Name.LocalName} is not supported")
            };

            Write(context.Response, body == null ? 400 : 200, "application/soap+xml; charset=utf-8",
                body == null ? Fault(error!) : Envelope(body));
        }

        private XElement Home()
        {
            Camera.GoToHome();
            return new XElement(Tptz + "GotoHomePositionResponse");
        }

        private XElement Service(string ns, string path) =>
            new(Tds + "Service", new XElement(Tds + "Namespace", ns), new XElement(Tds + "XAddr", $"{Url}/onvif/{path}"),
                new XElement(Tds + "Version", new XElement(Tt + "Major", 2), new XElement(Tt + "Minor", 0)));

        private XElement VideoSource(XName name) =>
            new(name, new XAttribute("token", "VideoSource_1"), new XElement(Tt + "Name", "Video source"),
                new XElement(Tt + "UseCount", 1), new XElement(Tt + "SourceToken", "VideoSourceToken_1"),
                new XElement(Tt + "Bounds", new XAttribute("x", 0), new XAttribute("y", 0),
                    new XAttribute("width", Camera.Width), new XAttribute("height", Camera.Height)));

        /// <summary>Options of the rule type asked for, or of every type when none is named.</summary>
        private static bool Matches(XElement request, XElement option)
        {
            var ruleType = (string)request.Element(Tan + "RuleType");
            return string.IsNullOrEmpty(ruleType) || CameraModel.QName(request.Element(Tan + "RuleType")!, ruleType) == CameraModel.TypeOf(option, "RuleType");
        }

        private static (XElement?, string?) Done(XElement request, string? error) =>
            error == null ? (new XElement(Tan + (request.Name.LocalName + "Response")), null) : (null, error);

        private static XElement Renamed(XElement element, XName name) => new(name, element.Attributes(), element.Nodes());

        private static byte[] Envelope(XElement body) =>
            Encoding.UTF8.GetBytes(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", body)).ToString(SaveOptions.DisableFormatting));

        /// <summary>
        /// Faults here carry only the s:Sender code and a text reason. An ONVIF device also adds
        /// ter: subcodes beneath that code, such as ter:InvalidArgVal, and this stub never sends
        /// them.
        /// </summary>
        private static byte[] Fault(string reason) =>
            Envelope(new XElement(S + "Fault",
                new XElement(S + "Code", new XElement(S + "Value", "s:Sender")),
                new XElement(S + "Reason", new XElement(S + "Text", new XAttribute(XNamespace.Xml + "lang", "en"), reason))));

        private static void Write(HttpListenerResponse response, int status, string contentType, byte[] content)
        {
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = content.Length;
            response.OutputStream.Write(content, 0, content.Length);
            response.Close();
        }
    }
}
