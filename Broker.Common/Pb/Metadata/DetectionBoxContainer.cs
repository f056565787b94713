/*
 * Message carrying object detection output: a CommonContainer, repeated Object entries, and nested
 * ObjectDetectionDiagnostics and HumanHeightCalibration messages that are null when absent.
 * Unknown fields go to the extension store.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class DetectionBoxContainer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"common_container")]
        public CommonContainer CommonContainer { get; set; }

        /// <summary>
        /// Getter-only list created empty, so it is never null; deserialization appends each
        /// field-2 entry to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"object_collection")]
        public global::System.Collections.Generic.List<Object> ObjectCollections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(3, Name = @"object_detection_diagnostics")]
        public ObjectDetectionDiagnostics ObjectDetectionDiagnostics { get; set; }

        [global::ProtoBuf.ProtoMember(4, Name = @"human_height_calibration")]
        public HumanHeightCalibration HumanHeightCalibration { get; set; }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
