using Broker.AnalyticsConfig.Onvif.Ptz2;

namespace Broker.Common.Services.Onvif.Types;

/// <summary>
/// A PTZ preset of the channel's profile; Index is its position in the camera's preset list.
/// </summary>
public class Preset
{
    public Preset(PTZPreset preset, ushort index)
    {
        Token = preset.token;
        Name = preset.Name;
        Index = index;
    }

    public Preset() { }

    public string Token { get; set; }

    public string Name { get; set; }

    public ushort Index { get; set; }
}
