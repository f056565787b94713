/*
 * Protobuf enum for lower-body clothing classes, numbered 0 to 4, with Unknown at 0 as
 * default(ClothesLowerBody); the wire carries these numbers, not the ProtoEnum names.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum ClothesLowerBody
  {
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_LOWER_BODY_UNKNOWN")]
    ClothesLowerBodyUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_LOWER_BODY_OTHER")]
    ClothesLowerBodyOther = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_LOWER_BODY_SHORT_SKIRT")]
    ClothesLowerBodyShortSkirt = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_LOWER_BODY_SHORTS")]
    ClothesLowerBodyShorts = 3,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_LOWER_BODY_PANTS")]
    ClothesLowerBodyPants = 4
  }

}
