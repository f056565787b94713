using System.Text.Json.Serialization;

namespace Broker.Common.Services.Elevate.Types.Responses
{
    /// <summary>
    /// The camera's Elevate connection settings: its serial number, whether a site has provisioned
    /// it and whether it is asked to connect.
    /// </summary>
    public class CameraElevateSettingsResponse
    {
        [JsonPropertyName("cameraSerialNumber")]
        public string? CameraSerialNumber { get; set; }

        [JsonPropertyName("provisioned")]
        public Setting? Provisioned { get; set; }

        [JsonPropertyName("provision")]
        public Setting? Provision { get; set; }

        public class Setting
        {
            [JsonPropertyName("current")]
            public bool Current { get; set; }
        }
    }
}
