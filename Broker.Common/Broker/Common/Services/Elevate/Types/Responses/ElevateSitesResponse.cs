/*
 * Holds a list of sites deserialized with System.Text.Json, where each entry carries an id plus a
 * display name and time zone under its attributes.
 */
using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    /// <summary>
    ///     * Site Name
    ///     * Time Zone
    ///     * Site UID
    /// </summary>
    public class ElevateSitesResponse
    {
        [JsonPropertyName("data")]
        public Datum[]? Data { get; set; }
            

        public class Datum
        {
            [JsonPropertyName("type")]
            public string? Type { get; set; }

            /// <summary>
            /// The lowercase C# names do not affect binding, because JsonPropertyName fixes each
            /// JSON key.
            /// </summary>
            [JsonPropertyName("id")]
            public string? id { get; set; }

            [JsonPropertyName("attributes")]
            public Attributes? attributes { get; set; }

        }
        /// <summary>
        /// Nested directly in the response class rather than in Datum, but reached through each
        /// Datum's attributes property.
        /// </summary>
        public class Attributes
        {
            [JsonPropertyName("displayName")]
            public string? displayName { get; set; }


            [JsonPropertyName("timeZone")]
            public string? timeZone { get; set; }
        }
    }
}
