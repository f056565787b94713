/*
 * Deserializes an Elevate site's camera list and finds one camera in it by serial number; every
 * level of the JSON may be null.
 */
using System.Linq;
using System.Text.Json.Serialization;
using Broker.Common.Extensions;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    /// <summary>
    /// The cameras of an Elevate site.
    /// </summary>
    public class ElevateCamerasResponse
    {
        [JsonPropertyName("data")]
        public Datum[]? Data { get; set; }

        public Datum? FindBySerialNumber(string serialNumber)
        {
            // Returns the first entry whose serial number matches by InsensitiveEquals; null when
            // Data is null, when entries or attributes are missing, or when nothing matches.
            return Data?.FirstOrDefault(x => x?.Attributes?.SerialNumber?.InsensitiveEquals(serialNumber) == true);
        }

        public class Datum
        {
            [JsonPropertyName("id")]
            public string? Id { get; set; }

            [JsonPropertyName("type")]
            public string? Type { get; set; }

            [JsonPropertyName("attributes")]
            public Attributes? Attributes { get; set; }

            /// <summary>
            /// Not serialized; false when Attributes is missing.
            /// </summary>
            [JsonIgnore]
            public bool HasFirmwareUpdate => Attributes?.FirmwareUpdateAvailable == true;
        }

        public class Attributes
        {
            [JsonPropertyName("name")]
            public string? Name { get; set; }

            [JsonPropertyName("serialNumber")]
            public string? SerialNumber { get; set; }

            /// <summary>
            /// Stays false when the JSON omits it.
            /// </summary>
            [JsonPropertyName("firmwareUpdateAvailable")]
            public bool FirmwareUpdateAvailable { get; set; }
        }
    }
}
