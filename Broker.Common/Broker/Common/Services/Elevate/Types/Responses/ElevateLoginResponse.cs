/*
 * Holds an Elevate login reply's token and company id; TokenExpiration is skipped by the
 * serializer and keeps its default until code sets it.
 */
using System;
using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    public class ElevateLoginResponse
    {
        [JsonPropertyName("token")]
        public string? Token { get; set; }

        [JsonPropertyName("companyId")]
        public string? CompanyId { get; set; }

        /// <summary>Read from the token's "exp" claim.</summary>
        [JsonIgnore]
        public DateTimeOffset TokenExpiration { get; set; }
    }
}
