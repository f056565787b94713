/*
 * Message describing a scene: nested OperatingParameters, repeated Object and ObjectProfile
 * entries, and nested AnomalyData, Tampering, HumanHeightCalibration and BlackBody messages. Field
 * numbers jump from 3 to 7 and from 7 to 10, and input using the skipped numbers is kept in the
 * extension store rather than dropped.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class SceneDescription : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"operating_parameters")]
        public OperatingParameters OperatingParameters { get; set; }

        /// <summary>
        /// Both repeated members are getter-only lists created empty, so callers can add to them
        /// directly without a null check, and deserialization appends to them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"object_collection")]
        public global::System.Collections.Generic.List<Object> ObjectCollections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(3, Name = @"object_profile_collection")]
        public global::System.Collections.Generic.List<ObjectProfile> ObjectProfileCollections { get; } = new global::System.Collections.Generic.List<ObjectProfile>();

        [global::ProtoBuf.ProtoMember(7, Name = @"anomaly_data")]
        public AnomalyData AnomalyData { get; set; }

        [global::ProtoBuf.ProtoMember(10, Name = @"tampering")]
        public Tampering Tampering { get; set; }

        [global::ProtoBuf.ProtoMember(11, Name = @"human_height_calibration")]
        public HumanHeightCalibration HumanHeightCalibration { get; set; }

        [global::ProtoBuf.ProtoMember(12, Name = @"black_body")]
        public BlackBody BlackBody { get; set; }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
