/*
 * Protocol Buffers message classes for camera metadata, mapped with protobuf-net attributes. Each
 * scalar field keeps a nullable backing value, so presence is tracked apart from value: the
 * property reads the type's default when the field is absent. protobuf-net consults
 * ShouldSerializeX to decide whether to write the field, and ResetX makes it absent again.
 * Repeated fields are either get-only lists, which the deserializer appends to, or settable
 * arrays. Nested messages are plain reference properties that stay null when absent. Fields read
 * from input that have no mapped member are kept in the extension data.
 */
namespace Pb.Metadata
{
  /// <summary>
  /// A message of four optional unsigned fields, tags 1 to 4. An explicit 0 and an absent field
  /// read alike and differ only through ShouldSerializeX.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class DataRef : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Extension storage for unknown fields, created only when Extensible.GetExtensionObject is
    /// asked with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension __pbn__extensionData;
    /// <summary>
    /// Null means the field was never set or read; any assigned value, even 0, marks it present.
    /// </summary>
    private uint? __pbn__TypeId;
    private uint? __pbn__Compression;
    private uint? __pbn__Offset;
    private uint? __pbn__Length;

    [global::ProtoBuf.ProtoMember(1, Name=@"type_id")]
    public uint TypeId
    {
      // An absent field reads as 0 here, the same as an explicit 0.
      get { return __pbn__TypeId ?? default(uint); }
      set { __pbn__TypeId = value; }
    }
    /// <summary>
    /// protobuf-net finds this method by its name pattern. Setting TypeId to 0 still makes it true,
    /// so the 0 is written to the wire.
    /// </summary>
    public bool ShouldSerializeTypeId() => __pbn__TypeId != null;
    /// <summary>
    /// After a reset the field is left out of the next serialization, and the property reads 0
    /// again.
    /// </summary>
    public void ResetTypeId() => __pbn__TypeId = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"compression")]
    public uint Compression
    {
      get { return __pbn__Compression ?? default(uint); }
      set { __pbn__Compression = value; }
    }
    public bool ShouldSerializeCompression() => __pbn__Compression != null;
    public void ResetCompression() => __pbn__Compression = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"offset")]
    public uint Offset
    {
      get { return __pbn__Offset ?? default(uint); }
      set { __pbn__Offset = value; }
    }
    public bool ShouldSerializeOffset() => __pbn__Offset != null;
    public void ResetOffset() => __pbn__Offset = null;

    [global::ProtoBuf.ProtoMember(4, Name=@"length")]
    public uint Length
    {
      get { return __pbn__Length ?? default(uint); }
      set { __pbn__Length = value; }
    }
    public bool ShouldSerializeLength() => __pbn__Length != null;
    public void ResetLength() => __pbn__Length = null;

    /// <summary>
    /// This is the only path to the extension data. With createIfMissing false, it hands back
    /// whatever storage already exists rather than making new storage.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Four optional fields: an enum status, a flag, an unsigned progress value and a signed
  /// accuracy.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class HumanHeightCalibration : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private CalibrationStatus? __pbn__Status;
    private bool? __pbn__ShouldStopUpdates;
    private uint? __pbn__InitialLearningProgress;
    private int? __pbn__Accuracy;

    /// <summary>
    /// When the field is absent, the getter returns default(CalibrationStatus), the enum's zero
    /// value. Whether the field is written is still decided by ShouldSerializeStatus.
    /// </summary>
    [global::System.ComponentModel.DefaultValue(CalibrationStatus.CalibrationStatusUnknown), global::ProtoBuf.ProtoMember(1, Name=@"status")]
    public CalibrationStatus Status
    {
      get { return __pbn__Status ?? default(CalibrationStatus); }
      set { __pbn__Status = value; }
    }
    public bool ShouldSerializeStatus() => __pbn__Status != null;
    public void ResetStatus() => __pbn__Status = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"should_stop_updates")]
    public bool ShouldStopUpdates
    {
      // An absent flag reads as false, and so does an explicit false; only
      // ShouldSerializeShouldStopUpdates tells them apart.
      get { return __pbn__ShouldStopUpdates ?? default(bool); }
      set { __pbn__ShouldStopUpdates = value; }
    }
    public bool ShouldSerializeShouldStopUpdates() => __pbn__ShouldStopUpdates != null;
    public void ResetShouldStopUpdates() => __pbn__ShouldStopUpdates = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"initial_learning_progress")]
    public uint InitialLearningProgress
    {
      get { return __pbn__InitialLearningProgress ?? default(uint); }
      set { __pbn__InitialLearningProgress = value; }
    }
    public bool ShouldSerializeInitialLearningProgress() => __pbn__InitialLearningProgress != null;
    public void ResetInitialLearningProgress() => __pbn__InitialLearningProgress = null;

    /// <summary>
    /// ZigZag encoding keeps small negative values short on the wire: 0 becomes 0, -1 becomes 1, 1
    /// becomes 2 and -2 becomes 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"accuracy", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    public int Accuracy
    {
      get { return __pbn__Accuracy ?? default(int); }
      set { __pbn__Accuracy = value; }
    }
    public bool ShouldSerializeAccuracy() => __pbn__Accuracy != null;
    public void ResetAccuracy() => __pbn__Accuracy = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
namespace Pb.Metadata
{
  /// <summary>
  /// Two repeated Histogram lists, tags 1 and 2. Each list is created with the object and only
  /// appended to, so it is never null and is empty when the input has no entries.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class AnomalyDetectionState : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    [global::ProtoBuf.ProtoMember(1, Name=@"magnitude_histograms")]
    public global::System.Collections.Generic.List<Histogram> MagnitudeHistograms { get; } = new global::System.Collections.Generic.List<Histogram>();

    [global::ProtoBuf.ProtoMember(2, Name=@"direction_histograms")]
    public global::System.Collections.Generic.List<Histogram> DirectionHistograms { get; } = new global::System.Collections.Generic.List<Histogram>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Two float arrays, tags 1 and 2. They are not initialized here, so they start null until
  /// assigned or read. Nothing in this class keeps their lengths equal.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class Histogram : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    [global::ProtoBuf.ProtoMember(1, Name=@"bin_widths")]
    public float[] BinWidths { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"bin_values")]
    public float[] BinValues { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Tags run from 2 to 7 and no member uses tag 1, so a tag-1 field read from input ends up in the
  /// extension data. Nested parameter messages stay null unless set or present in the input.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class AnomalyDetectionParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private float? __pbn__AdCellWidth;
    private float? __pbn__AdCellHeight;
    private bool? __pbn__IsCalendarManagedManually;

    /// <summary>
    /// A repeated uint field held as an array that may be null; the other repeated fields in this
    /// file use get-only lists instead.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"anomaly_type_list")]
    public uint[] AnomalyTypeLists { get; set; }

    [global::ProtoBuf.ProtoMember(3, Name=@"ad_cell_width")]
    public float AdCellWidth
    {
      get { return __pbn__AdCellWidth ?? default(float); }
      set { __pbn__AdCellWidth = value; }
    }
    public bool ShouldSerializeAdCellWidth() => __pbn__AdCellWidth != null;
    public void ResetAdCellWidth() => __pbn__AdCellWidth = null;

    [global::ProtoBuf.ProtoMember(4, Name=@"ad_cell_height")]
    public float AdCellHeight
    {
      get { return __pbn__AdCellHeight ?? default(float); }
      set { __pbn__AdCellHeight = value; }
    }
    public bool ShouldSerializeAdCellHeight() => __pbn__AdCellHeight != null;
    public void ResetAdCellHeight() => __pbn__AdCellHeight = null;

    /// <summary>
    /// A nested message, null when absent, so callers check it before reading its thresholds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"anomaly_histogram_parameters")]
    public AnomalyHistogramParameters AnomalyHistogramParameters { get; set; }

    [global::ProtoBuf.ProtoMember(6, Name=@"calendar")]
    public AnomalyCalendarParameters Calendar { get; set; }

    [global::ProtoBuf.ProtoMember(7, Name=@"is_calendar_managed_manually")]
    public bool IsCalendarManagedManually
    {
      get { return __pbn__IsCalendarManagedManually ?? default(bool); }
      set { __pbn__IsCalendarManagedManually = value; }
    }
    public bool ShouldSerializeIsCalendarManagedManually() => __pbn__IsCalendarManagedManually != null;
    public void ResetIsCalendarManagedManually() => __pbn__IsCalendarManagedManually = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Six optional scalar fields: two ulong values at tags 1 and 6, and four float thresholds at
  /// tags 2 to 5. Each reads 0 when absent.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class AnomalyHistogramParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ulong? __pbn__LearningPeriodMs;
    private float? __pbn__SpeedProbabilityThreshold;
    private float? __pbn__DirectionProbabilityThreshold;
    private float? __pbn__PresenceProbabilityThreshold;
    private float? __pbn__AbsenceProbabilityThreshold;
    private ulong? __pbn__CoalescingProximity;

    /// <summary>
    /// A 64-bit unsigned field, so the value is not limited to the uint range the other messages
    /// here use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"learning_period_ms")]
    public ulong LearningPeriodMs
    {
      get { return __pbn__LearningPeriodMs ?? default(ulong); }
      set { __pbn__LearningPeriodMs = value; }
    }
    public bool ShouldSerializeLearningPeriodMs() => __pbn__LearningPeriodMs != null;
    public void ResetLearningPeriodMs() => __pbn__LearningPeriodMs = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"speed_probability_threshold")]
    public float SpeedProbabilityThreshold
    {
      get { return __pbn__SpeedProbabilityThreshold ?? default(float); }
      set { __pbn__SpeedProbabilityThreshold = value; }
    }
    public bool ShouldSerializeSpeedProbabilityThreshold() => __pbn__SpeedProbabilityThreshold != null;
    public void ResetSpeedProbabilityThreshold() => __pbn__SpeedProbabilityThreshold = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"direction_probability_threshold")]
    public float DirectionProbabilityThreshold
    {
      get { return __pbn__DirectionProbabilityThreshold ?? default(float); }
      set { __pbn__DirectionProbabilityThreshold = value; }
    }
    public bool ShouldSerializeDirectionProbabilityThreshold() => __pbn__DirectionProbabilityThreshold != null;
    public void ResetDirectionProbabilityThreshold() => __pbn__DirectionProbabilityThreshold = null;

    [global::ProtoBuf.ProtoMember(4, Name=@"presence_probability_threshold")]
    public float PresenceProbabilityThreshold
    {
      get { return __pbn__PresenceProbabilityThreshold ?? default(float); }
      set { __pbn__PresenceProbabilityThreshold = value; }
    }
    public bool ShouldSerializePresenceProbabilityThreshold() => __pbn__PresenceProbabilityThreshold != null;
    public void ResetPresenceProbabilityThreshold() => __pbn__PresenceProbabilityThreshold = null;

    [global::ProtoBuf.ProtoMember(5, Name=@"absence_probability_threshold")]
    public float AbsenceProbabilityThreshold
    {
      get { return __pbn__AbsenceProbabilityThreshold ?? default(float); }
      set { __pbn__AbsenceProbabilityThreshold = value; }
    }
    public bool ShouldSerializeAbsenceProbabilityThreshold() => __pbn__AbsenceProbabilityThreshold != null;
    public void ResetAbsenceProbabilityThreshold() => __pbn__AbsenceProbabilityThreshold = null;

    [global::ProtoBuf.ProtoMember(6, Name=@"coalescing_proximity")]
    public ulong CoalescingProximity
    {
      get { return __pbn__CoalescingProximity ?? default(ulong); }
      set { __pbn__CoalescingProximity = value; }
    }
    public bool ShouldSerializeCoalescingProximity() => __pbn__CoalescingProximity != null;
    public void ResetCoalescingProximity() => __pbn__CoalescingProximity = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// A single repeated field of ActivityPatternTime messages, held in a get-only list that starts
  /// empty.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class AnomalyCalendarParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    [global::ProtoBuf.ProtoMember(1, Name=@"activity_pattern_times")]
    public global::System.Collections.Generic.List<ActivityPatternTime> ActivityPatternTimes { get; } = new global::System.Collections.Generic.List<ActivityPatternTime>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// A pair of WeekTime messages at tags 1 and 2. Either may be null when not set, and nothing here
  /// orders Start before End.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class WeekTimeInterval : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    [global::ProtoBuf.ProtoMember(1, Name=@"start")]
    public WeekTime Start { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"end")]
    public WeekTime End { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Three optional uint fields with no range checks. A WeekTime with none of them set reads as 0,
  /// 0, 0, the same as one with all three explicitly 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class WeekTime : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__DayOfWeek;
    private uint? __pbn__Hour;
    private uint? __pbn__Minute;

    [global::ProtoBuf.ProtoMember(1, Name=@"day_of_week")]
    public uint DayOfWeek
    {
      get { return __pbn__DayOfWeek ?? default(uint); }
      set { __pbn__DayOfWeek = value; }
    }
    public bool ShouldSerializeDayOfWeek() => __pbn__DayOfWeek != null;
    public void ResetDayOfWeek() => __pbn__DayOfWeek = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"hour")]
    public uint Hour
    {
      get { return __pbn__Hour ?? default(uint); }
      set { __pbn__Hour = value; }
    }
    public bool ShouldSerializeHour() => __pbn__Hour != null;
    public void ResetHour() => __pbn__Hour = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"minute")]
    public uint Minute
    {
      get { return __pbn__Minute ?? default(uint); }
      set { __pbn__Minute = value; }
    }
    public bool ShouldSerializeMinute() => __pbn__Minute != null;
    public void ResetMinute() => __pbn__Minute = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Four optional fields: one flag and three uints. Unset fields read as false or 0 and are left
  /// out when serialized.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class TamperDetectionParameters : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private bool? __pbn__IsTamperDetectionOn;
    private uint? __pbn__GracePeriodMs;
    private uint? __pbn__MaxTamperPeriodMs;
    private uint? __pbn__TamperingSensitivity;

    [global::ProtoBuf.ProtoMember(1, Name=@"is_tamper_detection_on")]
    public bool IsTamperDetectionOn
    {
      get { return __pbn__IsTamperDetectionOn ?? default(bool); }
      set { __pbn__IsTamperDetectionOn = value; }
    }
    public bool ShouldSerializeIsTamperDetectionOn() => __pbn__IsTamperDetectionOn != null;
    public void ResetIsTamperDetectionOn() => __pbn__IsTamperDetectionOn = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"grace_period_ms")]
    public uint GracePeriodMs
    {
      get { return __pbn__GracePeriodMs ?? default(uint); }
      set { __pbn__GracePeriodMs = value; }
    }
    public bool ShouldSerializeGracePeriodMs() => __pbn__GracePeriodMs != null;
    public void ResetGracePeriodMs() => __pbn__GracePeriodMs = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"max_tamper_period_ms")]
    public uint MaxTamperPeriodMs
    {
      get { return __pbn__MaxTamperPeriodMs ?? default(uint); }
      set { __pbn__MaxTamperPeriodMs = value; }
    }
    public bool ShouldSerializeMaxTamperPeriodMs() => __pbn__MaxTamperPeriodMs != null;
    public void ResetMaxTamperPeriodMs() => __pbn__MaxTamperPeriodMs = null;

    [global::ProtoBuf.ProtoMember(4, Name=@"tampering_sensitivity")]
    public uint TamperingSensitivity
    {
      get { return __pbn__TamperingSensitivity ?? default(uint); }
      set { __pbn__TamperingSensitivity = value; }
    }
    public bool ShouldSerializeTamperingSensitivity() => __pbn__TamperingSensitivity != null;
    public void ResetTamperingSensitivity() => __pbn__TamperingSensitivity = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Two repeated message lists, tags 1 and 2, each created empty with the object and filled by
  /// appending.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class AnomalyData : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;

    [global::ProtoBuf.ProtoMember(1, Name=@"anomaly_collection")]
    public global::System.Collections.Generic.List<Anomaly> AnomalyCollections { get; } = new global::System.Collections.Generic.List<Anomaly>();

    [global::ProtoBuf.ProtoMember(2, Name=@"anomaly_profile_collection")]
    public global::System.Collections.Generic.List<AnomalyProfile> AnomalyProfileCollections { get; } = new global::System.Collections.Generic.List<AnomalyProfile>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Shape carries tag 5 and Cells tag 4, the reverse of their declaration order. The ProtoMember
  /// tags, not the order of declaration, identify fields on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class Anomaly : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private ulong? __pbn__Id;
    private uint? __pbn__AnomalyType;
    private uint? __pbn__Rareness;

    [global::ProtoBuf.ProtoMember(1, Name=@"id")]
    public ulong Id
    {
      get { return __pbn__Id ?? default(ulong); }
      set { __pbn__Id = value; }
    }
    public bool ShouldSerializeId() => __pbn__Id != null;
    public void ResetId() => __pbn__Id = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"anomaly_type")]
    public uint AnomalyType
    {
      get { return __pbn__AnomalyType ?? default(uint); }
      set { __pbn__AnomalyType = value; }
    }
    public bool ShouldSerializeAnomalyType() => __pbn__AnomalyType != null;
    public void ResetAnomalyType() => __pbn__AnomalyType = null;

    [global::ProtoBuf.ProtoMember(3, Name=@"rareness")]
    public uint Rareness
    {
      get { return __pbn__Rareness ?? default(uint); }
      set { __pbn__Rareness = value; }
    }
    public bool ShouldSerializeRareness() => __pbn__Rareness != null;
    public void ResetRareness() => __pbn__Rareness = null;

    [global::ProtoBuf.ProtoMember(5, Name=@"shape")]
    public Shape Shape { get; set; }

    /// <summary>
    /// Repeated CellAnomaly entries, appended by the deserializer to a list that is never null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"cells")]
    public global::System.Collections.Generic.List<CellAnomaly> Cells { get; } = new global::System.Collections.Generic.List<CellAnomaly>();

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Members use tags 1, 2 and 4, and no member uses tag 3, so such a field read from input is kept
  /// in the extension data. CellCenter and MotionVector are nested messages that stay null unless
  /// set or present in the input.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class CellAnomaly : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__AnomalyType;

    [global::ProtoBuf.ProtoMember(1, Name=@"cell_center")]
    public Point CellCenter { get; set; }

    [global::ProtoBuf.ProtoMember(2, Name=@"anomaly_type")]
    public uint AnomalyType
    {
      get { return __pbn__AnomalyType ?? default(uint); }
      set { __pbn__AnomalyType = value; }
    }
    public bool ShouldSerializeAnomalyType() => __pbn__AnomalyType != null;
    public void ResetAnomalyType() => __pbn__AnomalyType = null;

    [global::ProtoBuf.ProtoMember(4, Name=@"motion_vector")]
    public MotionVector MotionVector { get; set; }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  /// <summary>
  /// Two optional float fields, magnitude and direction. Each reads 0 when absent, and only
  /// ShouldSerializeX tells that apart from an explicit 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract]
  public class MotionVector : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private float? __pbn__Magnitude;
    private float? __pbn__Direction;

    [global::ProtoBuf.ProtoMember(1, Name=@"magnitude")]
    public float Magnitude
    {
      get { return __pbn__Magnitude ?? default(float); }
      set { __pbn__Magnitude = value; }
    }
    public bool ShouldSerializeMagnitude() => __pbn__Magnitude != null;
    public void ResetMagnitude() => __pbn__Magnitude = null;

    [global::ProtoBuf.ProtoMember(2, Name=@"direction")]
    public float Direction
    {
      get { return __pbn__Direction ?? default(float); }
      set { __pbn__Direction = value; }
    }
    public bool ShouldSerializeDirection() => __pbn__Direction != null;
    public void ResetDirection() => __pbn__Direction = null;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }
}
