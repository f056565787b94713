/*
 * Protobuf enum for hair length classes, numbered 0 to 3, with HairLengthTypeUnknown at 0 as
 * default; the ProtoEnum names affect only schema text, not the bytes written.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum HairLengthType
  {
    [global::ProtoBuf.ProtoEnum(Name = @"HAIR_LENGTH_TYPE_UNKNOWN")]
    HairLengthTypeUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"HAIR_LENGTH_TYPE_BALD")]
    HairLengthTypeBald = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"HAIR_LENGTH_TYPE_SHORT")]
    HairLengthTypeShort = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"HAIR_LENGTH_TYPE_LONG")]
    HairLengthTypeLong = 3
  }

}
