/*
 * Holds two independent optional flags, IsDroppedByAcc on field 1 and IsDroppedByVal on field 2.
 * Both can be true at once, since nothing here makes one exclude the other, and unknown fields go
 * to the extension store.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class FrameDropped : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// An unset flag reads as false, the same as an explicit false.
        /// ShouldSerializeIsDroppedByAcc tells them apart, and ResetIsDroppedByAcc returns the flag
        /// to unset so that field 1 is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"is_dropped_by_acc")]
        public bool IsDroppedByAcc
        {
            get => __pbn__IsDroppedByAcc.GetValueOrDefault();
            set => __pbn__IsDroppedByAcc = value;
        }
        public bool ShouldSerializeIsDroppedByAcc() => __pbn__IsDroppedByAcc != null;
        public void ResetIsDroppedByAcc() => __pbn__IsDroppedByAcc = null;
        private bool? __pbn__IsDroppedByAcc;

        [global::ProtoBuf.ProtoMember(2, Name = @"is_dropped_by_val")]
        public bool IsDroppedByVal
        {
            get => __pbn__IsDroppedByVal.GetValueOrDefault();
            set => __pbn__IsDroppedByVal = value;
        }
        public bool ShouldSerializeIsDroppedByVal() => __pbn__IsDroppedByVal != null;
        public void ResetIsDroppedByVal() => __pbn__IsDroppedByVal = null;
        private bool? __pbn__IsDroppedByVal;
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
