using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.Soap;
using Broker.Common.Services.Utilities.Types;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Utilities
{
    internal class UtilitiesService : IUtilitiesService
    {
        private static readonly TimeSpan s_portTimeout = TimeSpan.FromSeconds(3);

        private static readonly JsonSerializerOptions s_jsonOptions = new()
        {
            PropertyNameCaseInsensitive = true,
            Converters = { new TwoDimentionalIntArrayJsonConverter() }
        };

        private readonly ILogPipeService<UtilitiesService> _logger;

        public UtilitiesService(ILogPipeService<UtilitiesService> logger)
        {
            _logger = logger;
        }

        public T? FromJson<T>(string json)
        {
            if (!json.IsValid())
                return default;

            try
            {
                return JsonSerializer.Deserialize<T>(json, s_jsonOptions);
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Threw while {nameof(FromJson)}<{typeof(T).Name}>");
                return default;
            }
        }

        public string? ToJson<T>(T value)
        {
            try
            {
                return JsonSerializer.Serialize(value, s_jsonOptions);
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Threw while {nameof(ToJson)}<{typeof(T).Name}>");
                return null;
            }
        }

        public string? ToJsonTypeSpecific(params object?[] values)
        {
            try
            {
                var items = values.OrEmpty().Select(x => new
                {
                    Type = x?.GetType().AssemblyQualifiedName,
                    Value = x == null ? null : JsonSerializer.Serialize(x, x.GetType(), s_jsonOptions)
                });
                return JsonSerializer.Serialize(items, s_jsonOptions);
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Threw while {nameof(ToJsonTypeSpecific)}");
                return null;
            }
        }

        public T? FromXml<T>(string xml)
        {
            if (!xml.IsValid())
                return default;

            try
            {
                using var reader = new StringReader(xml);
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Threw while {nameof(FromXml)}<{typeof(T).Name}>");
                return default;
            }
        }

        public string? ToXml<T>(T value)
        {
            if (value == null)
                return null;

            try
            {
                var namespaces = new XmlSerializerNamespaces();
                foreach (var kvp in OnvifBinding.Prefixes)
                    namespaces.Add(kvp.Key, kvp.Value);

                var settings = new XmlWriterSettings { OmitXmlDeclaration = true, CheckCharacters = false };
                using var stringWriter = new StringWriter();
                using (var writer = XmlWriter.Create(stringWriter, settings))
                    new XmlSerializer(value.GetType()).Serialize(writer, value, namespaces);

                return stringWriter.ToString();
            }
            catch (Exception e)
            {
                _logger.LogError(e, $"Threw while {nameof(ToXml)}<{typeof(T).Name}>");
                return null;
            }
        }

        public async Task<bool> IsPortOpen(string host, int port)
        {
            if (!host.IsValid())
                return false;

            try
            {
                using var client = new TcpClient();
                var connect = client.ConnectAsync(host, port);
                if (await Task.WhenAny(connect, Task.Delay(s_portTimeout)).IgnoreContext() != connect)
                    return false;

                await connect.IgnoreContext();
                return client.Connected;
            }
            catch (Exception e)
            {
                _logger.LogDebug($"Port {port} on {host} is not open: {e.Message}");
                return false;
            }
        }
    }
}
