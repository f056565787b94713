/*
 * Protobuf enum for what is carried, with CarryingUnknown at 0 as default(Carrying), the value an
 * unset field holds.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum Carrying
  {
    [global::ProtoBuf.ProtoEnum(Name = @"CARRYING_UNKNOWN")]
    CarryingUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"CARRYING_OTHER")]
    CarryingOther = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"CARRYING_BACKPACK")]
    CarryingBackpack = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"CARRYING_GUN")]
    CarryingGun = 3
  }

}
