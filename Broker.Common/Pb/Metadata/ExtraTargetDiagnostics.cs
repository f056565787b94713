/*
 * Holds per-target diagnostic values as a protobuf-net message. Scalar fields sit behind nullable
 * backing fields, so an unset value can be told apart from one set to zero or false.
 * ShouldSerialize decides whether a field is written, and Reset clears it back to unset. The Box
 * and Polygon members are plain references, where null means absent. Unknown fields read from the
 * wire are kept in the extension slot, so a read-then-write round trip does not drop them.
 */
using ProtoBuf;

namespace Pb.Metadata
{
    /// <summary>
    /// protobuf-net maps members by the numbers in their ProtoMember attributes, not by property
    /// order or name. Renumbering an existing member breaks compatibility with data already
    /// written. New members need unused numbers above 30 or in gaps.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class ExtraTargetDiagnostics : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starts as null and is filled only when the serializer meets tags this class does not
        /// declare, or when a caller asks with createIfMissing set. The field exists so those
        /// unknown fields survive being written back out.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        /// <summary>
        /// Passes the field by ref so the library can create the extension store and assign it here
        /// on first use. With createIfMissing false and nothing stored, no store is created.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Null means the sender never set the field. The public property hides that difference
        /// from callers, and ShouldSerializeTargetId exposes it.
        /// </summary>
        private ulong? __pbn__TargetId;
        /// <summary>
        /// Name gives the protobuf field name used in schema and text forms. Only the number 1
        /// decides the binary encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"target_id")]
        public ulong TargetId
        {
            // Example: on a fresh instance this returns 0 and ShouldSerializeTargetId returns
            // false, so nothing is written. After TargetId = 0, the getter still returns 0, but
            // the field is now present and is written explicitly.
            get => __pbn__TargetId ?? default(ulong);
            set => __pbn__TargetId = value;
        }
        /// <summary>
        /// protobuf-net finds methods named ShouldSerialize plus the property name by convention
        /// and calls them before writing. Returning false leaves the field out of the output.
        /// </summary>
        public bool ShouldSerializeTargetId() => __pbn__TargetId != null;
        /// <summary>
        /// Clearing to null makes the field absent again, so the getter falls back to the default.
        /// This is not the same as assigning the default value, which keeps the field present.
        /// </summary>
        public void ResetTargetId() => __pbn__TargetId = null;

        /// <summary>
        /// The nullable bool has three states. Unset and false both read as false through the
        /// property, but only false set explicitly is written to the wire.
        /// </summary>
        private bool? __pbn__IsLargeTargetInsideRegionThisFrame;
        [global::ProtoBuf.ProtoMember(2, Name = @"is_large_target_inside_region_this_frame")]
        public bool IsLargeTargetInsideRegionThisFrame
        {
            get => __pbn__IsLargeTargetInsideRegionThisFrame ?? default(bool);
            set => __pbn__IsLargeTargetInsideRegionThisFrame = value;
        }
        public bool ShouldSerializeIsLargeTargetInsideRegionThisFrame() => __pbn__IsLargeTargetInsideRegionThisFrame != null;
        public void ResetIsLargeTargetInsideRegionThisFrame() => __pbn__IsLargeTargetInsideRegionThisFrame = null;

        /// <summary>
        /// The unit of this time value is not defined in this class. The value is stored and
        /// returned unchanged.
        /// </summary>
        private ulong? __pbn__MissDetectionTime;
        [global::ProtoBuf.ProtoMemberAttribute(3, Name = @"miss_detection_time")]
        public ulong MissDetectionTime
        {
            get => __pbn__MissDetectionTime ?? default(ulong);
            set => __pbn__MissDetectionTime = value;
        }
        public bool ShouldSerializeMissDetectionTime() => __pbn__MissDetectionTime != null;
        public void ResetMissDetectionTime() => __pbn__MissDetectionTime = null;

        private ulong? __pbn__SleepTime;
        [global::ProtoBuf.ProtoMember(4, Name = @"sleep_time")]
        public ulong SleepTime
        {
            get => __pbn__SleepTime ?? default(ulong);
            set => __pbn__SleepTime = value;
        }
        public bool ShouldSerializeSleepTime() => __pbn__SleepTime != null;
        public void ResetSleepTime() => __pbn__SleepTime = null;

        private ulong? __pbn__DriftTime;
        [global::ProtoBuf.ProtoMember(5, Name = @"drift_time")]
        public ulong DriftTime
        {
            get => __pbn__DriftTime ?? default(ulong);
            set => __pbn__DriftTime = value;
        }
        public bool ShouldSerializeDriftTime() => __pbn__DriftTime != null;
        public void ResetDriftTime() => __pbn__DriftTime = null;

        /// <summary>
        /// Same presence pattern as the other scalars, using uint. An unset counter reads as 0,
        /// which looks like a real count of zero unless ShouldSerializeNumFramesInvisible is
        /// checked.
        /// </summary>
        private uint? __pbn__NumFramesInvisible;
        [global::ProtoBuf.ProtoMemberAttribute(6, Name = @"num_frames_invisible")]
        public uint NumFramesInvisible
        {
            get => __pbn__NumFramesInvisible ?? default(uint);
            set => __pbn__NumFramesInvisible = value;
        }
        public bool ShouldSerializeNumFramesInvisible() => __pbn__NumFramesInvisible != null;
        public void ResetNumFramesInvisible() => __pbn__NumFramesInvisible = null;

        private uint? __pbn__CnnConfirmations;
        [global::ProtoBuf.ProtoMemberAttribute(7, Name = @"cnn_confirmations")]
        public uint CnnConfirmations
        {
            get => __pbn__CnnConfirmations ?? default(uint);
            set => __pbn__CnnConfirmations = value;
        }
        public bool ShouldSerializeCnnConfirmations() => __pbn__CnnConfirmations != null;
        public void ResetCnnConfirmations() => __pbn__CnnConfirmations = null;

        private uint? __pbn__DetectionCount;
        [global::ProtoBuf.ProtoMemberAttribute(8, Name = @"detection_count")]
        public uint DetectionCount
        {
            get => __pbn__DetectionCount ?? default(uint);
            set => __pbn__DetectionCount = value;
        }
        public bool ShouldSerializeDetectionCount() => __pbn__DetectionCount != null;
        public void ResetDetectionCount() => __pbn__DetectionCount = null;

        /// <summary>
        /// The rules that combine this flag with DriftTime and IsDriftTimeOk are not in this class.
        /// Each field is set and read on its own.
        /// </summary>
        private bool? __pbn__IsDrifting;
        [global::ProtoBuf.ProtoMemberAttribute(9, Name = @"is_drifting")]
        public bool IsDrifting
        {
            get => __pbn__IsDrifting ?? default(bool);
            set => __pbn__IsDrifting = value;
        }
        public bool ShouldSerializeIsDrifting() => __pbn__IsDrifting != null;
        public void ResetIsDrifting() => __pbn__IsDrifting = null;

        /// <summary>
        /// Reference members have no nullable wrapper or ShouldSerialize method. A null reference
        /// is simply not written, and a non-null one is written even if all its own fields are
        /// unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name = @"averaged_box")]
        public Box AveragedBox { get; set; }

        /// <summary>
        /// The setter stores the given reference as is. Changing that Box later through another
        /// reference also changes what this message serializes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"smoothed_box")]
        public Box SmoothedBox { get; set; }

        /// <summary>
        /// An unset index reads as 0, the same as a real index 0. Callers must use
        /// ShouldSerializeBestMatchedDetectionIndex to tell whether a match was recorded.
        /// </summary>
        private uint? __pbn__BestMatchedDetectionIndex;
        [global::ProtoBuf.ProtoMemberAttribute(12, Name = @"best_matched_detection_index")]
        public uint BestMatchedDetectionIndex
        {
            get => __pbn__BestMatchedDetectionIndex ?? default(uint);
            set => __pbn__BestMatchedDetectionIndex = value;
        }
        public bool ShouldSerializeBestMatchedDetectionIndex() => __pbn__BestMatchedDetectionIndex != null;
        public void ResetBestMatchedDetectionIndex() => __pbn__BestMatchedDetectionIndex = null;

        private bool? __pbn__ShouldBeAutoTrackedThisFrame;
        [global::ProtoBuf.ProtoMemberAttribute(13, Name = @"should_be_auto_tracked_this_frame")]
        public bool ShouldBeAutoTrackedThisFrame
        {
            get => __pbn__ShouldBeAutoTrackedThisFrame ?? default(bool);
            set => __pbn__ShouldBeAutoTrackedThisFrame = value;
        }
        public bool ShouldSerializeShouldBeAutoTrackedThisFrame() => __pbn__ShouldBeAutoTrackedThisFrame != null;
        public void ResetShouldBeAutoTrackedThisFrame() => __pbn__ShouldBeAutoTrackedThisFrame = null;

        private bool? __pbn__IsMatchedToPoorDetectionThisFrame;
        [global::ProtoBuf.ProtoMemberAttribute(14, Name = @"is_matched_to_poor_detection_this_frame")]
        public bool IsMatchedToPoorDetectionThisFrame
        {
            get => __pbn__IsMatchedToPoorDetectionThisFrame ?? default(bool);
            set => __pbn__IsMatchedToPoorDetectionThisFrame = value;
        }
        public bool ShouldSerializeIsMatchedToPoorDetectionThisFrame() => __pbn__IsMatchedToPoorDetectionThisFrame != null;
        public void ResetIsMatchedToPoorDetectionThisFrame() => __pbn__IsMatchedToPoorDetectionThisFrame = null;

        private bool? __pbn__IsZombie;
        [global::ProtoBuf.ProtoMemberAttribute(15, Name = @"is_zombie")]
        public bool IsZombie
        {
            get => __pbn__IsZombie ?? default(bool);
            set => __pbn__IsZombie = value;
        }
        public bool ShouldSerializeIsZombie() => __pbn__IsZombie != null;
        public void ResetIsZombie() => __pbn__IsZombie = null;

        /// <summary>
        /// A plain uint with no overflow checks here. Any increments and their limits are the
        /// caller's job.
        /// </summary>
        private uint? __pbn__NumberOfTimesInZombieSoFar;
        [global::ProtoBuf.ProtoMemberAttribute(16, Name = @"number_of_times_in_zombie_so_far")]
        public uint NumberOfTimesInZombieSoFar
        {
            get => __pbn__NumberOfTimesInZombieSoFar ?? default(uint);
            set => __pbn__NumberOfTimesInZombieSoFar = value;
        }
        public bool ShouldSerializeNumberOfTimesInZombieSoFar() => __pbn__NumberOfTimesInZombieSoFar != null;
        public void ResetNumberOfTimesInZombieSoFar() => __pbn__NumberOfTimesInZombieSoFar = null;

        /// <summary>
        /// Unset reads as 0f. Any float, including NaN or negative values, is stored as given,
        /// because the setter has no range check.
        /// </summary>
        private float? __pbn__TrackingConfidence;
        [global::ProtoBuf.ProtoMember(17, Name = @"tracking_confidence")]
        public float TrackingConfidence
        {
            get => __pbn__TrackingConfidence ?? default(float);
            set => __pbn__TrackingConfidence = value;
        }
        /// <summary>
        /// Checks presence only, so a confidence set to 0f still counts as present and is written.
        /// </summary>
        public bool ShouldSerializeTrackingConfidence() => __pbn__TrackingConfidence != null;
        public void ResetTrackingConfidence() => __pbn__TrackingConfidence = null;

        private bool? __pbn__IsMoving;
        [global::ProtoBuf.ProtoMemberAttribute(18, Name = @"is_moving")]
        public bool IsMoving
        {
            get => __pbn__IsMoving ?? default(bool);
            set => __pbn__IsMoving = value;
        }
        public bool ShouldSerializeIsMoving() => __pbn__IsMoving != null;
        public void ResetIsMoving() => __pbn__IsMoving = null;

        /// <summary>
        /// Nothing in this class stops IsMoving and IsStopped from both being true. Each flag is
        /// stored independently.
        /// </summary>
        private bool? __pbn__IsStopped;
        [global::ProtoBuf.ProtoMemberAttribute(19, Name = @"is_stopped")]
        public bool IsStopped
        {
            get => __pbn__IsStopped ?? default(bool);
            set => __pbn__IsStopped = value;
        }
        public bool ShouldSerializeIsStopped() => __pbn__IsStopped != null;
        public void ResetIsStopped() => __pbn__IsStopped = null;

        private bool? __pbn__HasBeenStoppedForLongTime;
        [global::ProtoBuf.ProtoMemberAttribute(20, Name = @"has_been_stopped_for_long_time")]
        public bool HasBeenStoppedForLongTime
        {
            get => __pbn__HasBeenStoppedForLongTime ?? default(bool);
            set => __pbn__HasBeenStoppedForLongTime = value;
        }
        public bool ShouldSerializeHasBeenStoppedForLongTime() => __pbn__HasBeenStoppedForLongTime != null;
        public void ResetHasBeenStoppedForLongTime() => __pbn__HasBeenStoppedForLongTime = null;

        private bool? __pbn__IsSolidTarget;
        [global::ProtoBuf.ProtoMemberAttribute(21, Name = @"is_solid_target")]
        public bool IsSolidTarget
        {
            get => __pbn__IsSolidTarget ?? default(bool);
            set => __pbn__IsSolidTarget = value;
        }
        public bool ShouldSerializeIsSolidTarget() => __pbn__IsSolidTarget != null;
        public void ResetIsSolidTarget() => __pbn__IsSolidTarget = null;

        private bool? __pbn__IsMissDetectionTimeOk;
        [global::ProtoBuf.ProtoMemberAttribute(22, Name = @"is_miss_detection_time_ok")]
        public bool IsMissDetectionTimeOk
        {
            get => __pbn__IsMissDetectionTimeOk ?? default(bool);
            set => __pbn__IsMissDetectionTimeOk = value;
        }
        public bool ShouldSerializeIsMissDetectionTimeOk() => __pbn__IsMissDetectionTimeOk != null;
        public void ResetIsMissDetectionTimeOk() => __pbn__IsMissDetectionTimeOk = null;

        private bool? __pbn__IsDriftTimeOk;
        [global::ProtoBuf.ProtoMemberAttribute(23, Name = @"is_drift_time_ok")]
        public bool IsDriftTimeOk
        {
            get => __pbn__IsDriftTimeOk ?? default(bool);
            set => __pbn__IsDriftTimeOk = value;
        }
        public bool ShouldSerializeIsDriftTimeOk() => __pbn__IsDriftTimeOk != null;
        public void ResetIsDriftTimeOk() => __pbn__IsDriftTimeOk = null;

        private bool? __pbn__IsTargetSleepTooLong;
        [global::ProtoBuf.ProtoMemberAttribute(24, Name = @"is_target_sleep_too_long")]
        public bool IsTargetSleepTooLong
        {
            get => __pbn__IsTargetSleepTooLong ?? default(bool);
            set => __pbn__IsTargetSleepTooLong = value;
        }
        public bool ShouldSerializeIsTargetSleepTooLong() => __pbn__IsTargetSleepTooLong != null;
        public void ResetIsTargetSleepTooLong() => __pbn__IsTargetSleepTooLong = null;

        /// <summary>
        /// Like AveragedBox and SmoothedBox, this holds a Box reference where null means absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(25, Name = @"detection_box")]
        public Box DetectionBox { get; set; }

        private bool? __pbn__IsReported;
        [global::ProtoBuf.ProtoMemberAttribute(26, Name = @"is_reported")]
        public bool IsReported
        {
            get => __pbn__IsReported ?? default(bool);
            set => __pbn__IsReported = value;
        }
        public bool ShouldSerializeIsReported() => __pbn__IsReported != null;
        public void ResetIsReported() => __pbn__IsReported = null;

        /// <summary>
        /// Stored as an unsigned whole number with no range defined in this class. Unset reads as
        /// 0.
        /// </summary>
        private uint? __pbn__TrackabilityScore;
        [global::ProtoBuf.ProtoMemberAttribute(27, Name = @"trackability_score")]
        public uint TrackabilityScore
        {
            get => __pbn__TrackabilityScore ?? default(uint);
            set => __pbn__TrackabilityScore = value;
        }
        public bool ShouldSerializeTrackabilityScore() => __pbn__TrackabilityScore != null;
        public void ResetTrackabilityScore() => __pbn__TrackabilityScore = null;

        /// <summary>
        /// The three Polygon members (tags 28 to 30) pair by name with the Box members at tags 10,
        /// 11 and 25. No code in this class keeps each pair in step, so a sender may fill one form,
        /// both forms or neither.
        /// </summary>
        [global::ProtoBuf.ProtoMember(28, Name = @"averaged_box_as_polygon")]
        public Polygon AveragedBoxAsPolygon { get; set; }

        [global::ProtoBuf.ProtoMember(29, Name = @"smoothed_box_as_polygon")]
        public Polygon SmoothedBoxAsPolygon { get; set; }

        /// <summary>
        /// The last declared tag is 30. Tags above 30 that arrive from a newer sender go into the
        /// extension data instead of being rejected.
        /// </summary>
        [global::ProtoBuf.ProtoMember(30, Name = @"detection_box_as_polygon")]
        public Polygon DetectionBoxAsPolygon { get; set; }
    }
}
