/*
 * Holds one motion-based feature as two float averages and a uint sample count, each optional on
 * the wire. Nullable backing fields keep presence, and getters substitute 0 when a value is
 * absent. The ShouldSerialize/Reset pairs let protobuf-net write only the fields that were set.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class MotionBasedFeature : global::ProtoBuf.IExtensible
    {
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
        /// Example: a decoded value of 2.5f sets the backing field, so the getter returns 2.5 and
        /// this returns true. After ResetAverageNumberOfMotions, the getter gives 0 and the field
        /// is dropped on the next write.
        /// </summary>
        public bool ShouldSerializeAverageNumberOfMotions() => __pbn__AverageNumberOfMotions != null;
        public void ResetAverageNumberOfMotions() => __pbn__AverageNumberOfMotions = null;

        private float? __pbn__AverageNumberOfNoisyMotions;
        [global::ProtoBuf.ProtoMember(2, Name = @"average_number_of_noisy_motions")]
        public float AverageNumberOfNoisyMotions
        {
            get { return __pbn__AverageNumberOfNoisyMotions ?? default; }
            set { __pbn__AverageNumberOfNoisyMotions = value; }
        }
        public bool ShouldSerializeAverageNumberOfNoisyMotions() => __pbn__AverageNumberOfNoisyMotions != null;
        public void ResetAverageNumberOfNoisyMotions() => __pbn__AverageNumberOfNoisyMotions = null;

        /// <summary>
        /// The count is a uint, so it cannot go below 0; an unset count also reads as 0.
        /// </summary>
        private uint? __pbn__NumberOfSamples;
        [global::ProtoBuf.ProtoMember(3, Name = @"number_of_samples")]
        public uint NumberOfSamples
        {
            get { return __pbn__NumberOfSamples ?? default; }
            set { __pbn__NumberOfSamples = value; }
        }
        public bool ShouldSerializeNumberOfSamples() => __pbn__NumberOfSamples != null;
        public void ResetNumberOfSamples() => __pbn__NumberOfSamples = null;

    }
}
