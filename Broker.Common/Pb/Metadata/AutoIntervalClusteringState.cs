/*
 * Holds state for auto-interval clustering: two ulong values named as millisecond times, plus a
 * repeated list of MotionBasedFeature entries. The scalars use the nullable-backing pattern, so an
 * unset value reads as 0 yet is not serialized. The list always exists and is filled as
 * protobuf-net decodes field 3.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class AutoIntervalClusteringState : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// A getter result of 0 does not show whether a time was ever recorded; check
        /// ShouldSerializeWhenAutoIntervalClusteringWasPerformedMs before treating 0 as a real
        /// value.
        /// </summary>
        private ulong? __pbn__WhenAutoIntervalClusteringWasPerformedMs;
        [global::ProtoBuf.ProtoMember(1, Name = @"when_auto_interval_clustering_was_performed_ms")]
        public ulong WhenAutoIntervalClusteringWasPerformedMs
        {
            get { return __pbn__WhenAutoIntervalClusteringWasPerformedMs ?? default; }
            set { __pbn__WhenAutoIntervalClusteringWasPerformedMs = value; }
        }
        public bool ShouldSerializeWhenAutoIntervalClusteringWasPerformedMs() => __pbn__WhenAutoIntervalClusteringWasPerformedMs != null;
        public void ResetWhenAutoIntervalClusteringWasPerformedMs() => __pbn__WhenAutoIntervalClusteringWasPerformedMs = null;

        private ulong? __pbn__WhenAnyIntervalWasChangedMs;

        [global::ProtoBuf.ProtoMember(2, Name = @"when_any_interval_was_changed_ms")]
        public ulong WhenAnyIntervalWasChangedMs
        {
            get { return __pbn__WhenAnyIntervalWasChangedMs ?? default; }
            set { __pbn__WhenAnyIntervalWasChangedMs = value; }
        }
        public bool ShouldSerializeWhenAnyIntervalWasChangedMs() => __pbn__WhenAnyIntervalWasChangedMs != null;
        public void ResetWhenAnyIntervalWasChangedMs() => __pbn__WhenAnyIntervalWasChangedMs = null;

        /// <summary>
        /// Getter-only and readonly, so callers add or clear entries instead of replacing the list.
        /// Merging encoded data into an existing instance appends to the entries already there.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MotionBasedFeature> _motionBasedFeatureCollections = new global::System.Collections.Generic.List<MotionBasedFeature>();
        [global::ProtoBuf.ProtoMember(3, Name = @"motion_based_feature_collection")]
        public global::System.Collections.Generic.List<MotionBasedFeature> MotionBasedFeatureCollections => _motionBasedFeatureCollections;

    }
}
