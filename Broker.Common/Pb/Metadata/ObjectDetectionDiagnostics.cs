/*
 * Protobuf-net message collecting per-frame object-detection diagnostics. It holds lists of Object
 * and AnnotatedObject for several detection stages, motion grids as Matrix values, and nested
 * region-proposer, camera-calibrator and other diagnostic messages. List members are created with
 * the object, have no setter and are never null, and deserialization appends to them. Nested
 * messages and ulong arrays are settable, and they are null when their field was never set or
 * read.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class ObjectDetectionDiagnostics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Field numbers, not declaration order, identify members on the wire. Field 4 is declared
        /// here after 1, and numbers must stay unchanged to read existing data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"detected_objects")]
        public global::System.Collections.Generic.List<Object> DetectedObjects { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(4, Name = @"predicted_objects")]
        public global::System.Collections.Generic.List<Object> PredictedObjects { get; } = new global::System.Collections.Generic.List<Object>();

        /// <summary>
        /// Field 2. Null unless assigned or present in the input. It holds ProposedRegionDiagnostic
        /// entries through its ProposedRegions list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"region_proposer_diagnostics")]
        public RegionProposerDiagnostics RegionProposerDiagnostics { get; set; }

        /// <summary>
        /// Field 3. Holds the predicted-height entries, and is null when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"camera_calibrator_diagnostics")]
        public CameraCalibratorDiagnostics CameraCalibratorDiagnostics { get; set; }

        /// <summary>
        /// A plain array rather than a list. It can be null, and replacing it requires assigning a
        /// new array.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"special_target_ids")]
        public ulong[] SpecialTargetIds { get; set; }

        [global::ProtoBuf.ProtoMember(6, Name = @"preliminary_face_detections")]
        public global::System.Collections.Generic.List<Object> PreliminaryFaceDetections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(7, Name = @"final_face_detections")]
        public global::System.Collections.Generic.List<Object> FinalFaceDetections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(8, Name = @"cnn_face_detections")]
        public global::System.Collections.Generic.List<Object> CnnFaceDetections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(9, Name = @"kalman_predicted_boxes")]
        public global::System.Collections.Generic.List<Object> KalmanPredictedBoxes { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(10, Name = @"filtered_background_detections")]
        public global::System.Collections.Generic.List<Object> FilteredBackgroundDetections { get; } = new global::System.Collections.Generic.List<Object>();

        /// <summary>
        /// Fields 11 to 13 are separate Matrix grids, each independently nullable. A reader must
        /// check each one before walking its Rows.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"filtered_motion")]
        public Matrix FilteredMotion { get; set; }

        [global::ProtoBuf.ProtoMember(12, Name = @"categorized_motion")]
        public Matrix CategorizedMotion { get; set; }

        [global::ProtoBuf.ProtoMember(13, Name = @"background_cells_updated")]
        public Matrix BackgroundCellsUpdated { get; set; }

        /// <summary>
        /// Fields 14, 15 and 18 use AnnotatedObject, whereas most detection lists use Object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, Name = @"filtered_out_targets")]
        public global::System.Collections.Generic.List<AnnotatedObject> FilteredOutTargets { get; } = new global::System.Collections.Generic.List<AnnotatedObject>();

        [global::ProtoBuf.ProtoMember(15, Name = @"annotated_detected_objects")]
        public global::System.Collections.Generic.List<AnnotatedObject> AnnotatedDetectedObjects { get; } = new global::System.Collections.Generic.List<AnnotatedObject>();

        [global::ProtoBuf.ProtoMember(16, Name = @"extra_target_diagnostics")]
        public global::System.Collections.Generic.List<ExtraTargetDiagnostics> ExtraTargetDiagnostics { get; } = new global::System.Collections.Generic.List<ExtraTargetDiagnostics>();

        [global::ProtoBuf.ProtoMember(17, Name = @"matched_face_detections")]
        public global::System.Collections.Generic.List<Object> MatchedFaceDetections { get; } = new global::System.Collections.Generic.List<Object>();

        [global::ProtoBuf.ProtoMember(18, Name = @"detailed_reported_targets")]
        public global::System.Collections.Generic.List<AnnotatedObject> DetailedReportedTargets { get; } = new global::System.Collections.Generic.List<AnnotatedObject>();

        [global::ProtoBuf.ProtoMember(19, Name = @"ad_hoc_diagnostics")]
        public global::System.Collections.Generic.List<AdHocDiagnostics> AdHocDiagnostics { get; } = new global::System.Collections.Generic.List<AdHocDiagnostics>();

        /// <summary>
        /// Field 20, also a settable and possibly null array.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, Name = @"updated_best_face_ids")]
        public ulong[] UpdatedBestFaceIds { get; set; }

        /// <summary>
        /// Field 21, a nested message that is null when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, Name = @"umeta_diagnostics")]
        public UmetaDiagnostics UmetaDiagnostics { get; set; }

        /// <summary>
        /// Field 23 is the highest number used here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(23, Name = @"cnn_gun_detections")]
        public global::System.Collections.Generic.List<Object> CnnGunDetections { get; } = new global::System.Collections.Generic.List<Object>();
    }
}
