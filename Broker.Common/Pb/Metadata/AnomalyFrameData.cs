/*
 * Wraps a single DataRef under protobuf field 1; the reference stays null until it is set or
 * decoded, and a null reference adds nothing to the encoded message.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class AnomalyFrameData : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"consistent_motion_properties")]
        public DataRef ConsistentMotionProperties { get; set; }

    }
}
