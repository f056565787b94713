  /*
   * Defines the protobuf-net message types for analytics metadata: a diagnostics bundle, thermal
   * calibration and temperature readings, and tracked objects with their state, motion and
   * anomalous behaviour. Every optional scalar is kept in a nullable backing field, so a field
   * that was never set stays distinct from one set to zero. protobuf-net calls each
   * ShouldSerializeX method to decide whether to write that field. Each ResetX method returns the
   * field to absent, and the getter then yields the type's default. Repeated fields are get-only
   * lists that are never null, and nested messages are plain references that are null when absent.
   */
  namespace Pb.Metadata {

    [global::ProtoBuf.ProtoContract()]
    public partial class Diagnostics : global::ProtoBuf.IExtensible {
      /// <summary>
      /// Holds fields read from the wire whose tag numbers are not declared on this class, so they
      /// survive a read-then-write round trip; it stays null until such a field arrives or an
      /// extension object is requested with createIfMissing set.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      /// <summary>
      /// Explicit interface implementation that hands the field to Extensible.GetExtensionObject by
      /// ref, so the helper can create the store lazily and write it back; every class below
      /// repeats this same pair.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Each member is a nested message that is written only when non-null. The tag number, not
      /// the property name or the Name string, identifies the field on the wire, so renumbering any
      /// of tags 1 to 9 breaks reading data already encoded.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"full_segmentation_mask")]
      public FullSegmentationMask FullSegmentationMask {get;set;}

      [global::ProtoBuf.ProtoMember(2, Name=@"anomaly_diagnostics")]
      public AnomalyDiagnostics AnomalyDiagnostics {get;set;}

      [global::ProtoBuf.ProtoMember(3, Name=@"performance_statistics")]
      public PerformanceStatistics PerformanceStatistics {get;set;}

      [global::ProtoBuf.ProtoMember(4, Name=@"object_detection_diagnostics")]
      public ObjectDetectionDiagnostics ObjectDetectionDiagnostics {get;set;}

      [global::ProtoBuf.ProtoMember(5, Name=@"tamper_diagnostics")]
      public TamperDiagnostics TamperDiagnostics {get;set;}

      [global::ProtoBuf.ProtoMember(6, Name=@"val_barcode_testing")]
      public ValBarcodeTesting ValBarcodeTesting {get;set;}

      [global::ProtoBuf.ProtoMember(7, Name=@"region_proposer_diagnostics")]
      public RegionProposerDiagnostics RegionProposerDiagnostics {get;set;}

      [global::ProtoBuf.ProtoMember(8, Name=@"camera_calibrator_diagnostics")]
      public CameraCalibratorDiagnostics CameraCalibratorDiagnostics {get;set;}

      [global::ProtoBuf.ProtoMember(9, Name=@"thermal_diagnostics")]
      public ThermalDiagnostics ThermalDiagnostics {get;set;}

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class FullSegmentationMask : global::ProtoBuf.IExtensible {
      /// <summary>
      /// The same unknown-field store as in Diagnostics, kept per instance, so unknown fields
      /// inside a nested mask travel with the mask and not with its parent.
      /// </summary>
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// A reference to a nested message; a null value is simply omitted when serializing.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"segmentation_mask")]
      public DataRef SegmentationMask {get;set;}

      /// <summary>
      /// Null means the width was never set. The public getter turns that into 0, so code that
      /// needs to tell "absent" from "zero" must call ShouldSerializeWidth.
      /// </summary>
      private uint? __pbn__Width;
      [global::ProtoBuf.ProtoMember(2, Name=@"width")]
      public uint Width
      {
        get => __pbn__Width.GetValueOrDefault();
        set => __pbn__Width = value;
      }
      /// <summary>
      /// The check is on null, not on the value, so an explicit Width = 0 is still written, while
      /// an untouched Width is not.
      /// </summary>
      public bool ShouldSerializeWidth() => __pbn__Width != null;
      /// <summary>
      /// After a reset, Width reads 0 again and is left out of the next serialization.
      /// </summary>
      public void ResetWidth() => __pbn__Width = null;

      private uint? __pbn__Height;
      [global::ProtoBuf.ProtoMember(3, Name=@"height")]
      public uint Height
      {
        get => __pbn__Height.GetValueOrDefault();
        set => __pbn__Height = value;
      }
      public bool ShouldSerializeHeight() => __pbn__Height != null;
      public void ResetHeight() => __pbn__Height = null;

      /// <summary>
      /// Nothing here relates Stride to Width or Height; each of the three is set, read and reset
      /// on its own.
      /// </summary>
      private uint? __pbn__Stride;
      [global::ProtoBuf.ProtoMember(4, Name=@"stride")]
      public uint Stride
      {
        get => __pbn__Stride.GetValueOrDefault();
        set => __pbn__Stride = value;
      }
      public bool ShouldSerializeStride() => __pbn__Stride != null;
      public void ResetStride() => __pbn__Stride = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class OperatingParameters : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
      /// <summary>
      /// The tags in this class are 2, 3, 6, 7, 8 and 9, declared out of numeric order. Declaration
      /// order has no effect on the encoding, and incoming fields with tags 1, 4 or 5 are not
      /// mapped here, so they land in the extension store.
      /// </summary>
      private bool? __pbn__IsDay;
      [global::ProtoBuf.ProtoMember(2, Name=@"is_day")]
      public bool IsDay
      {
        get => __pbn__IsDay.GetValueOrDefault();
        set => __pbn__IsDay = value;
      }
      public bool ShouldSerializeIsDay() => __pbn__IsDay != null;
      public void ResetIsDay() => __pbn__IsDay = null;

      /// <summary>
      /// A separate flag with its own presence tracking; nothing in this class ties its value to
      /// IsDay. Because both are nullable, an explicit false can be told from "never set" through
      /// the ShouldSerialize methods.
      /// </summary>
      private bool? __pbn__IsDayReported;
      [global::ProtoBuf.ProtoMember(7, Name=@"is_day_reported")]
      public bool IsDayReported
      {
        get => __pbn__IsDayReported.GetValueOrDefault();
        set => __pbn__IsDayReported = value;
      }
      public bool ShouldSerializeIsDayReported() => __pbn__IsDayReported != null;
      public void ResetIsDayReported() => __pbn__IsDayReported = null;

      /// <summary>
      /// Stored as an unsigned 32-bit integer, so negative values cannot be represented; when
      /// absent the getter reports 0.
      /// </summary>
      private uint? __pbn__AverageFrameProcessingTimeMs;
      [global::ProtoBuf.ProtoMember(3, Name=@"average_frame_processing_time_ms")]
      public uint AverageFrameProcessingTimeMs
      {
        get => __pbn__AverageFrameProcessingTimeMs.GetValueOrDefault();
        set => __pbn__AverageFrameProcessingTimeMs = value;
      }
      public bool ShouldSerializeAverageFrameProcessingTimeMs() => __pbn__AverageFrameProcessingTimeMs != null;
      public void ResetAverageFrameProcessingTimeMs() => __pbn__AverageFrameProcessingTimeMs = null;

      /// <summary>
      /// No range is enforced on this value here; any uint is stored and written as given.
      /// </summary>
      private uint? __pbn__AnomalyLearningProgress;
      [global::ProtoBuf.ProtoMember(6, Name=@"anomaly_learning_progress")]
      public uint AnomalyLearningProgress
      {
        get => __pbn__AnomalyLearningProgress.GetValueOrDefault();
        set => __pbn__AnomalyLearningProgress = value;
      }
      public bool ShouldSerializeAnomalyLearningProgress() => __pbn__AnomalyLearningProgress != null;
      public void ResetAnomalyLearningProgress() => __pbn__AnomalyLearningProgress = null;

      /// <summary>
      /// Reads false when unset, so a receiver can only tell "not paused" from "not reported"
      /// through ShouldSerializeIsPaused.
      /// </summary>
      private bool? __pbn__IsPaused;
      [global::ProtoBuf.ProtoMember(8, Name=@"is_paused")]
      public bool IsPaused
      {
        get => __pbn__IsPaused.GetValueOrDefault();
        set => __pbn__IsPaused = value;
      }
      public bool ShouldSerializeIsPaused() => __pbn__IsPaused != null;
      public void ResetIsPaused() => __pbn__IsPaused = null;

      /// <summary>
      /// Shares the presence pattern of the other timing field, but the two are independent:
      /// setting one leaves the other absent.
      /// </summary>
      private uint? __pbn__AverageFrameLatencyMs;
      [global::ProtoBuf.ProtoMember(9, Name=@"average_frame_latency_ms")]
      public uint AverageFrameLatencyMs
      {
        get => __pbn__AverageFrameLatencyMs.GetValueOrDefault();
        set => __pbn__AverageFrameLatencyMs = value;
      }
      public bool ShouldSerializeAverageFrameLatencyMs() => __pbn__AverageFrameLatencyMs != null;
      public void ResetAverageFrameLatencyMs() => __pbn__AverageFrameLatencyMs = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Temperature : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// A float that reads 0.0f when absent. Zero is a valid Celsius reading, so "0 °C reported"
      /// and "no reading" look the same through the getter; ShouldSerializeDegreesCelsius is the
      /// only way to tell them apart.
      /// </summary>
      private float? __pbn__DegreesCelsius;
      [global::ProtoBuf.ProtoMember(1, Name=@"degrees_celsius")]
      public float DegreesCelsius
      {
        get => __pbn__DegreesCelsius.GetValueOrDefault();
        set => __pbn__DegreesCelsius = value;
      }
      public bool ShouldSerializeDegreesCelsius() => __pbn__DegreesCelsius != null;
      public void ResetDegreesCelsius() => __pbn__DegreesCelsius = null;

      /// <summary>
      /// Stored as a float, unlike ThermalCalibrationPoint.Intensity, which is a uint. Copying
      /// between the two needs an explicit conversion and truncates any fraction.
      /// </summary>
      private float? __pbn__RawPixelIntensity;
      [global::ProtoBuf.ProtoMember(2, Name=@"raw_pixel_intensity")]
      public float RawPixelIntensity
      {
        get => __pbn__RawPixelIntensity.GetValueOrDefault();
        set => __pbn__RawPixelIntensity = value;
      }
      public bool ShouldSerializeRawPixelIntensity() => __pbn__RawPixelIntensity != null;
      public void ResetRawPixelIntensity() => __pbn__RawPixelIntensity = null;

      /// <summary>
      /// Get-only and created empty, so it is never null. Deserializing into an existing instance
      /// appends to this list rather than replacing it, and callers change it with Add or Clear.
      /// Each element is written under tag 3, which is why the wire name is singular.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"measurement_location")]
      public global::System.Collections.Generic.List<PixelPoint> MeasurementLocations { get; } = new global::System.Collections.Generic.List<PixelPoint>();

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class BlackBody : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Both members are nested references and either may be null; nothing requires a location and
      /// a temperature to be present together.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"location")]
      public PixelBox Location {get;set;}

      [global::ProtoBuf.ProtoMember(2, Name=@"temperature")]
      public Temperature Temperature {get;set;}

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ThermalCalibrationPoint : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Holds one temperature/intensity pair. Each half tracks its own presence, so a point may
      /// carry only one of them; readers should check both ShouldSerialize methods before treating
      /// it as a complete pair.
      /// </summary>
      private float? __pbn__TemperatureCelsius;
      [global::ProtoBuf.ProtoMember(1, Name=@"temperature_celsius")]
      public float TemperatureCelsius
      {
        get => __pbn__TemperatureCelsius.GetValueOrDefault();
        set => __pbn__TemperatureCelsius = value;
      }
      public bool ShouldSerializeTemperatureCelsius() => __pbn__TemperatureCelsius != null;
      public void ResetTemperatureCelsius() => __pbn__TemperatureCelsius = null;

      /// <summary>
      /// An unsigned integer; when unset it reads 0, which matches a genuine zero intensity.
      /// </summary>
      private uint? __pbn__Intensity;
      [global::ProtoBuf.ProtoMember(2, Name=@"intensity")]
      public uint Intensity
      {
        get => __pbn__Intensity.GetValueOrDefault();
        set => __pbn__Intensity = value;
      }
      public bool ShouldSerializeIntensity() => __pbn__Intensity != null;
      public void ResetIntensity() => __pbn__Intensity = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ObjectInstantaneousTemperature : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// A 64-bit unsigned id that reads 0 when unset, so an id of 0 is indistinguishable from a
      /// missing one without ShouldSerializeId.
      /// </summary>
      private ulong? __pbn__Id;
      [global::ProtoBuf.ProtoMember(1, Name=@"id")]
      public ulong Id
      {
        get => __pbn__Id.GetValueOrDefault();
        set => __pbn__Id = value;
      }
      public bool ShouldSerializeId() => __pbn__Id != null;
      public void ResetId() => __pbn__Id = null;

      /// <summary>
      /// The same Temperature type that ObjectState uses, so the same "zero versus absent" rule
      /// applies to its DegreesCelsius.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"temperature")]
      public Temperature Temperature {get;set;}

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ThermalDiagnostics : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Keeps calibration points in the order they were added or read; this class does not sort
      /// them or remove duplicates.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"thermal_calibration_points")]
      public global::System.Collections.Generic.List<ThermalCalibrationPoint> ThermalCalibrationPoints { get; } = new global::System.Collections.Generic.List<ThermalCalibrationPoint>();

      /// <summary>
      /// A nullable float like the other temperature fields; it reads 0 when unset. It is
      /// independent of the calibration temperature below, so either may be present without the
      /// other.
      /// </summary>
      private float? __pbn__BosonCurrentTemperatureCelsius;
      [global::ProtoBuf.ProtoMember(2, Name=@"boson_current_temperature_celsius")]
      public float BosonCurrentTemperatureCelsius
      {
        get => __pbn__BosonCurrentTemperatureCelsius.GetValueOrDefault();
        set => __pbn__BosonCurrentTemperatureCelsius = value;
      }
      public bool ShouldSerializeBosonCurrentTemperatureCelsius() => __pbn__BosonCurrentTemperatureCelsius != null;
      public void ResetBosonCurrentTemperatureCelsius() => __pbn__BosonCurrentTemperatureCelsius = null;

      /// <summary>
      /// Tracked separately from the current temperature; code comparing the two should first
      /// confirm that both are present.
      /// </summary>
      private float? __pbn__BosonCalibrationTemperatureCelsius;
      [global::ProtoBuf.ProtoMember(3, Name=@"boson_calibration_temperature_celsius")]
      public float BosonCalibrationTemperatureCelsius
      {
        get => __pbn__BosonCalibrationTemperatureCelsius.GetValueOrDefault();
        set => __pbn__BosonCalibrationTemperatureCelsius = value;
      }
      public bool ShouldSerializeBosonCalibrationTemperatureCelsius() => __pbn__BosonCalibrationTemperatureCelsius != null;
      public void ResetBosonCalibrationTemperatureCelsius() => __pbn__BosonCalibrationTemperatureCelsius = null;

      /// <summary>
      /// Each entry carries its own Id. This list does not enforce uniqueness, so two entries with
      /// the same Id are both kept and both written.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, Name=@"instantaneous_object_temperatures")]
      public global::System.Collections.Generic.List<ObjectInstantaneousTemperature> InstantaneousObjectTemperatures { get; } = new global::System.Collections.Generic.List<ObjectInstantaneousTemperature>();

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Object : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Same presence rule as the other ids: a 0 read here may mean unset.
      /// </summary>
      private ulong? __pbn__Id;
      [global::ProtoBuf.ProtoMember(1, Name=@"id")]
      public ulong Id
      {
        get => __pbn__Id.GetValueOrDefault();
        set => __pbn__Id = value;
      }
      public bool ShouldSerializeId() => __pbn__Id != null;
      public void ResetId() => __pbn__Id = null;

      /// <summary>
      /// A nested message that is null when absent; callers must null-check it before reading
      /// Shape, Motion and the rest.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"object_state")]
      public ObjectState ObjectState {get;set;}

      /// <summary>
      /// Never null and empty by default; like the other repeated fields, deserialization appends
      /// to it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"anomalous_behaviors")]
      public global::System.Collections.Generic.List<AnomalousBehavior> AnomalousBehaviors { get; } = new global::System.Collections.Generic.List<AnomalousBehavior>();

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class ObjectState : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Tags used here are 1 and 3 through 8. An incoming field with tag 2 has no property and is
      /// kept in the extension store.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"shape")]
      public Shape Shape {get;set;}

      [global::ProtoBuf.ProtoMember(3, Name=@"classification")]
      public Classification Classification {get;set;}

      [global::ProtoBuf.ProtoMember(4, Name=@"motion")]
      public Motion Motion {get;set;}

      [global::ProtoBuf.ProtoMember(5, Name=@"world_coordinates")]
      public WorldCoordinates WorldCoordinates {get;set;}

      /// <summary>
      /// The same Temperature type as elsewhere in the file; it may be null when no reading is
      /// attached to this state.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, Name=@"temperature")]
      public Temperature Temperature {get;set;}

      [global::ProtoBuf.ProtoMember(7, Name=@"bottom_center")]
      public Point BottomCenter {get;set;}

      /// <summary>
      /// Null when no violation was reported; when present, its list of names may still be empty.
      /// </summary>
      [global::ProtoBuf.ProtoMember(8, Name=@"rules_violation")]
      public RulesViolation RulesViolation {get;set;}

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class RulesViolation : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Duplicates and empty strings are stored and written exactly as added; no validation
      /// happens in this class.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"rule_names")]
      public global::System.Collections.Generic.List<string> RuleNames { get; } = new global::System.Collections.Generic.List<string>();

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class WorldCoordinates : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// The only member of this wrapper; a WorldCoordinates with this left null serializes as an
      /// empty message.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"bottom_center_in_meters")]
      public Point3D BottomCenterInMeters {get;set;}

    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Point3D : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Each axis tracks presence on its own. For example, if only X = 1.5 is set, the point reads
      /// (1.5, 0, 0), and only X is written.
      /// </summary>
      private float? __pbn__X;
      [global::ProtoBuf.ProtoMember(1, Name=@"x")]
      public float X
      {
        get => __pbn__X.GetValueOrDefault();
        set => __pbn__X = value;
      }
      public bool ShouldSerializeX() => __pbn__X != null;
      public void ResetX() => __pbn__X = null;

      private float? __pbn__Y;
      [global::ProtoBuf.ProtoMember(2, Name=@"y")]
      public float Y
      {
        get => __pbn__Y.GetValueOrDefault();
        set => __pbn__Y = value;
      }
      public bool ShouldSerializeY() => __pbn__Y != null;
      public void ResetY() => __pbn__Y = null;

      private float? __pbn__Z;
      [global::ProtoBuf.ProtoMember(3, Name=@"z")]
      public float Z
      {
        get => __pbn__Z.GetValueOrDefault();
        set => __pbn__Z = value;
      }
      public bool ShouldSerializeZ() => __pbn__Z != null;
      public void ResetZ() => __pbn__Z = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Motion : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      private ulong? __pbn__AgeMs;
      [global::ProtoBuf.ProtoMember(1, Name=@"age_ms")]
      public ulong AgeMs
      {
        get => __pbn__AgeMs.GetValueOrDefault();
        set => __pbn__AgeMs = value;
      }
      public bool ShouldSerializeAgeMs() => __pbn__AgeMs != null;
      public void ResetAgeMs() => __pbn__AgeMs = null;

      /// <summary>
      /// The getter falls back to default(MotionState), the enum's zero value, whatever the
      /// DefaultValue attribute names. Presence is decided by ShouldSerializeMotionState, so an
      /// explicitly set value is written even when it equals that default.
      /// </summary>
      private MotionState? __pbn__MotionState;
      [global::ProtoBuf.ProtoMember(2, Name=@"motion_state")]
      [global::System.ComponentModel.DefaultValue(global::Pb.Metadata.MotionState.MotionStateUnknown)]
      public MotionState MotionState
      {
        get => __pbn__MotionState.GetValueOrDefault();
        set => __pbn__MotionState = value;
      }
      public bool ShouldSerializeMotionState() => __pbn__MotionState != null;
      public void ResetMotionState() => __pbn__MotionState = null;

      /// <summary>
      /// A nested message that is null when absent; nothing ties it to MotionState.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, Name=@"velocity")]
      public Velocity Velocity {get;set;}

      /// <summary>
      /// A uint counter that reads 0 when unset; this class does not increment it.
      /// </summary>
      private uint? __pbn__NumberOfTimesMoved;
      [global::ProtoBuf.ProtoMember(4, Name=@"number_of_times_moved")]
      public uint NumberOfTimesMoved
      {
        get => __pbn__NumberOfTimesMoved.GetValueOrDefault();
        set => __pbn__NumberOfTimesMoved = value;
      }
      public bool ShouldSerializeNumberOfTimesMoved() => __pbn__NumberOfTimesMoved != null;
      public void ResetNumberOfTimesMoved() => __pbn__NumberOfTimesMoved = null;

      /// <summary>
      /// Stored as uint, while AgeMs is a ulong, so the two are not interchangeable without a
      /// conversion.
      /// </summary>
      private uint? __pbn__SecondsSinceLastMoved;
      [global::ProtoBuf.ProtoMember(5, Name=@"seconds_since_last_moved")]
      public uint SecondsSinceLastMoved
      {
        get => __pbn__SecondsSinceLastMoved.GetValueOrDefault();
        set => __pbn__SecondsSinceLastMoved = value;
      }
      public bool ShouldSerializeSecondsSinceLastMoved() => __pbn__SecondsSinceLastMoved != null;
      public void ResetSecondsSinceLastMoved() => __pbn__SecondsSinceLastMoved = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class Velocity : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Neither magnitude nor direction is range-checked here, and each may be present without the
      /// other.
      /// </summary>
      private float? __pbn__Magnitude;
      [global::ProtoBuf.ProtoMember(1, Name=@"magnitude")]
      public float Magnitude
      {
        get => __pbn__Magnitude.GetValueOrDefault();
        set => __pbn__Magnitude = value;
      }
      public bool ShouldSerializeMagnitude() => __pbn__Magnitude != null;
      public void ResetMagnitude() => __pbn__Magnitude = null;

      private float? __pbn__Direction;
      [global::ProtoBuf.ProtoMember(2, Name=@"direction")]
      public float Direction
      {
        get => __pbn__Direction.GetValueOrDefault();
        set => __pbn__Direction = value;
      }
      public bool ShouldSerializeDirection() => __pbn__Direction != null;
      public void ResetDirection() => __pbn__Direction = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class AnomalousBehavior : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Kept as a plain uint, not an enum, so any number is accepted and written unchanged.
      /// </summary>
      private uint? __pbn__AnomalyType;
      [global::ProtoBuf.ProtoMember(1, Name=@"anomaly_type")]
      public uint AnomalyType
      {
        get => __pbn__AnomalyType.GetValueOrDefault();
        set => __pbn__AnomalyType = value;
      }
      public bool ShouldSerializeAnomalyType() => __pbn__AnomalyType != null;
      public void ResetAnomalyType() => __pbn__AnomalyType = null;

      /// <summary>
      /// Reads 0 when unset; no scale or bound is applied in this class.
      /// </summary>
      private uint? __pbn__Rareness;
      [global::ProtoBuf.ProtoMember(2, Name=@"rareness")]
      public uint Rareness
      {
        get => __pbn__Rareness.GetValueOrDefault();
        set => __pbn__Rareness = value;
      }
      public bool ShouldSerializeRareness() => __pbn__Rareness != null;
      public void ResetRareness() => __pbn__Rareness = null;
    }

    [global::ProtoBuf.ProtoContract()]
    public partial class AnomalousPeriod : global::ProtoBuf.IExtensible {
      private global::ProtoBuf.IExtension __pbn__extensionData;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

      /// <summary>
      /// Uses the same presence rule as the other ids.
      /// </summary>
      private ulong? __pbn__Id;
      [global::ProtoBuf.ProtoMember(1, Name=@"id")]
      public ulong Id
      {
        get => __pbn__Id.GetValueOrDefault();
        set => __pbn__Id = value;
      }
      public bool ShouldSerializeId() => __pbn__Id != null;
      public void ResetId() => __pbn__Id = null;

      /// <summary>
      /// A nested message that may be null even when the period's id and times are set.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, Name=@"anomalous_behavior")]
      public AnomalousBehavior AnomalousBehavior {get;set;}

      /// <summary>
      /// Nothing here checks that StartTimeMs is at most EndTimeMs, or that either one is set.
      /// </summary>
      private ulong? __pbn__StartTimeMs;
      [global::ProtoBuf.ProtoMember(3, Name=@"start_time_ms")]
      public ulong StartTimeMs
      {
        get => __pbn__StartTimeMs.GetValueOrDefault();
        set => __pbn__StartTimeMs = value;
      }
      public bool ShouldSerializeStartTimeMs() => __pbn__StartTimeMs != null;
      public void ResetStartTimeMs() => __pbn__StartTimeMs = null;

      /// <summary>
      /// Reads 0 when unset, so subtracting before checking ShouldSerializeEndTimeMs can wrap. For
      /// example, with StartTimeMs = 1000 and no end set, unchecked 0 - 1000 on ulong gives
      /// 18446744073709550616.
      /// </summary>
      private ulong? __pbn__EndTimeMs;
      [global::ProtoBuf.ProtoMember(4, Name=@"end_time_ms")]
      public ulong EndTimeMs
      {
        get => __pbn__EndTimeMs.GetValueOrDefault();
        set => __pbn__EndTimeMs = value;
      }
      public bool ShouldSerializeEndTimeMs() => __pbn__EndTimeMs != null;
      public void ResetEndTimeMs() => __pbn__EndTimeMs = null;
    }

  }
