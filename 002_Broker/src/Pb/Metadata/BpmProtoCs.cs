namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract]
  public class DataRef : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private uint? __pbn__TypeId;
    private uint? __pbn__Compression;
    private uint? __pbn__Offset;
    private uint? __pbn__Length;

    [global::ProtoBuf.ProtoMember(1, Name=@"type_id")]
    public uint TypeId
    {
      get { return __pbn__TypeId ?? default(uint); }
      set { __pbn__TypeId = value; }
    }
    public bool ShouldSerializeTypeId() => __pbn__TypeId != null;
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

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);
  }

  [global::ProtoBuf.ProtoContract]
  public class HumanHeightCalibration : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension __pbn__extensionData;
    private CalibrationStatus? __pbn__Status;
    private bool? __pbn__ShouldStopUpdates;
    private uint? __pbn__InitialLearningProgress;
    private int? __pbn__Accuracy;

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
