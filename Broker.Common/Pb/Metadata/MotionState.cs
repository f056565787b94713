/*
 * Protobuf enum for an object's motion state, moving or stopped, with MotionStateUnknown at 0 as
 * default.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum MotionState
  {
    [global::ProtoBuf.ProtoEnum(Name = @"MOTION_STATE_UNKNOWN")]
    MotionStateUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"MOTION_STATE_MOVING")]
    MotionStateMoving = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"MOTION_STATE_STOPPED")]
    MotionStateStopped = 2
  }

}
