/*
 * Holds five optional scalars for anomaly state, each in a nullable backing field so that "never
 * set" differs from "set to zero". Getters fold an absent value to 0 or false. The ShouldSerialize
 * methods let protobuf-net skip unset fields, and the Reset methods make a field absent again.
 */
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class AnomalyState : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Receives fields from the wire whose tags match no member here, so they survive a
        /// read-modify-write round trip; GetExtensionObject creates the store only when
        /// createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private float? __pbn__AverageNumberOfMotions;
        [global::ProtoBuf.ProtoMember(1, Name = @"average_number_of_motions")]
        public float AverageNumberOfMotions
        {
            get { return __pbn__AverageNumberOfMotions ?? default; }
            set { __pbn__AverageNumberOfMotions = value; }
        }
        /// <summary>
        /// Example: on a fresh instance the getter gives 0 and this returns false, so field 1 is
        /// omitted. After assigning 0f the getter still gives 0, but this returns true and a zero
        /// is written.
        /// </summary>
        public bool ShouldSerializeAverageNumberOfMotions() => __pbn__AverageNumberOfMotions != null;
        /// <summary>
        /// This is the only way to make the field absent again, because the setter takes a
        /// non-nullable float and always stores a value.
        /// </summary>
        public void ResetAverageNumberOfMotions() => __pbn__AverageNumberOfMotions = null;

        private uint? __pbn__LearningProgressOfCurrentActivityPatternTime;

        [global::ProtoBuf.ProtoMember(2, Name = @"learning_progress_of_current_activity_pattern_time")]
        public uint LearningProgressOfCurrentActivityPatternTime
        {
            get { return __pbn__LearningProgressOfCurrentActivityPatternTime ?? default; }
            set { __pbn__LearningProgressOfCurrentActivityPatternTime = value; }
        }
        public bool ShouldSerializeLearningProgressOfCurrentActivityPatternTime() => __pbn__LearningProgressOfCurrentActivityPatternTime != null;
        public void ResetLearningProgressOfCurrentActivityPatternTime() => __pbn__LearningProgressOfCurrentActivityPatternTime = null;

        /// <summary>
        /// For a bool, reading false can mean either explicitly false or never set; only
        /// ShouldSerializeHasAnomalyReportingStarted tells the two apart.
        /// </summary>
        private bool? __pbn__HasAnomalyReportingStarted;
        [global::ProtoBuf.ProtoMember(3, Name = @"has_anomaly_reporting_started")]
        public bool HasAnomalyReportingStarted
        {
            get { return __pbn__HasAnomalyReportingStarted ?? default; }
            set { __pbn__HasAnomalyReportingStarted = value; }
        }
        public bool ShouldSerializeHasAnomalyReportingStarted() => __pbn__HasAnomalyReportingStarted != null;
        public void ResetHasAnomalyReportingStarted() => __pbn__HasAnomalyReportingStarted = null;
        private float? __pbn__AverageNumberOfConsistentMotions;

        [global::ProtoBuf.ProtoMember(4, Name = @"average_number_of_consistent_motions")]
        public float AverageNumberOfConsistentMotions
        {
            get { return __pbn__AverageNumberOfConsistentMotions ?? default; }
            set { __pbn__AverageNumberOfConsistentMotions = value; }
        }
        public bool ShouldSerializeAverageNumberOfConsistentMotions() => __pbn__AverageNumberOfConsistentMotions != null;
        public void ResetAverageNumberOfConsistentMotions() => __pbn__AverageNumberOfConsistentMotions = null;

        private float? __pbn__AverageNumberOfCellAnomalies;
        [global::ProtoBuf.ProtoMember(5, Name = @"average_number_of_cell_anomalies")]
        public float AverageNumberOfCellAnomalies
        {
            get { return __pbn__AverageNumberOfCellAnomalies ?? default; }
            set { __pbn__AverageNumberOfCellAnomalies = value; }
        }
        public bool ShouldSerializeAverageNumberOfCellAnomalies() => __pbn__AverageNumberOfCellAnomalies != null;
        public void ResetAverageNumberOfCellAnomalies() => __pbn__AverageNumberOfCellAnomalies = null;

    }
}
