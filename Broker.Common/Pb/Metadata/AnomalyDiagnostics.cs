/*
 * Groups the anomaly diagnostics into one protobuf-net contract. The state, frame data and
 * auto-interval clustering parts are nested message references that stay null until assigned or
 * decoded. The learned statistics are a repeated field held in a list.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class AnomalyDiagnostics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"anomaly_state")]
        public AnomalyState AnomalyState { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"anomaly_frame_data")]
        public AnomalyFrameData AnomalyFrameData { get; set; }

        /// <summary>
        /// Readonly and created eagerly, so the property is never null. protobuf-net adds each
        /// decoded element of field 3 to this list, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<LearnedStatistics> _learnedStatisticsCollections = new global::System.Collections.Generic.List<LearnedStatistics>();
        [global::ProtoBuf.ProtoMember(3, Name = @"learned_statistics_collection")]
        public global::System.Collections.Generic.List<LearnedStatistics> LearnedStatisticsCollections => _learnedStatisticsCollections;
        [global::ProtoBuf.ProtoMember(4, Name = @"auto_interval_clustering_state")]
        public AutoIntervalClusteringState AutoIntervalClusteringState { get; set; }
    }
}
