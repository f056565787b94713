/*
 * Protobuf-net message recording one target's height prediction together with calibration details.
 * The target appears as a Box, a PixelBox and an id. The record also carries rod centre and
 * height, error and confidence floats, a coefficient array, target counts, a status enum, an
 * accuracy value, and two free-text strings. Every scalar and string uses a nullable backing
 * field. The getter returns a default while the field is unset, and ShouldSerialize makes
 * protobuf-net write only fields that were assigned. Unknown wire fields are kept in the extension
 * store.
 */
using ProtoBuf;
using System;
using System.Threading.Channels;

namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class PredictedHeightDiagnostic : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Fields 1 and 2 are separate message references, each null when absent. Either may be
        /// present without the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"box")]
        public Box Box { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"pixel_box")]
        public PixelBox PixelBox { get; set; }

        /// <summary>
        /// Null means field 3 is absent. The getter then returns 0, so an absent id and an id of 0
        /// look the same unless ShouldSerializeTargetId is checked.
        /// </summary>
        private global::System.Nullable<ulong> __pbn__TargetId;
        [global::ProtoBuf.ProtoMember(3, Name = @"target_id")]
        public ulong TargetId
        {
            get => __pbn__TargetId ?? default(ulong);
            set => __pbn__TargetId = value;
        }
        public bool ShouldSerializeTargetId() => __pbn__TargetId != null;
        public void ResetTargetId() => __pbn__TargetId = null;

        /// <summary>
        /// Field 4 is a Point reference and is null when not supplied.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"rod_center")]
        public Point RodCenter { get; set; }

        /// <summary>
        /// Unset floats read as 0 and are not written. An assigned 0 is written, and the Reset
        /// method returns the field to unset.
        /// </summary>
        private global::System.Nullable<float> __pbn__RodHeight;
        [global::ProtoBuf.ProtoMember(5, Name = @"rod_height")]
        public float RodHeight
        {
            get => __pbn__RodHeight ?? default(float);
            set => __pbn__RodHeight = value;
        }
        public bool ShouldSerializeRodHeight() => __pbn__RodHeight != null;
        public void ResetRodHeight() => __pbn__RodHeight = null;

        private global::System.Nullable<float> __pbn__AbsoluteHeightError;
        [global::ProtoBuf.ProtoMember(6, Name = @"absolute_height_error")]
        public float AbsoluteHeightError
        {
            get => __pbn__AbsoluteHeightError ?? default(float);
            set => __pbn__AbsoluteHeightError = value;
        }
        public bool ShouldSerializeAbsoluteHeightError() => __pbn__AbsoluteHeightError != null;
        public void ResetAbsoluteHeightError() => __pbn__AbsoluteHeightError = null;

        /// <summary>
        /// A plain float array that can be null. Its length is not fixed or checked anywhere in
        /// this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name = @"coefficients")]
        public float[] Coefficients { get; set; }

        private global::System.Nullable<float> __pbn__CnnConfidence;
        [global::ProtoBuf.ProtoMember(8, Name = @"cnn_confidence")]
        public float CnnConfidence
        {
            get => __pbn__CnnConfidence ?? default(float);
            set => __pbn__CnnConfidence = value;
        }
        public bool ShouldSerializeCnnConfidence() => __pbn__CnnConfidence != null;
        public void ResetCnnConfidence() => __pbn__CnnConfidence = null;

        /// <summary>
        /// Fields 9 and 10 are independent counts. Nothing here requires the good-for-learning
        /// count to be at most the total.
        /// </summary>
        private global::System.Nullable<ulong> __pbn__TotalTargetsInFrame;
        [global::ProtoBuf.ProtoMember(9, Name = @"total_targets_in_frame")]
        public ulong TotalTargetsInFrame
        {
            get => __pbn__TotalTargetsInFrame ?? default(ulong);
            set => __pbn__TotalTargetsInFrame = value;
        }
        public bool ShouldSerializeTotalTargetsInFrame() => __pbn__TotalTargetsInFrame != null;
        public void ResetTotalTargetsInFrame() => __pbn__TotalTargetsInFrame = null;

        private global::System.Nullable<ulong> __pbn__GoodForLearningTargets;
        [global::ProtoBuf.ProtoMember(10, Name = @"good_for_learning_targets")]
        public ulong GoodForLearningTargets
        {
            get => __pbn__GoodForLearningTargets ?? default(ulong);
            set => __pbn__GoodForLearningTargets = value;
        }
        public bool ShouldSerializeGoodForLearningTargets() => __pbn__GoodForLearningTargets != null;
        public void ResetGoodForLearningTargets() => __pbn__GoodForLearningTargets = null;

        /// <summary>
        /// The string getter returns an empty string while the backing field is null. Assigning
        /// null through the setter is therefore the same as ResetHistogramStatus.
        /// </summary>
        private string __pbn__HistogramStatus;
        [global::ProtoBuf.ProtoMember(11, Name = @"histogram_status")]
        [global::System.ComponentModel.DefaultValue("")]
        public string HistogramStatus
        {
            get => __pbn__HistogramStatus ?? "";
            set => __pbn__HistogramStatus = value;
        }
        public bool ShouldSerializeHistogramStatus() => __pbn__HistogramStatus != null;
        public void ResetHistogramStatus() => __pbn__HistogramStatus = null;

        /// <summary>
        /// Null reads as CalibrationStatusUnknown and is not written. An explicit
        /// CalibrationStatusUnknown is written.
        /// </summary>
        private global::System.Nullable<CalibrationStatus> __pbn__Status;
        [global::ProtoBuf.ProtoMember(12, Name = @"status")]
        [global::System.ComponentModel.DefaultValue(CalibrationStatus.CalibrationStatusUnknown)]
        public CalibrationStatus Status
        {
            get => __pbn__Status ?? CalibrationStatus.CalibrationStatusUnknown;
            set => __pbn__Status = value;
        }
        public bool ShouldSerializeStatus() => __pbn__Status != null;
        public void ResetStatus() => __pbn__Status = null;

        /// <summary>
        /// Field 13, an unsigned 64-bit value with the same unset-reads-as-0 behaviour.
        /// </summary>
        private global::System.Nullable<ulong> __pbn__Accuracy;
        [global::ProtoBuf.ProtoMember(13, Name = @"accuracy")]
        public ulong Accuracy
        {
            get => __pbn__Accuracy ?? default(ulong);
            set => __pbn__Accuracy = value;
        }
        public bool ShouldSerializeAccuracy() => __pbn__Accuracy != null;
        public void ResetAccuracy() => __pbn__Accuracy = null;

        /// <summary>
        /// Field 14, the same nullable string pattern as field 11.
        /// </summary>
        private string __pbn__Statistics;
        [global::ProtoBuf.ProtoMember(14, Name = @"statistics")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Statistics
        {
            get => __pbn__Statistics ?? "";
            set => __pbn__Statistics = value;
        }
        public bool ShouldSerializeStatistics() => __pbn__Statistics != null;
        public void ResetStatistics() => __pbn__Statistics = null;

    }
}
