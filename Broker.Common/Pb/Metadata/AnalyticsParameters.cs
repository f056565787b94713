/*
 * Defines the protobuf-net message types for analytics configuration. AnalyticsParameters is the
 * root: it holds mode flags, verbosity, resolution, anomaly, tamper and diagnostics settings as
 * nested messages, and those nest resolution, circle, camera and orientation messages in turn.
 * Every scalar member keeps its value in a nullable backing field, and a ShouldSerialize method
 * reports whether that field is set, so only assigned values are written. Nested messages stay
 * null when they are absent from the input. Every class keeps fields it does not recognise in an
 * extension store, so they survive a read followed by a write.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    /// <summary>
    /// Root message of this file. The field numbers here start at 8 and skip several values. The
    /// number, not the property name or its position, identifies each member on the wire, so
    /// renumbering a member breaks exchange with data written under the existing numbers.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AnalyticsParameters : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds input fields whose numbers match no member of this class. protobuf-net creates it
        /// on demand and writes its contents back out on serialization, so unrecognised data is
        /// kept across a read and a write.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;

        /// <summary>
        /// Explicit interface implementation through which protobuf-net reaches the extension
        /// store. With createIfMissing false it can return null when nothing has been stored; with
        /// true it allocates the store into the field above, which is passed by reference.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Nested message members like this one are plain auto-properties. They are null until
        /// assigned or read from input, so callers must check for null before reaching into the
        /// AnalyticsMode flags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, Name = @"analytics_mode")]
        public AnalyticsMode AnalyticsMode { get; set; }

        [global::ProtoBuf.ProtoMember(9, Name = @"verbosity")]
        public Verbosity Verbosity { get; set; }

        /// <summary>
        /// Null when field 12 was absent; the geometry settings it carries are described at the
        /// ResolutionParameters class below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name = @"resolution_parameters")]
        public ResolutionParameters ResolutionParameters { get; set; }

        [global::ProtoBuf.ProtoMember(16, Name = @"anomaly_detection_parameters")]
        public AnomalyDetectionParameters AnomalyDetectionParameters { get; set; }

        [global::ProtoBuf.ProtoMember(19, Name = @"tamper_detection_parameters")]
        public TamperDetectionParameters TamperDetectionParameters { get; set; }

        /// <summary>
        /// Unlike the nested messages, scalar members such as this one are stored in a nullable
        /// backing field declared after the accessor methods.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, Name = @"coordinate_units_type")]
        public uint CoordinateUnitsType
        {
            // An unset value reads as 0 through GetValueOrDefault, which looks the same as an
            // explicit 0; only ShouldSerializeCoordinateUnitsType tells the two apart.
            get => __pbn__CoordinateUnitsType.GetValueOrDefault();
            set => __pbn__CoordinateUnitsType = value;
        }
        /// <summary>
        /// protobuf-net calls this to decide whether to write field 20. Example: a fresh instance
        /// returns false and nothing is written. After CoordinateUnitsType = 0 it returns true and
        /// a 0 is written, even though the getter reads 0 in both cases.
        /// </summary>
        public bool ShouldSerializeCoordinateUnitsType() => __pbn__CoordinateUnitsType != null;
        /// <summary>
        /// Returns the member to the unset state, so the next serialization omits field 20 and the
        /// getter falls back to 0.
        /// </summary>
        public void ResetCoordinateUnitsType() => __pbn__CoordinateUnitsType = null;
        /// <summary>
        /// null means not set; any assigned value, including 0, counts as set.
        /// </summary>
        private uint? __pbn__CoordinateUnitsType;

        [global::ProtoBuf.ProtoMember(21, Name = @"diagnostics_parameters")]
        public DiagnosticsParameters DiagnosticsParameters { get; set; }

        /// <summary>
        /// Follows the same pattern as field 20. The getter returns false both when the value is
        /// unset and when it is explicitly false, and only
        /// ShouldSerializeIsRecordingDiagnosticsRequested separates the two cases.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, Name = @"is_recording_diagnostics_requested")]
        public bool IsRecordingDiagnosticsRequested
        {
            get => __pbn__IsRecordingDiagnosticsRequested.GetValueOrDefault();
            set => __pbn__IsRecordingDiagnosticsRequested = value;
        }
        public bool ShouldSerializeIsRecordingDiagnosticsRequested() => __pbn__IsRecordingDiagnosticsRequested != null;
        public void ResetIsRecordingDiagnosticsRequested() => __pbn__IsRecordingDiagnosticsRequested = null;
        private bool? __pbn__IsRecordingDiagnosticsRequested;

    }

    /// <summary>
    /// Four independent boolean switches on fields 1 to 4. Nothing here ties one flag to another,
    /// and each unset flag reads as false.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AnalyticsMode : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"is_object_detection_enabled")]
        public bool IsObjectDetectionEnabled
        {
            get => __pbn__IsObjectDetectionEnabled.GetValueOrDefault();
            set => __pbn__IsObjectDetectionEnabled = value;
        }
        public bool ShouldSerializeIsObjectDetectionEnabled() => __pbn__IsObjectDetectionEnabled != null;
        public void ResetIsObjectDetectionEnabled() => __pbn__IsObjectDetectionEnabled = null;
        private bool? __pbn__IsObjectDetectionEnabled;

        [global::ProtoBuf.ProtoMember(2, Name = @"is_anomaly_detection_enabled")]
        public bool IsAnomalyDetectionEnabled
        {
            get => __pbn__IsAnomalyDetectionEnabled.GetValueOrDefault();
            set => __pbn__IsAnomalyDetectionEnabled = value;
        }
        public bool ShouldSerializeIsAnomalyDetectionEnabled() => __pbn__IsAnomalyDetectionEnabled != null;
        public void ResetIsAnomalyDetectionEnabled() => __pbn__IsAnomalyDetectionEnabled = null;
        private bool? __pbn__IsAnomalyDetectionEnabled;

        [global::ProtoBuf.ProtoMember(3, Name = @"is_ptz_tracking")]
        public bool IsPtzTracking
        {
            get => __pbn__IsPtzTracking.GetValueOrDefault();
            set => __pbn__IsPtzTracking = value;
        }
        public bool ShouldSerializeIsPtzTracking() => __pbn__IsPtzTracking != null;
        public void ResetIsPtzTracking() => __pbn__IsPtzTracking = null;
        private bool? __pbn__IsPtzTracking;

        [global::ProtoBuf.ProtoMember(4, Name = @"is_appearance_enabled")]
        public bool IsAppearanceEnabled
        {
            get => __pbn__IsAppearanceEnabled.GetValueOrDefault();
            set => __pbn__IsAppearanceEnabled = value;
        }
        public bool ShouldSerializeIsAppearanceEnabled() => __pbn__IsAppearanceEnabled != null;
        public void ResetIsAppearanceEnabled() => __pbn__IsAppearanceEnabled = null;
        private bool? __pbn__IsAppearanceEnabled;
    }

    /// <summary>
    /// Carries a single member, on field 2. Field 1 is not used by this class, so input carrying
    /// field 1 lands in the extension store rather than in AnomalyVerbosity.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Verbosity : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(2, Name = @"anomaly_verbosity")]
        public uint AnomalyVerbosity
        {
            get => __pbn__AnomalyVerbosity.GetValueOrDefault();
            set => __pbn__AnomalyVerbosity = value;
        }
        public bool ShouldSerializeAnomalyVerbosity() => __pbn__AnomalyVerbosity != null;
        public void ResetAnomalyVerbosity() => __pbn__AnomalyVerbosity = null;
        private uint? __pbn__AnomalyVerbosity;
    }

    /// <summary>
    /// Groups frame geometry: a sensor resolution, a list of resolutions, a detector pyramid level,
    /// the ValFrameOffset point, a rotation, the ValFrameSize size and a circular dead zone. Point
    /// and Size are message types, and like the other nested members they are null when absent.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ResolutionParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"sensor_resolution")]
        public Resolution SensorResolution { get; set; }

        /// <summary>
        /// Repeated field 2, whose proto name is pyramid, has only a getter and starts as an empty
        /// list, so it is never null. Deserializing appends each incoming Resolution in order, and
        /// serialization writes one field-2 entry per element, or nothing for an empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"pyramid")]
        public global::System.Collections.Generic.List<Resolution> Pyramids { get; } = new global::System.Collections.Generic.List<Resolution>();

        /// <summary>
        /// An unset level reads as 0, the same as an explicit 0;
        /// ShouldSerializeDetectorPyramidLevel tells them apart.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"detector_pyramid_level")]
        public uint DetectorPyramidLevel
        {
            get => __pbn__DetectorPyramidLevel.GetValueOrDefault();
            set => __pbn__DetectorPyramidLevel = value;
        }
        public bool ShouldSerializeDetectorPyramidLevel() => __pbn__DetectorPyramidLevel != null;
        public void ResetDetectorPyramidLevel() => __pbn__DetectorPyramidLevel = null;
        private uint? __pbn__DetectorPyramidLevel;

        [global::ProtoBuf.ProtoMember(4, Name = @"val_frame_offset")]
        public Point ValFrameOffset { get; set; }

        /// <summary>
        /// Stored as float?. An unset rotation reads as 0, and ShouldSerializeCameraRotation
        /// returns true once any value has been assigned, including 0 or NaN.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"camera_rotation")]
        public float CameraRotation
        {
            get => __pbn__CameraRotation.GetValueOrDefault();
            set => __pbn__CameraRotation = value;
        }
        public bool ShouldSerializeCameraRotation() => __pbn__CameraRotation != null;
        public void ResetCameraRotation() => __pbn__CameraRotation = null;
        private float? __pbn__CameraRotation;

        [global::ProtoBuf.ProtoMember(6, Name = @"val_frame_size")]
        public Size ValFrameSize { get; set; }

        /// <summary>
        /// Null when no dead zone was sent; when present, its Center and Radius follow the Circle
        /// rules below.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"normalized_circular_dead_zone")]
        public Circle NormalizedCircularDeadZone { get; set; }

    }

    /// <summary>
    /// A center Point plus a float radius. Radius reads as 0 when unset, so a circle with a Center
    /// and no radius can be told apart from a zero-radius circle only through
    /// ShouldSerializeRadius.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Circle : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"center")]
        public Point Center { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"radius")]
        public float Radius
        {
            get => __pbn__Radius.GetValueOrDefault();
            set => __pbn__Radius = value;
        }
        public bool ShouldSerializeRadius() => __pbn__Radius != null;
        public void ResetRadius() => __pbn__Radius = null;
        private float? __pbn__Radius;
    }

    /// <summary>
    /// Width and Height are separate optional uints, and either can be set without the other. An
    /// unset side reads as 0, so for example Width 1920 with Height unset gives an area of 1920 × 0
    /// = 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Resolution : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"width")]
        public uint Width
        {
            get => __pbn__Width.GetValueOrDefault();
            set => __pbn__Width = value;
        }
        public bool ShouldSerializeWidth() => __pbn__Width != null;
        public void ResetWidth() => __pbn__Width = null;
        private uint? __pbn__Width;

        [global::ProtoBuf.ProtoMember(2, Name = @"height")]
        public uint Height
        {
            get => __pbn__Height.GetValueOrDefault();
            set => __pbn__Height = value;
        }
        public bool ShouldSerializeHeight() => __pbn__Height != null;
        public void ResetHeight() => __pbn__Height = null;
        private uint? __pbn__Height;
    }

    /// <summary>
    /// Two nested messages, either or both of which may be null. The whole DiagnosticsParameters
    /// may itself be null inside AnalyticsParameters.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class DiagnosticsParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"anomaly_diagnostics_parameters")]
        public AnomalyDiagnosticsParameters AnomalyDiagnosticsParameters { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"camera_parameters")]
        public CameraParameters CameraParameters { get; set; }

    }

    /// <summary>
    /// Three uint cycle fields and one bool. Each unset member reads as 0 or false, so a cycle of 0
    /// can mean either an explicit 0 or no value, and only the ShouldSerialize methods distinguish
    /// them.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AnomalyDiagnosticsParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"is_anomaly_frame_data_reported")]
        public bool IsAnomalyFrameDataReported
        {
            get => __pbn__IsAnomalyFrameDataReported.GetValueOrDefault();
            set => __pbn__IsAnomalyFrameDataReported = value;
        }
        public bool ShouldSerializeIsAnomalyFrameDataReported() => __pbn__IsAnomalyFrameDataReported != null;
        public void ResetIsAnomalyFrameDataReported() => __pbn__IsAnomalyFrameDataReported = null;
        private bool? __pbn__IsAnomalyFrameDataReported;

        [global::ProtoBuf.ProtoMember(2, Name = @"anomaly_detection_state_reporting_cycle")]
        public uint AnomalyDetectionStateReportingCycle
        {
            get => __pbn__AnomalyDetectionStateReportingCycle.GetValueOrDefault();
            set => __pbn__AnomalyDetectionStateReportingCycle = value;
        }
        public bool ShouldSerializeAnomalyDetectionStateReportingCycle() => __pbn__AnomalyDetectionStateReportingCycle != null;
        public void ResetAnomalyDetectionStateReportingCycle() => __pbn__AnomalyDetectionStateReportingCycle = null;
        private uint? __pbn__AnomalyDetectionStateReportingCycle;

        [global::ProtoBuf.ProtoMember(3, Name = @"learned_statistics_reporting_cycle")]
        public uint LearnedStatisticsReportingCycle
        {
            get => __pbn__LearnedStatisticsReportingCycle.GetValueOrDefault();
            set => __pbn__LearnedStatisticsReportingCycle = value;
        }
        public bool ShouldSerializeLearnedStatisticsReportingCycle() => __pbn__LearnedStatisticsReportingCycle != null;
        public void ResetLearnedStatisticsReportingCycle() => __pbn__LearnedStatisticsReportingCycle = null;
        private uint? __pbn__LearnedStatisticsReportingCycle;

        [global::ProtoBuf.ProtoMember(4, Name = @"auto_interval_clustering_reporting_cycle")]
        public uint AutoIntervalClusteringReportingCycle
        {
            get => __pbn__AutoIntervalClusteringReportingCycle.GetValueOrDefault();
            set => __pbn__AutoIntervalClusteringReportingCycle = value;
        }
        public bool ShouldSerializeAutoIntervalClusteringReportingCycle() => __pbn__AutoIntervalClusteringReportingCycle != null;
        public void ResetAutoIntervalClusteringReportingCycle() => __pbn__AutoIntervalClusteringReportingCycle = null;
        private uint? __pbn__AutoIntervalClusteringReportingCycle;
    }

    /// <summary>
    /// Pairs intrinsic and extrinsic camera settings; both are nested messages and both may be
    /// null.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class CameraParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"intrinsic_parameters")]
        public IntrinsicParameters IntrinsicParameters { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"extrinsic_parameters")]
        public ExtrinsicParameters ExtrinsicParameters { get; set; }

    }

    /// <summary>
    /// An optional float focal length plus a nested ActiveSensorDimensions message that is null
    /// when absent.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class IntrinsicParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"focal_length_in_mm")]
        public float FocalLengthInMm
        {
            get => __pbn__FocalLengthInMm.GetValueOrDefault();
            set => __pbn__FocalLengthInMm = value;
        }
        public bool ShouldSerializeFocalLengthInMm() => __pbn__FocalLengthInMm != null;
        public void ResetFocalLengthInMm() => __pbn__FocalLengthInMm = null;
        private float? __pbn__FocalLengthInMm;

        [global::ProtoBuf.ProtoMember(2, Name = @"sensor_dimensions")]
        public ActiveSensorDimensions SensorDimensions { get; set; }

    }

    /// <summary>
    /// Orientation as a nested message, plus a mounting height as an optional float that reads 0
    /// when unset.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ExtrinsicParameters : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"sensor_orientation")]
        public SensorOrientation SensorOrientation { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"camera_height_in_meters")]
        public float CameraHeightInMeters
        {
            get => __pbn__CameraHeightInMeters.GetValueOrDefault();
            set => __pbn__CameraHeightInMeters = value;
        }
        public bool ShouldSerializeCameraHeightInMeters() => __pbn__CameraHeightInMeters != null;
        public void ResetCameraHeightInMeters() => __pbn__CameraHeightInMeters = null;
        private float? __pbn__CameraHeightInMeters;
    }

    /// <summary>
    /// Pitch and roll, each optional. An unset angle reads as 0 degrees, the same as a level
    /// reading, so ShouldSerializePitchInDegrees and ShouldSerializeRollInDegrees are the only way
    /// to tell them apart.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class SensorOrientation : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"pitch_in_degrees")]
        public float PitchInDegrees
        {
            get => __pbn__PitchInDegrees.GetValueOrDefault();
            set => __pbn__PitchInDegrees = value;
        }
        public bool ShouldSerializePitchInDegrees() => __pbn__PitchInDegrees != null;
        public void ResetPitchInDegrees() => __pbn__PitchInDegrees = null;
        private float? __pbn__PitchInDegrees;

        [global::ProtoBuf.ProtoMember(2, Name = @"roll_in_degrees")]
        public float RollInDegrees
        {
            get => __pbn__RollInDegrees.GetValueOrDefault();
            set => __pbn__RollInDegrees = value;
        }
        public bool ShouldSerializeRollInDegrees() => __pbn__RollInDegrees != null;
        public void ResetRollInDegrees() => __pbn__RollInDegrees = null;
        private float? __pbn__RollInDegrees;
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
