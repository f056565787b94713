#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{

    /// <summary>
    /// Pairs an Object reference (tag 1) with optional text, region id and confidence. Object has
    /// no presence flag of its own, so it is written only when it is non-null.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AnnotatedObject : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Storage for wire fields whose tags match no member here, created lazily only when
        /// GetExtensionObject is called with createIfMissing true, so such fields can be kept with
        /// the instance.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// A null value means text was never assigned, which differs from an explicit empty string;
        /// the serializer writes the field only in the second case.
        /// </summary>
        private string __pbn__Text;
        private ulong? __pbn__RegionId;
        private float? __pbn__CnnConfidence;
        /// <summary>
        /// Implemented explicitly, so the extension accessor stays off the public surface and is
        /// reached only through IExtensible.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Tag numbers are the wire identity of each field: changing or reusing one makes old data
        /// decode into the wrong member, while Name only sets the proto field name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"object")]
        public Pb.Metadata.Object Object { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"text")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Text
        {
            // An unset field reads as an empty string rather than null, so this getter cannot tell
            // unset from empty; ShouldSerializeText can.
            get => __pbn__Text ?? "";
            set => __pbn__Text = value;
        }
        /// <summary>
        /// Tests the backing field rather than the value, so Text = "" still writes an empty string
        /// for tag 2, while ResetText drops the field entirely.
        /// </summary>
        public bool ShouldSerializeText() => __pbn__Text != null;
        public void ResetText() => __pbn__Text = null;

        [global::ProtoBuf.ProtoMember(3, Name = @"region_id")]
        public ulong RegionId
        {
            get => __pbn__RegionId ?? default(ulong);
            // Any assignment, even 0, marks the field present: RegionId = 0 makes
            // ShouldSerializeRegionId return true, so tag 3 is written with value 0.
            set => __pbn__RegionId = value;
        }
        public bool ShouldSerializeRegionId() => __pbn__RegionId != null;
        public void ResetRegionId() => __pbn__RegionId = null;

        [global::ProtoBuf.ProtoMember(4, Name = @"cnn_confidence")]
        public float CnnConfidence
        {
            // Reads 0f when no confidence was set, which is indistinguishable from a real zero
            // without checking ShouldSerializeCnnConfidence.
            get => __pbn__CnnConfidence ?? default(float);
            set => __pbn__CnnConfidence = value;
        }
        public bool ShouldSerializeCnnConfidence() => __pbn__CnnConfidence != null;
        public void ResetCnnConfidence() => __pbn__CnnConfidence = null;
    }

    /// <summary>
    /// Holds a threshold and block size at the top level plus the repeated per-object entries in
    /// UmetaObjects.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class UmetaDiagnostics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private float? __pbn__OccupancyThreshold;
        private uint? __pbn__BlockSize;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"occupancy_threshold")]
        public float OccupancyThreshold
        {
            get => __pbn__OccupancyThreshold ?? default(float);
            set => __pbn__OccupancyThreshold = value;
        }
        public bool ShouldSerializeOccupancyThreshold() => __pbn__OccupancyThreshold != null;
        public void ResetOccupancyThreshold() => __pbn__OccupancyThreshold = null;

        /// <summary>
        /// The list is created with the instance and has no setter, so deserialization appends
        /// parsed entries to it and callers add or clear items rather than replace it; an empty
        /// list writes nothing for tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"umeta_objects")]
        public global::System.Collections.Generic.List<Pb.Metadata.UmetaObjectDiagnostics> UmetaObjects { get; } = new global::System.Collections.Generic.List<Pb.Metadata.UmetaObjectDiagnostics>();

        [global::ProtoBuf.ProtoMember(3, Name = @"block_size")]
        public uint BlockSize
        {
            // Reads 0 when unset; a caller that needs to tell an unset block size from a real 0
            // must check ShouldSerializeBlockSize.
            get => __pbn__BlockSize ?? default(uint);
            set => __pbn__BlockSize = value;
        }
        public bool ShouldSerializeBlockSize() => __pbn__BlockSize != null;
        public void ResetBlockSize() => __pbn__BlockSize = null;
    }

    /// <summary>
    /// One element of UmetaDiagnostics.UmetaObjects: an Object reference plus occupancy and
    /// velocity figures and the XBlock and YBlock coordinates, each tracked for presence
    /// separately.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class UmetaObjectDiagnostics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private float? __pbn__OccupancyMean;
        private float? __pbn__VelocityMean;
        private float? __pbn__VelocitySmooth;
        private float? __pbn__VelocityStd;
        private uint? __pbn__VelocityCount;
        private uint? __pbn__XBlock;
        private uint? __pbn__YBlock;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"object")]
        public Pb.Metadata.Object Object { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"occupancy_mean")]
        public float OccupancyMean
        {
            get => __pbn__OccupancyMean ?? default(float);
            set => __pbn__OccupancyMean = value;
        }
        public bool ShouldSerializeOccupancyMean() => __pbn__OccupancyMean != null;
        public void ResetOccupancyMean() => __pbn__OccupancyMean = null;

        [global::ProtoBuf.ProtoMember(3, Name = @"velocity_mean")]
        public float VelocityMean
        {
            get => __pbn__VelocityMean ?? default(float);
            set => __pbn__VelocityMean = value;
        }
        public bool ShouldSerializeVelocityMean() => __pbn__VelocityMean != null;
        public void ResetVelocityMean() => __pbn__VelocityMean = null;

        [global::ProtoBuf.ProtoMember(4, Name = @"velocity_smooth")]
        public float VelocitySmooth
        {
            get => __pbn__VelocitySmooth ?? default(float);
            set => __pbn__VelocitySmooth = value;
        }
        public bool ShouldSerializeVelocitySmooth() => __pbn__VelocitySmooth != null;
        public void ResetVelocitySmooth() => __pbn__VelocitySmooth = null;

        [global::ProtoBuf.ProtoMember(5, Name = @"velocity_std")]
        public float VelocityStd
        {
            get => __pbn__VelocityStd ?? default(float);
            set => __pbn__VelocityStd = value;
        }
        public bool ShouldSerializeVelocityStd() => __pbn__VelocityStd != null;
        public void ResetVelocityStd() => __pbn__VelocityStd = null;

        [global::ProtoBuf.ProtoMember(6, Name = @"velocity_count")]
        public uint VelocityCount
        {
            // VelocityCount is an unsigned count independent of the float statistics; nothing here
            // recomputes the mean or standard deviation from it or checks that they agree.
            get => __pbn__VelocityCount ?? default(uint);
            set => __pbn__VelocityCount = value;
        }
        public bool ShouldSerializeVelocityCount() => __pbn__VelocityCount != null;
        public void ResetVelocityCount() => __pbn__VelocityCount = null;

        /// <summary>
        /// XBlock and YBlock are separate optional fields, so one may be present while the other is
        /// absent; an absent coordinate reads as 0, the same as a real first block.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"x_block")]
        public uint XBlock
        {
            get => __pbn__XBlock ?? default(uint);
            set => __pbn__XBlock = value;
        }
        public bool ShouldSerializeXBlock() => __pbn__XBlock != null;
        public void ResetXBlock() => __pbn__XBlock = null;

        [global::ProtoBuf.ProtoMember(8, Name = @"y_block")]
        public uint YBlock
        {
            get => __pbn__YBlock ?? default(uint);
            set => __pbn__YBlock = value;
        }
        public bool ShouldSerializeYBlock() => __pbn__YBlock != null;
        public void ResetYBlock() => __pbn__YBlock = null;
    }

    /// <summary>
    /// Carries a mode, a confidence, three millisecond timers, similarity and percentage values,
    /// grid dimensions and three cell arrays, all optional.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class TamperDiagnostics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Nullable so that an explicitly assigned TamperModeUnknown can be told apart from a mode
        /// that was never set.
        /// </summary>
        private Pb.Metadata.TamperMode? __pbn__Mode;
        private uint? __pbn__Confidence;
        private ulong? __pbn__TimeElapsedSinceEnteredModeInMilliseconds;
        private ulong? __pbn__SuspiciousToNormalTimerElapsedInMilliseconds;
        private ulong? __pbn__SuspiciousToConfirmedTimerElapsedInMilliseconds;
        private float? __pbn__Similarity;
        private float? __pbn__Weakness;
        private uint? __pbn__PercentInMotion;
        private uint? __pbn__CellsOnX;
        private uint? __pbn__CellsOnY;
        private uint? __pbn__CellOffset;
        private byte[] __pbn__TextureCells;
        private byte[] __pbn__ActiveCells;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"mode")]
        [global::System.ComponentModel.DefaultValue(TamperMode.TamperModeUnknown)]
        public Pb.Metadata.TamperMode Mode
        {
            // An unset mode reads as TamperModeUnknown, matching the DefaultValue attribute;
            // assigning TamperModeUnknown explicitly still marks the field present, so tag 1 is
            // written.
            get => __pbn__Mode ?? TamperMode.TamperModeUnknown;
            set => __pbn__Mode = value;
        }
        public bool ShouldSerializeMode() => __pbn__Mode != null;
        public void ResetMode() => __pbn__Mode = null;

        [global::ProtoBuf.ProtoMember(2, Name = @"confidence")]
        public uint Confidence
        {
            get => __pbn__Confidence ?? default(uint);
            set => __pbn__Confidence = value;
        }
        public bool ShouldSerializeConfidence() => __pbn__Confidence != null;
        public void ResetConfidence() => __pbn__Confidence = null;

        [global::ProtoBuf.ProtoMember(3, Name = @"time_elapsed_since_entered_mode_in_milliseconds")]
        public ulong TimeElapsedSinceEnteredModeInMilliseconds
        {
            // Durations are unsigned milliseconds in a ulong, so they cannot be negative; an unset
            // timer reads as 0.
            get => __pbn__TimeElapsedSinceEnteredModeInMilliseconds ?? default(ulong);
            set => __pbn__TimeElapsedSinceEnteredModeInMilliseconds = value;
        }
        public bool ShouldSerializeTimeElapsedSinceEnteredModeInMilliseconds() => __pbn__TimeElapsedSinceEnteredModeInMilliseconds != null;
        public void ResetTimeElapsedSinceEnteredModeInMilliseconds() => __pbn__TimeElapsedSinceEnteredModeInMilliseconds = null;

        [global::ProtoBuf.ProtoMember(4, Name = @"suspicious_to_normal_timer_elapsed_in_milliseconds")]
        public ulong SuspiciousToNormalTimerElapsedInMilliseconds
        {
            get => __pbn__SuspiciousToNormalTimerElapsedInMilliseconds ?? default(ulong);
            set => __pbn__SuspiciousToNormalTimerElapsedInMilliseconds = value;
        }
        public bool ShouldSerializeSuspiciousToNormalTimerElapsedInMilliseconds() => __pbn__SuspiciousToNormalTimerElapsedInMilliseconds != null;
        public void ResetSuspiciousToNormalTimerElapsedInMilliseconds() => __pbn__SuspiciousToNormalTimerElapsedInMilliseconds = null;

        [global::ProtoBuf.ProtoMember(5, Name = @"suspicious_to_confirmed_timer_elapsed_in_milliseconds")]
        public ulong SuspiciousToConfirmedTimerElapsedInMilliseconds
        {
            get => __pbn__SuspiciousToConfirmedTimerElapsedInMilliseconds ?? default(ulong);
            set => __pbn__SuspiciousToConfirmedTimerElapsedInMilliseconds = value;
        }
        public bool ShouldSerializeSuspiciousToConfirmedTimerElapsedInMilliseconds() => __pbn__SuspiciousToConfirmedTimerElapsedInMilliseconds != null;
        public void ResetSuspiciousToConfirmedTimerElapsedInMilliseconds() => __pbn__SuspiciousToConfirmedTimerElapsedInMilliseconds = null;

        [global::ProtoBuf.ProtoMember(6, Name = @"similarity")]
        public float Similarity
        {
            get => __pbn__Similarity ?? default(float);
            set => __pbn__Similarity = value;
        }
        public bool ShouldSerializeSimilarity() => __pbn__Similarity != null;
        public void ResetSimilarity() => __pbn__Similarity = null;

        [global::ProtoBuf.ProtoMember(7, Name = @"weakness")]
        public float Weakness
        {
            get => __pbn__Weakness ?? default(float);
            set => __pbn__Weakness = value;
        }
        public bool ShouldSerializeWeakness() => __pbn__Weakness != null;
        public void ResetWeakness() => __pbn__Weakness = null;

        [global::ProtoBuf.ProtoMember(8, Name = @"percent_in_motion")]
        public uint PercentInMotion
        {
            get => __pbn__PercentInMotion ?? default(uint);
            set => __pbn__PercentInMotion = value;
        }
        public bool ShouldSerializePercentInMotion() => __pbn__PercentInMotion != null;
        public void ResetPercentInMotion() => __pbn__PercentInMotion = null;

        /// <summary>
        /// Nothing here ties CellsOnX, CellsOnY or CellOffset to the lengths of the cell arrays
        /// below, so whoever fills the message must keep them consistent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name = @"cells_on_x")]
        public uint CellsOnX
        {
            get => __pbn__CellsOnX ?? default(uint);
            set => __pbn__CellsOnX = value;
        }
        public bool ShouldSerializeCellsOnX() => __pbn__CellsOnX != null;
        public void ResetCellsOnX() => __pbn__CellsOnX = null;

        [global::ProtoBuf.ProtoMember(10, Name = @"cells_on_y")]
        public uint CellsOnY
        {
            get => __pbn__CellsOnY ?? default(uint);
            set => __pbn__CellsOnY = value;
        }
        public bool ShouldSerializeCellsOnY() => __pbn__CellsOnY != null;
        public void ResetCellsOnY() => __pbn__CellsOnY = null;

        [global::ProtoBuf.ProtoMember(11, Name = @"cell_offset")]
        public uint CellOffset
        {
            get => __pbn__CellOffset ?? default(uint);
            set => __pbn__CellOffset = value;
        }
        public bool ShouldSerializeCellOffset() => __pbn__CellOffset != null;
        public void ResetCellOffset() => __pbn__CellOffset = null;

        [global::ProtoBuf.ProtoMember(12, Name = @"texture_cells")]
        public byte[] TextureCells
        {
            // No default is substituted here: the getter returns null when the field is unset,
            // unlike the scalar getters above.
            get => __pbn__TextureCells;
            set => __pbn__TextureCells = value;
        }
        /// <summary>
        /// An empty array counts as present and is written as a zero-length bytes field for tag 12;
        /// only null omits the field.
        /// </summary>
        public bool ShouldSerializeTextureCells() => __pbn__TextureCells != null;
        public void ResetTextureCells() => __pbn__TextureCells = null;

        [global::ProtoBuf.ProtoMember(13, Name = @"active_cells")]
        public byte[] ActiveCells
        {
            get => __pbn__ActiveCells;
            set => __pbn__ActiveCells = value;
        }
        public bool ShouldSerializeActiveCells() => __pbn__ActiveCells != null;
        public void ResetActiveCells() => __pbn__ActiveCells = null;

        /// <summary>
        /// A plain auto-property with no presence tracking: null and an empty array both write
        /// nothing for tag 14, so the two cannot be told apart after a round trip.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, Name = @"stable_cells")]
        public bool[] StableCells { get; set; }
    }

    /// <summary>
    /// Identifies a frame within a video by VideoId and FrameId and carries calibration points and
    /// a completion flag.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ValBarcodeTesting : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        private ulong? __pbn__VideoId;
        private ulong? __pbn__FrameId;
        private bool? __pbn__IsVideoCompleted;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"video_id")]
        public ulong VideoId
        {
            get => __pbn__VideoId ?? default(ulong);
            set => __pbn__VideoId = value;
        }
        /// <summary>
        /// FrameId and VideoId are tracked separately, so a message may carry one without the
        /// other; an absent id reads as 0.
        /// </summary>
        public bool ShouldSerializeVideoId() => __pbn__VideoId != null;
        public void ResetVideoId() => __pbn__VideoId = null;

        [global::ProtoBuf.ProtoMember(2, Name = @"frame_id")]
        public ulong FrameId
        {
            get => __pbn__FrameId ?? default(ulong);
            set => __pbn__FrameId = value;
        }
        public bool ShouldSerializeFrameId() => __pbn__FrameId != null;
        public void ResetFrameId() => __pbn__FrameId = null;

        /// <summary>
        /// Like StableCells, this array has no presence flag: null and an empty array both write
        /// nothing for tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"calibration_points")]
        public float[] CalibrationPoints { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"is_video_completed")]
        public bool IsVideoCompleted
        {
            // An unset flag reads as false, the same as an explicit false;
            // ShouldSerializeIsVideoCompleted shows whether the flag was ever assigned.
            get => __pbn__IsVideoCompleted ?? default(bool);
            set => __pbn__IsVideoCompleted = value;
        }
        public bool ShouldSerializeIsVideoCompleted() => __pbn__IsVideoCompleted != null;
        public void ResetIsVideoCompleted() => __pbn__IsVideoCompleted = null;
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
