using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Broker.Common.Extensions;
using Broker.DaemonLib.Services.LogPipe;

namespace Broker.Common.Services.Updates
{
    using Utilities = Broker.Common.Types.Utilities;

    /// <summary>
    /// Reads the update feed named by the UpdateFeedUrl setting of Broker.Common.dll.config: a JSON
    /// array of {"id", "version", "downloadUrl"}. The feed is read once unless a refresh is asked for.
    /// </summary>
    internal class UpdateService : IUpdateService
    {
        private readonly IHttpClientFactory _httpClientFactory;
        private readonly ILogPipeService<UpdateService> _logger;
        private IReadOnlyList<UpdateMetadata>? _feed;

        public UpdateService(IHttpClientFactory httpClientFactory, ILogPipeService<UpdateService> logger)
        {
            _httpClientFactory = httpClientFactory;
            _logger = logger;
        }

        internal string? FeedUrl { get; set; } =
            Utilities.GetSettingValue(Utilities.GetConfig(typeof(UpdateService).Assembly.Location + ".config"), "UpdateFeedUrl");

        public async Task<UpdateMetadata?> GetMetadataById(string id, bool refresh)
        {
            if (!id.IsValid() || !FeedUrl.IsValid())
                return null;

            try
            {
                if (refresh || _feed == null)
                {
                    var json = await _httpClientFactory.CreateClient(nameof(UpdateService)).GetStringAsync(FeedUrl).IgnoreContext();
                    _feed = JsonSerializer.Deserialize<UpdateMetadata[]>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true,
                        Converters = { new VersionConverter() } });
                }

                return _feed?.Where(x => x.Id.InsensitiveEquals(id)).OrderByDescending(x => x.Version).FirstOrDefault();
            }
            catch (Exception e)
            {
                _logger.LogWarning(e, $"Threw while {nameof(GetMetadataById)}");
                return null;
            }
        }

        private sealed class VersionConverter : System.Text.Json.Serialization.JsonConverter<Version>
        {
            public override Version Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) =>
                Version.Parse(reader.GetString()!);

            public override void Write(Utf8JsonWriter writer, Version value, JsonSerializerOptions options) =>
                writer.WriteStringValue(value.ToString());
        }
    }
}
