/*
 * Message bundling diagnostic data: a CommonContainer plus nested FullSegmentationMask,
 * PerformanceStatistics and ValBarcodeTesting messages, each null unless set or read from input.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class DiagnosticsContainer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field 1 carries a CommonContainer, as in the other container messages; it is null when
        /// absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"common_container")]
        public CommonContainer CommonContainer { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"full_segmentation_mask")]
        public FullSegmentationMask FullSegmentationMask { get; set; }

        [global::ProtoBuf.ProtoMember(3, Name = @"performance_statistics")]
        public PerformanceStatistics PerformanceStatistics { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"val_barcode_testing")]
        public ValBarcodeTesting ValBarcodeTesting { get; set; }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
