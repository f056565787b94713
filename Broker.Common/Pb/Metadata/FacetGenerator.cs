/*
 * Protobuf enum for how a facet was generated, CNN or hash, with Unknown at 0 as default.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum FacetGenerator
  {
    [global::ProtoBuf.ProtoEnum(Name = @"FACET_GENERATOR_UNKNOWN")]
    FacetGeneratorUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"FACET_GENERATOR_CNN")]
    FacetGeneratorCnn = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"FACET_GENERATOR_HASH")]
    FacetGeneratorHash = 2
  }

}
