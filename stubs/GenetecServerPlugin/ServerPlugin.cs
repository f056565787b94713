// Stand-in for the Genetec server plug-in: answers ONVIF and Elevate GIP requests from a small camera model.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Broker.Common.Services.Onvif.Types;
using Broker.Common.Services.Utilities;
using Broker.Common.Types;
using Broker.Common.Types.Genetec;
using Genetec.Sdk;
using Genetec.Sdk.Entities;
using Genetec.Sdk.Workflows;

namespace GenetecServerPlugin
{
    /// <summary>What the plug-in knows of one camera, keyed by the camera entity's id.</summary>
    public class CameraModel
    {
        public string Host { get; set; }
        public ushort Port { get; set; } = 80;
        public string Username { get; set; }
        public string Password { get; set; }
        public bool Tls { get; set; }
        public Dictionary<string, string> Presets { get; } = new();
        public string CurrentPreset { get; set; }
        public HashSet<string> Rules { get; } = new();

        /// <summary>Names of the yes/no queries (HasPtz2Support, CameraCanElevate, …) that answer true.</summary>
        public HashSet<string> Features { get; } = new();
    }

    public class ServerPlugin : IDisposable
    {
        /// <summary>The role name the client looks the plug-in up by.</summary>
        public const string RoleName = "Dranetia Forensic Search";

        private readonly Engine _engine;
        private readonly IUtilitiesService _utilities;
        private readonly Entity _role;

        public ServerPlugin(Engine engine, IUtilitiesService utilities)
        {
            _engine = engine;
            _utilities = utilities;
            _role = engine.Add(new Entity { Name = RoleName, EntityType = EntityType.ForensicSearchServerPlugin });
            engine.RequestManager.AddAsyncRequestHandler<OnvifProxyRequest, OnvifProxyResponse>(OnOnvifRequest);
            engine.RequestManager.AddAsyncRequestHandler<ElevateProxyRequest, ElevateProxyResponse>(OnElevateRequest);
        }

        public Dictionary<Guid, CameraModel> Cameras { get; } = new();

        public void Dispose()
        {
            _engine.RequestManager.RemoveAsyncRequestHandler<OnvifProxyRequest, OnvifProxyResponse>(OnOnvifRequest);
            _engine.RequestManager.RemoveAsyncRequestHandler<ElevateProxyRequest, ElevateProxyResponse>(OnElevateRequest);
            _engine.DeleteEntity(_role.Guid);
        }

        private Task<OnvifProxyResponse> OnOnvifRequest(OnvifProxyRequest request, RequestManagerContext context)
        {
            var (result, error) = Answer(request, context, camera => request.MethodName switch
            {
                "SetEndpointInfo" => true,
                "GetCredentials" => new OnvifCredential(
                    new CameraEndpointInfo(camera.Host, camera.Username, camera.Password, camera.Tls, camera.Port),
                    DateTime.UtcNow.AddMinutes(5)),
                "GetFirstRtspUri" => $"rtsp://{camera.Host}:554/{request.CameraId:N}",
                "GetSnapshotUri" => $"{(camera.Tls ? "https" : "http")}://{camera.Host}:{camera.Port}/snapshot/{request.CameraId:N}.jpg",
                "GoToPreset" => GoToPreset(camera, Param<string>(request, 0)),
                "GoToHomePosition" => GoToPreset(camera, null),
                "DeleteRule" => camera.Rules.Remove(Param<string>(request, 0)),
                { } m when m.StartsWith("Has") || m.StartsWith("Supports") || m.EndsWith("Supported") => camera.Features.Contains(m),
                _ => null
            });
            return Task.FromResult(new OnvifProxyResponse { Result = result, Error = error });
        }

        private Task<ElevateProxyResponse> OnElevateRequest(ElevateProxyRequest request, RequestManagerContext context)
        {
            var (result, error) = Answer(request, context, camera => request.MethodName switch
            {
                "CameraCanElevate" => camera.Features.Contains(request.MethodName)
                    ? new Outcome(true, null)
                    : new Outcome(false, "Camera cannot elevate"),
                _ => null
            });
            return Task.FromResult(new ElevateProxyResponse { Result = result, Error = error });
        }

        private (string Result, string Error) Answer(ProxyRequest request, RequestManagerContext context, Func<CameraModel, object> answer)
        {
            if (context.Recipient != _role.Guid)
                return (null, $"Request sent to {context.Recipient}, not to {RoleName}");
            if (!Cameras.TryGetValue(request.CameraId, out var camera))
                return (null, $"Unknown camera {request.CameraId}");
            var value = answer(camera);
            if (value == null)
                return (null, $"Unsupported method {request.MethodName}");
            // Type-specific JSON is for the arguments; a JSON reply is plain.
            return (request.SerializeAs == SerializationMethod.Xml ? _utilities.ToXml(value) : _utilities.ToJson(value), null);
        }

        private static bool GoToPreset(CameraModel camera, string token)
        {
            if (token != null && !camera.Presets.ContainsKey(token)) return false;
            camera.CurrentPreset = token;
            return true;
        }

        /// <summary>Reads argument <paramref name="index"/> of MethodParamsJson (see IUtilitiesService.ToJsonTypeSpecific).</summary>
        private T Param<T>(ProxyRequest request, int index)
        {
            var args = _utilities.FromJson<TypedValue[]>(request.MethodParamsJson);
            return args != null && index < args.Length ? _utilities.FromJson<T>(args[index].Value) : default;
        }

        private class TypedValue
        {
            public string Type { get; set; }
            public string Value { get; set; }
        }
    }
}
