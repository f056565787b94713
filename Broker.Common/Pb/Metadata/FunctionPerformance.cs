/*
 * Carries timing figures for one named function: a name plus six ulong statistics named in
 * microseconds (running average, standard deviation, and lifetime and sample extremes). Every
 * field is optional on the wire. Each has a nullable backing value, a getter that falls back to 0
 * or an empty string, and ShouldSerialize/Reset hooks that protobuf-net uses to write only the
 * fields that were set.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class FunctionPerformance : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        private string __pbn__FunctionName;
        [global::ProtoBuf.ProtoMember(1, Name = @"function_name")]
        [global::System.ComponentModel.DefaultValue("")]
        public string FunctionName
        {
            // Null maps to "" so callers can use the name without a null check. Assigning null
            // through the setter has the same effect as ResetFunctionName.
            get { return __pbn__FunctionName ?? ""; }
            set { __pbn__FunctionName = value; }
        }
        /// <summary>
        /// Presence is keyed on null, not on emptiness: after FunctionName = "" this returns true,
        /// even though the getter returns the same "" as on an unset instance.
        /// </summary>
        public bool ShouldSerializeFunctionName() => __pbn__FunctionName != null;
        public void ResetFunctionName() => __pbn__FunctionName = null;

        /// <summary>
        /// A ulong holds only non-negative values; the getter returns 0 both when the field is
        /// unset and when it was set to 0.
        /// </summary>
        private ulong? __pbn__RunningAverageInMicroseconds;

        [global::ProtoBuf.ProtoMember(2, Name = @"running_average_in_microseconds")]
        public ulong RunningAverageInMicroseconds
        {
            get { return __pbn__RunningAverageInMicroseconds ?? default; }
            set { __pbn__RunningAverageInMicroseconds = value; }
        }
        public bool ShouldSerializeRunningAverageInMicroseconds() => __pbn__RunningAverageInMicroseconds != null;
        public void ResetRunningAverageInMicroseconds() => __pbn__RunningAverageInMicroseconds = null;

        private ulong? __pbn__StdDevInMicroseconds;

        [global::ProtoBuf.ProtoMember(3, Name = @"std_dev_in_microseconds")]
        public ulong StdDevInMicroseconds
        {
            get { return __pbn__StdDevInMicroseconds ?? default; }
            set { __pbn__StdDevInMicroseconds = value; }
        }
        public bool ShouldSerializeStdDevInMicroseconds() => __pbn__StdDevInMicroseconds != null;
        public void ResetStdDevInMicroseconds() => __pbn__StdDevInMicroseconds = null;

        /// <summary>
        /// The Life and Sample pairs are independent fields, and no ordering is checked between
        /// them. For example, LifeMinInMicroseconds 900 with LifeMaxInMicroseconds 400 is stored
        /// and serialized as given.
        /// </summary>
        private ulong? __pbn__LifeMaxInMicroseconds;
        [global::ProtoBuf.ProtoMember(4, Name = @"life_max_in_microseconds")]
        public ulong LifeMaxInMicroseconds
        {
            get { return __pbn__LifeMaxInMicroseconds ?? default; }
            set { __pbn__LifeMaxInMicroseconds = value; }
        }
        public bool ShouldSerializeLifeMaxInMicroseconds() => __pbn__LifeMaxInMicroseconds != null;
        public void ResetLifeMaxInMicroseconds() => __pbn__LifeMaxInMicroseconds = null;

        /// <summary>
        /// Because 0 is also the unset value, an unset minimum reads as 0 and looks smaller than
        /// any recorded sample; check ShouldSerializeLifeMinInMicroseconds first.
        /// </summary>
        private ulong? __pbn__LifeMinInMicroseconds;

        [global::ProtoBuf.ProtoMember(5, Name = @"life_min_in_microseconds")]
        public ulong LifeMinInMicroseconds
        {
            get { return __pbn__LifeMinInMicroseconds ?? default; }
            set { __pbn__LifeMinInMicroseconds = value; }
        }
        public bool ShouldSerializeLifeMinInMicroseconds() => __pbn__LifeMinInMicroseconds != null;
        public void ResetLifeMinInMicroseconds() => __pbn__LifeMinInMicroseconds = null;

        private ulong? __pbn__SampleMaxInMicroseconds;
        [global::ProtoBuf.ProtoMember(6, Name = @"sample_max_in_microseconds")]
        public ulong SampleMaxInMicroseconds
        {
            get { return __pbn__SampleMaxInMicroseconds ?? default; }
            set { __pbn__SampleMaxInMicroseconds = value; }
        }
        public bool ShouldSerializeSampleMaxInMicroseconds() => __pbn__SampleMaxInMicroseconds != null;
        public void ResetSampleMaxInMicroseconds() => __pbn__SampleMaxInMicroseconds = null;

        private ulong? __pbn__SampleMinInMicroseconds;
        [global::ProtoBuf.ProtoMember(7, Name = @"sample_min_in_microseconds")]
        public ulong SampleMinInMicroseconds
        {
            get { return __pbn__SampleMinInMicroseconds ?? default; }
            set { __pbn__SampleMinInMicroseconds = value; }
        }
        public bool ShouldSerializeSampleMinInMicroseconds() => __pbn__SampleMinInMicroseconds != null;
        public void ResetSampleMinInMicroseconds() => __pbn__SampleMinInMicroseconds = null;

    }
}
