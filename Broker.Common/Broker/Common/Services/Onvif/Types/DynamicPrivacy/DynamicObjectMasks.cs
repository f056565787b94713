/*
 * Turns one removable dynamic object mask read from the camera into plain values: numeric strings
 * become ushorts, and each zone's vertices become a Polygon mapped into normalized coordinates by
 * Const.OnvifToNormalizedPoint.
 */
using System;
using System.Linq;
using Broker.Common.Extensions;
using Broker.Common.Types;
using Pelravel.Media;

namespace Broker.Common.Services.Onvif.Types.DynamicPrivacy;

/// <summary>
/// A removable dynamic object mask of the camera, with its zones in normalized coordinates
/// ([0, 1], y down), the form <see cref="NewDynamicObjectMask"/> is written in.
/// </summary>
public class DynamicObjectMasks
{
    public DynamicObjectMasks(RemovableDynamicObjectMask mask)
    {
        Token = mask.token;
        IsEnabled = mask.Enabled;
        ClassFilters = mask.ClassFilter ?? Array.Empty<string>();
        // Text that is not a whole number in 0..65535, such as "-1", "70000" or "high", gives 0
        // rather than an error; the same holds for BlurRadius on the next line.
        BlurIntensity = ushort.TryParse(mask.BlurIntensity, out var intensity) ? intensity : default;
        BlurRadius = ushort.TryParse(mask.BlurRadius, out var radius) ? radius : default;
        InclusionZones = ToPolygons(mask.InclusionZones);
        ExclustionZones = ToPolygons(mask.ExclusionZones);
    }

    public DynamicObjectMasks() { }

    public string? Token { get; set; }
    public bool IsEnabled { get; set; }
    public string[] ClassFilters { get; set; }
    public ushort BlurIntensity { get; set; }
    public ushort BlurRadius { get; set; }

    public Polygon[] InclusionZones { get; set; }
    public Polygon[] ExclustionZones { get; set; }

    /// <summary>
    /// Null zone lists and null vertex lists both pass through OrEmpty, and the order of zones and
    /// of vertices within each zone is kept.
    /// </summary>
    private static Polygon[] ToPolygons(Vector[][] zones) =>
        zones.OrEmpty().Select(x => new Polygon(x.OrEmpty().Select(xx => Const.OnvifToNormalizedPoint(xx.ToPoint())).ToArray())).ToArray();
}
