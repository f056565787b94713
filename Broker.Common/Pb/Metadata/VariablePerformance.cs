/*
 * Does the same for a named variable as FunctionPerformance does for a function: a name plus
 * running mean, running standard deviation, and lifetime and sample extremes, all as ulong. Each
 * field is optional, with a nullable backing value and a getter that falls back to "" or 0. The
 * ShouldSerialize/Reset methods let protobuf-net omit unset fields.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class VariablePerformance : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Keeps fields from the wire whose tags no member here declares, so they are written back
        /// out rather than lost.
        /// </summary>
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private string __pbn__VariableName;
        [global::ProtoBuf.ProtoMember(1, Name = @"variable_name")]
        [global::System.ComponentModel.DefaultValue("")]
        public string VariableName
        {
            get { return __pbn__VariableName ?? ""; }
            set { __pbn__VariableName = value; }
        }
        /// <summary>
        /// Returns false only while the backing field is null; an explicitly empty name counts as
        /// present.
        /// </summary>
        public bool ShouldSerializeVariableName() => __pbn__VariableName != null;
        public void ResetVariableName() => __pbn__VariableName = null;

        /// <summary>
        /// The mean is stored as an unsigned integer, so a fractional part has to be dropped or
        /// scaled before assignment, and negative values can't be represented.
        /// </summary>
        private ulong? __pbn__RunningMean;

        [global::ProtoBuf.ProtoMember(2, Name = @"running_mean")]
        public ulong RunningMean
        {
            get { return __pbn__RunningMean ?? default; }
            set { __pbn__RunningMean = value; }
        }
        public bool ShouldSerializeRunningMean() => __pbn__RunningMean != null;
        public void ResetRunningMean() => __pbn__RunningMean = null;

        /// <summary>
        /// Same presence pattern. An unset standard deviation reads as 0, which the getter cannot
        /// tell apart from an explicit 0.
        /// </summary>
        private ulong? __pbn__RunningStdDev;

        [global::ProtoBuf.ProtoMember(3, Name = @"running_std_dev")]
        public ulong RunningStdDev
        {
            get { return __pbn__RunningStdDev ?? default; }
            set { __pbn__RunningStdDev = value; }
        }
        public bool ShouldSerializeRunningStdDev() => __pbn__RunningStdDev != null;
        public void ResetRunningStdDev() => __pbn__RunningStdDev = null;

        private ulong? __pbn__LifeMax;
        [global::ProtoBuf.ProtoMember(4, Name = @"life_max")]
        public ulong LifeMax
        {
            get { return __pbn__LifeMax ?? default; }
            set { __pbn__LifeMax = value; }
        }
        public bool ShouldSerializeLifeMax() => __pbn__LifeMax != null;
        public void ResetLifeMax() => __pbn__LifeMax = null;

        /// <summary>
        /// Example: with LifeMin never set and LifeMax set to 50, the getters return 0 and 50, and
        /// only field 4 of the pair is serialized.
        /// </summary>
        private ulong? __pbn__LifeMin;

        [global::ProtoBuf.ProtoMember(5, Name = @"life_min")]
        public ulong LifeMin
        {
            get { return __pbn__LifeMin ?? default; }
            set { __pbn__LifeMin = value; }
        }
        public bool ShouldSerializeLifeMin() => __pbn__LifeMin != null;
        public void ResetLifeMin() => __pbn__LifeMin = null;

        private ulong? __pbn__SampleMax;
        [global::ProtoBuf.ProtoMember(6, Name = @"sample_max")]
        public ulong SampleMax
        {
            get { return __pbn__SampleMax ?? default; }
            set { __pbn__SampleMax = value; }
        }
        public bool ShouldSerializeSampleMax() => __pbn__SampleMax != null;
        public void ResetSampleMax() => __pbn__SampleMax = null;

        private ulong? __pbn__SampleMin;

        [global::ProtoBuf.ProtoMember(7, Name = @"sample_min")]
        public ulong SampleMin
        {
            get { return __pbn__SampleMin ?? default; }
            set { __pbn__SampleMin = value; }
        }
        public bool ShouldSerializeSampleMin() => __pbn__SampleMin != null;
        public void ResetSampleMin() => __pbn__SampleMin = null;

    }
}
