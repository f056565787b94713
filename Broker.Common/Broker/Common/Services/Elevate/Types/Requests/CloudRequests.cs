using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types
{
    /// <summary>Body of the camera's settings PUT that connects it to Elevate.</summary>
    public record ConnectCloudRequest([property: JsonPropertyName("action")] string Action);

    /// <summary>Body of the camera's settings PUT that disconnects it from Elevate.</summary>
    public record DisconnectCloudRequest([property: JsonPropertyName("action")] string Action);

    public record ElevateLoginRequest(
        [property: JsonPropertyName("email")] string Email,
        [property: JsonPropertyName("password")] string Password,
        [property: JsonPropertyName("rememberMe")] bool RememberMe);

    /// <summary>Asks Elevate for a token that adds the camera with this serial number to the site.</summary>
    public record AddCameraToElevateRequest(
        [property: JsonPropertyName("siteId")] string SiteId,
        [property: JsonPropertyName("serialNumber")] string SerialNumber);
}
