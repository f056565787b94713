/*
 * Protobuf enum for calibration state. protobuf-net writes the numeric values, and each ProtoEnum
 * Name gives the schema name, so renumbering breaks existing data while renaming C# members does
 * not.
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum CalibrationStatus
  {
    [global::ProtoBuf.ProtoEnum(Name = @"CALIBRATION_STATUS_UNKNOWN")]
    CalibrationStatusUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"CALIBRATION_STATUS_DISABLED")]
    CalibrationStatusDisabled = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"CALIBRATION_STATUS_INITIAL")]
    CalibrationStatusInitial = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"CALIBRATION_STATUS_ERROR")]
    CalibrationStatusError = 3,
    [global::ProtoBuf.ProtoEnum(Name = @"CALIBRATION_STATUS_NORMAL")]
    CalibrationStatusNormal = 4
  }

}
