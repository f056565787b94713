/*
 * Protobuf-net message for one cell of a Matrix Row: an optional Point in field 1 and an optional
 * unsigned integer in field 2. Either can be set alone, and unknown wire fields are kept for
 * round-tripping.
 */
using ProtoBuf;
using System;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class Element : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"point")]
        public Point Point { get; set; }

        /// <summary>
        /// Null means never set or reset. The getter then reports 0 and ShouldSerializeInteger
        /// keeps it off the wire, while an explicit 0 is still written.
        /// </summary>
        private global::System.Nullable<uint> __pbn__Integer;
        [global::ProtoBuf.ProtoMember(2, Name = @"integer")]
        public uint Integer
        {
            get => __pbn__Integer ?? default(uint);
            set => __pbn__Integer = value;
        }
        public bool ShouldSerializeInteger() => __pbn__Integer != null;
        public void ResetInteger() => __pbn__Integer = null;

    }
}
