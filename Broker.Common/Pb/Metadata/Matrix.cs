/*
 * Protobuf-net message for a two-level grid. Matrix holds Rows and each Row holds Elements, so a
 * cell is reached as Rows[r].Elements[c]. Rows may differ in length, since nothing here compares
 * them.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class Matrix : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"rows")]
        public global::System.Collections.Generic.List<Row> Rows { get; } = new global::System.Collections.Generic.List<Row>();

    }
}
