/*
 * Copies the camera's removable dynamic object mask limits into ushort properties; the
 * parameterless constructor leaves every limit 0.
 */
using Pelravel.Media;

namespace Broker.Common.Services.Onvif.Types.DynamicPrivacy;

/// <summary>
/// The limits the camera sets on removable dynamic object masks.
/// </summary>
public class DynamicObjectMaskOptions
{
    public DynamicObjectMaskOptions(RemovableDynamicObjectMaskOptions options)
    {
        MaxMasks = (ushort)options.MaxMasks;
        MaxInclusionZones = (ushort)options.MaxInclusionZones;
        MaxExclusionZones = (ushort)options.MaxExclusionZones;
        VertexLimit = (ushort)options.VertexLimit;
        // A camera that reports no blur radius range gets 0 for both BlurRadiusMin and
        // BlurRadiusMax, so a 0..0 range stands for an absent one.
        BlurRadiusMin = (ushort)(options.BlurRadius?.Min ?? 0);
        BlurRadiusMax = (ushort)(options.BlurRadius?.Max ?? 0);
    }

    public DynamicObjectMaskOptions() { }

    public ushort MaxMasks { get; set; }
    public ushort MaxInclusionZones { get; set; }
    public ushort MaxExclusionZones { get; set; }
    public ushort VertexLimit { get; set; }
    public ushort BlurRadiusMin { get; set; }
    public ushort BlurRadiusMax { get; set; }
}
