/*
 * Settings for creating a dynamic object mask. Every property except Token must be set in the
 * object initializer and cannot change afterwards; Token stays null until assigned.
 */
using Broker.Common.Types;

namespace Broker.Common.Services.Onvif.Types.DynamicPrivacy;

public class NewDynamicObjectMask
{
    public string? Token { get; set; }

    public required bool IsEnabled { get; init; }
    public required string[] ClassFilters { get; init; }
    public required ushort BlurIntensity { get; init; }
    public required ushort BlurRadius { get; init; }
    
    public required Polygon[] InclusionZones { get; init; }
    public required Polygon[] ExclustionZones { get; init; }
}
