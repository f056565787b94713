/*
 * Device limits for dynamic privacy masks: mask and zone counts, a vertex limit, and the allowed
 * blur radius range.
 */
namespace Broker.Ui.Rules.Types.Capabilities
{
  internal interface IDynamicPrivacyMaskCapability
  {
    ushort MaxMasks { get; }

    ushort MaxInclusionZones { get; }

    ushort MaxExclusionZones { get; }

    ushort VertexLimit { get; }

    ushort BlurRadiusMin { get; }

    ushort BlurRadiusMax { get; }
  }
}
