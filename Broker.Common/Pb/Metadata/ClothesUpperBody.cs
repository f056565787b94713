/*
 * Protobuf enum for upper-body clothing classes, numbered 0 to 6, with Unknown at 0 as
 * default(ClothesUpperBody).
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum ClothesUpperBody
  {
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_UNKNOWN")]
    ClothesUpperBodyUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_OTHER")]
    ClothesUpperBodyOther = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_HOODIE")]
    ClothesUpperBodyHoodie = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_SLEEVELESS_SHIRT")]
    ClothesUpperBodySleevelessShirt = 3,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_SHORT_SLEEVED_SHIRT")]
    ClothesUpperBodyShortSleevedShirt = 4,
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_LONG_SLEEVED_SHIRT")]
    ClothesUpperBodyLongSleevedShirt = 5,
    /// <summary>
    /// Coat holds 6, the highest number; an added member needs a number not used here, because
    /// serialized data stores these numbers.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name = @"CLOTHES_UPPER_BODY_COAT")]
    ClothesUpperBodyCoat = 6
  }

}
