/*
 * Holds the status and version strings of an Elevate JSON reply; each is null when absent.
 */
using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    public class ElevateVersionResponse
    {
        [JsonPropertyName("status")]
        public string? Status { get; set; }

        [JsonPropertyName("version")]
        public string? Version { get; set; }
    }
}
