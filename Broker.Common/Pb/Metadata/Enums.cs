// Enums the messages here refer to; only their zero (unknown) values are known here, other values pass through as numbers.
namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum AgeType
  {
    [global::ProtoBuf.ProtoEnum(Name = @"AGE_TYPE_UNKNOWN")]
    AgeTypeUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum Pattern
  {
    [global::ProtoBuf.ProtoEnum(Name = @"PATTERN_UNKNOWN")]
    PatternUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum VehicleType
  {
    [global::ProtoBuf.ProtoEnum(Name = @"VEHICLE_TYPE_UNKNOWN")]
    VehicleTypeUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum Presence
  {
    [global::ProtoBuf.ProtoEnum(Name = @"PRESENCE_UNKNOWN")]
    PresenceUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum TamperMode
  {
    [global::ProtoBuf.ProtoEnum(Name = @"TAMPER_MODE_UNKNOWN")]
    TamperModeUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum Superclass
  {
    [global::ProtoBuf.ProtoEnum(Name = @"SUPERCLASS_UNKNOWN")]
    SuperclassUnknown = 0
  }

  [global::ProtoBuf.ProtoContract()]
  public enum Subclass
  {
    [global::ProtoBuf.ProtoEnum(Name = @"SUBCLASS_UNKNOWN")]
    SubclassUnknown = 0
  }
}
