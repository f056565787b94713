/*
 * Protobuf enum for classified gender, numbered 0 to 3, with GenderUnknown at 0 as
 * default(Gender).
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum Gender
  {
    [global::ProtoBuf.ProtoEnum(Name = @"GENDER_UNKNOWN")]
    GenderUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"GENDER_OTHER")]
    GenderOther = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"GENDER_FEMALE")]
    GenderFemale = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"GENDER_MALE")]
    GenderMale = 3
  }

}
