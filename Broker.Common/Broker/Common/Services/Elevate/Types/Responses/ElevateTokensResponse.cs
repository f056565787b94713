/*
 * Holds a single token record deserialized with System.Text.Json, with the token under
 * data.attributes.token and its link under data.links.self.
 */
using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    public class ElevateTokensResponse
    {
        /// <summary>
        /// This is a single object, unlike the arrays in the other responses, so a JSON array under
        /// "data" fails to deserialize.
        /// </summary>
        [JsonPropertyName("data")]
        public Datum? Data { get; set; }

        public class Datum
        {
            [JsonPropertyName("id")]
            public string? Id { get; set; }

            [JsonPropertyName("type")]
            public string? Type { get; set; }

            [JsonPropertyName("attributes")]
            public Attributes? Attributes { get; set; }

            [JsonPropertyName("links")]
            public Links? Links { get; set; }
        }

        public class Attributes
        {
            [JsonPropertyName("token")]
            public string? Token { get; set; }
        }
        public class Links
        {
            [JsonPropertyName("self")]
            public string? Self { get; set; }
        }
    }
}
