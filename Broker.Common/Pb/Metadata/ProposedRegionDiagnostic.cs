/*
 * Protobuf-net message for one proposed region. It gives the same region as a Box, a PixelBox and
 * a Polygon (fields 1, 2 and 4), plus an optional unsigned id in field 3. Message references are
 * null when absent, and unknown wire fields are kept for round-tripping.
 */
using ProtoBuf;
using System;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class ProposedRegionDiagnostic : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"box")]
        public Box Box { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"pixel_box")]
        public PixelBox PixelBox { get; set; }

        /// <summary>
        /// Null means never set. The getter then reports 0 and ShouldSerializeCnnId stops it being
        /// written, while an assigned 0 is still sent.
        /// </summary>
        private global::System.Nullable<uint> __pbn__CnnId;
        [global::ProtoBuf.ProtoMember(3, Name = @"cnn_id")]
        public uint CnnId
        {
            get => __pbn__CnnId ?? default(uint);
            set => __pbn__CnnId = value;
        }
        public bool ShouldSerializeCnnId() => __pbn__CnnId != null;
        public void ResetCnnId() => __pbn__CnnId = null;

        [global::ProtoBuf.ProtoMember(4, Name = @"box_as_polygon")]
        public Polygon BoxAsPolygon { get; set; }

    }
}
