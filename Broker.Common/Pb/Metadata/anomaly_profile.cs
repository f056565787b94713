/*
 * Declares two separate protobuf contracts. AnomalyProfile groups an id, a type code, several
 * rareness scores, a size, first and last seen values and a bounding-shape history; Tampering
 * carries one confidence value. Scalars use nullable backing fields so the serializer can tell
 * unset from zero through the ShouldSerialize methods, while getters return 0 when a value is
 * absent.
 */
namespace Pb.Metadata
{
    /// <summary>
    /// Fields 1 to 11 use fixed tags. Renaming a property keeps the wire format, but changing a tag
    /// number or type makes older encoded data land in the wrong member or be skipped.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class AnomalyProfile : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Id reads 0 both when unset and when explicitly 0, so code that uses it as a key can
        /// check ShouldSerializeId when 0 might be a real id.
        /// </summary>
        private ulong? __pbn__Id;
        [global::ProtoBuf.ProtoMember(1, Name = @"id")]
        public ulong Id
        {
            get { return __pbn__Id ?? default; }
            set { __pbn__Id = value; }
        }
        public bool ShouldSerializeId() => __pbn__Id != null;
        public void ResetId() => __pbn__Id = null;

        /// <summary>
        /// Kept as a raw uint code rather than an enum, so any value round-trips unchanged and no
        /// mapping is applied here.
        /// </summary>
        private uint? __pbn__AnomalyType;
        [global::ProtoBuf.ProtoMember(2, Name = @"anomaly_type")]
        public uint AnomalyType
        {
            get { return __pbn__AnomalyType ?? default; }
            set { __pbn__AnomalyType = value; }
        }
        public bool ShouldSerializeAnomalyType() => __pbn__AnomalyType != null;
        public void ResetAnomalyType() => __pbn__AnomalyType = null;

        /// <summary>
        /// Rareness and the speed, direction, presence and absence rareness fields at tags 7 to 10
        /// are separate uints; none is computed from another in this class.
        /// </summary>
        private uint? __pbn__Rareness;
        [global::ProtoBuf.ProtoMember(3, Name = @"rareness")]
        public uint Rareness
        {
            get { return __pbn__Rareness ?? default; }
            set { __pbn__Rareness = value; }
        }
        public bool ShouldSerializeRareness() => __pbn__Rareness != null;
        public void ResetRareness() => __pbn__Rareness = null;

        /// <summary>
        /// An unset size reads as 0f but is not written, while an assigned 0f makes
        /// ShouldSerializeSize return true.
        /// </summary>
        private float? __pbn__Size;

        [global::ProtoBuf.ProtoMember(4, Name = @"size")]
        public float Size
        {
            get { return __pbn__Size ?? default; }
            set { __pbn__Size = value; }
        }
        public bool ShouldSerializeSize() => __pbn__Size != null;
        public void ResetSize() => __pbn__Size = null;

        /// <summary>
        /// TimeFirstSeenMs and TimeLastSeenMs are set independently, and no ordering is enforced
        /// between them. For example, 2000 and 1500 are stored as given.
        /// </summary>
        private ulong? __pbn__TimeFirstSeenMs;
        [global::ProtoBuf.ProtoMember(5, Name = @"time_first_seen_ms")]
        public ulong TimeFirstSeenMs
        {
            get { return __pbn__TimeFirstSeenMs ?? default; }
            set { __pbn__TimeFirstSeenMs = value; }
        }
        public bool ShouldSerializeTimeFirstSeenMs() => __pbn__TimeFirstSeenMs != null;
        public void ResetTimeFirstSeenMs() => __pbn__TimeFirstSeenMs = null;

        private ulong? __pbn__TimeLastSeenMs;
        [global::ProtoBuf.ProtoMember(6, Name = @"time_last_seen_ms")]
        public ulong TimeLastSeenMs
        {
            get { return __pbn__TimeLastSeenMs ?? default; }
            set { __pbn__TimeLastSeenMs = value; }
        }
        public bool ShouldSerializeTimeLastSeenMs() => __pbn__TimeLastSeenMs != null;
        public void ResetTimeLastSeenMs() => __pbn__TimeLastSeenMs = null;

        private uint? __pbn__SpeedRareness;
        [global::ProtoBuf.ProtoMember(7, Name = @"speed_rareness")]
        public uint SpeedRareness
        {
            get { return __pbn__SpeedRareness ?? default; }
            set { __pbn__SpeedRareness = value; }
        }
        public bool ShouldSerializeSpeedRareness() => __pbn__SpeedRareness != null;
        public void ResetSpeedRareness() => __pbn__SpeedRareness = null;

        private uint? __pbn__DirectionRareness;

        [global::ProtoBuf.ProtoMember(8, Name = @"direction_rareness")]
        public uint DirectionRareness
        {
            get { return __pbn__DirectionRareness ?? default; }
            set { __pbn__DirectionRareness = value; }
        }
        public bool ShouldSerializeDirectionRareness() => __pbn__DirectionRareness != null;
        public void ResetDirectionRareness() => __pbn__DirectionRareness = null;

        private uint? __pbn__PresenceRareness;

        [global::ProtoBuf.ProtoMember(9, Name = @"presence_rareness")]
        public uint PresenceRareness
        {
            get { return __pbn__PresenceRareness ?? default; }
            set { __pbn__PresenceRareness = value; }
        }
        public bool ShouldSerializePresenceRareness() => __pbn__PresenceRareness != null;
        public void ResetPresenceRareness() => __pbn__PresenceRareness = null;

        private uint? __pbn__AbsenceRareness;

        [global::ProtoBuf.ProtoMember(10, Name = @"absence_rareness")]
        public uint AbsenceRareness
        {
            get { return __pbn__AbsenceRareness ?? default; }
            set { __pbn__AbsenceRareness = value; }
        }
        public bool ShouldSerializeAbsenceRareness() => __pbn__AbsenceRareness != null;
        public void ResetAbsenceRareness() => __pbn__AbsenceRareness = null;

        /// <summary>
        /// Readonly list created with the instance. protobuf-net appends each decoded Shape in wire
        /// order, so index 0 holds the first entry read.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Shape> _boundingShapeHistories = new global::System.Collections.Generic.List<Shape>();
        [global::ProtoBuf.ProtoMember(11, Name = @"bounding_shape_history")]
        public global::System.Collections.Generic.List<Shape> BoundingShapeHistories => _boundingShapeHistories;

    }

    /// <summary>
    /// Holds no reference to AnomalyProfile and is serialized as its own message.
    /// </summary>
    [global::ProtoBuf.ProtoContract()]
    public class Tampering : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// An unset confidence reads as 0, so use ShouldSerializeConfidence to tell a missing
        /// reading from a zero one.
        /// </summary>
        private uint? __pbn__Confidence;
        [global::ProtoBuf.ProtoMember(1, Name = @"confidence")]
        public uint Confidence
        {
            get { return __pbn__Confidence ?? default; }
            set { __pbn__Confidence = value; }
        }
        public bool ShouldSerializeConfidence() => __pbn__Confidence != null;
        public void ResetConfidence() => __pbn__Confidence = null;

    }
}
