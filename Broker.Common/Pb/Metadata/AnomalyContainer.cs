/*
 * Message grouping anomaly output: a CommonContainer, repeated Anomaly and AnomalyProfile entries,
 * an optional uint learning progress and a nested AnomalyDiagnostics. It follows the same
 * protobuf-net pattern as the other message classes: unknown fields go to the extension store,
 * nested messages are null when absent, and the uint reads 0 when unset.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class AnomalyContainer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"common_container")]
        public CommonContainer CommonContainer { get; set; }

        /// <summary>
        /// Both repeated fields are getter-only lists created empty, so they are never null.
        /// Deserialization appends to them, and an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"anomaly_collection")]
        public global::System.Collections.Generic.List<Anomaly> AnomalyCollections { get; } = new global::System.Collections.Generic.List<Anomaly>();

        [global::ProtoBuf.ProtoMember(3, Name = @"anomaly_profile_collection")]
        public global::System.Collections.Generic.List<AnomalyProfile> AnomalyProfileCollections { get; } = new global::System.Collections.Generic.List<AnomalyProfile>();

        /// <summary>
        /// An unset value reads as 0, the same as an explicit 0;
        /// ShouldSerializeAnomalyLearningProgress separates the two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"anomaly_learning_progress")]
        public uint AnomalyLearningProgress
        {
            get => __pbn__AnomalyLearningProgress.GetValueOrDefault();
            set => __pbn__AnomalyLearningProgress = value;
        }
        public bool ShouldSerializeAnomalyLearningProgress() => __pbn__AnomalyLearningProgress != null;
        public void ResetAnomalyLearningProgress() => __pbn__AnomalyLearningProgress = null;
        private uint? __pbn__AnomalyLearningProgress;

        [global::ProtoBuf.ProtoMember(5, Name = @"anomaly_diagnostics")]
        public AnomalyDiagnostics AnomalyDiagnostics { get; set; }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
