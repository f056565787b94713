/*
 * Describes one set of learned statistics: an ActivityPatternTime sub-message, grid dimensions in
 * cells along Y and X, a bin count, and a DataRef for the histograms. Scalars follow the nullable
 * presence pattern. The two message references stay null until they are assigned or decoded.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class LearnedStatistics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
           => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"activity_pattern_time")]
        public ActivityPatternTime ActivityPatternTime { get; set; }

        /// <summary>
        /// Tag 2 carries Y and tag 3 carries X. Swapping these tags would make existing encoded
        /// data decode with the axes exchanged.
        /// </summary>
        private uint? __pbn__NumberOfCellsY;
        [global::ProtoBuf.ProtoMember(2, Name = @"number_of_cells_y")]
        public uint NumberOfCellsY
        {
            get { return __pbn__NumberOfCellsY ?? default; }
            set { __pbn__NumberOfCellsY = value; }
        }
        public bool ShouldSerializeNumberOfCellsY() => __pbn__NumberOfCellsY != null;
        public void ResetNumberOfCellsY() => __pbn__NumberOfCellsY = null;

        private uint? __pbn__NumberOfCellsX;
        [global::ProtoBuf.ProtoMember(3, Name = @"number_of_cells_x")]
        public uint NumberOfCellsX
        {
            get { return __pbn__NumberOfCellsX ?? default; }
            set { __pbn__NumberOfCellsX = value; }
        }
        public bool ShouldSerializeNumberOfCellsX() => __pbn__NumberOfCellsX != null;
        public void ResetNumberOfCellsX() => __pbn__NumberOfCellsX = null;


        /// <summary>
        /// An unset bin count reads as 0, the same as an explicit zero; use
        /// ShouldSerializeNumberOfBins to tell them apart.
        /// </summary>
        private uint? __pbn__NumberOfBins;
        [global::ProtoBuf.ProtoMember(4, Name = @"number_of_bins")]
        public uint NumberOfBins
        {
            get { return __pbn__NumberOfBins ?? default; }
            set { __pbn__NumberOfBins = value; }
        }
        public bool ShouldSerializeNumberOfBins() => __pbn__NumberOfBins != null;
        public void ResetNumberOfBins() => __pbn__NumberOfBins = null;


        [global::ProtoBuf.ProtoMember(5, Name = @"histograms_of_activity_pattern_time")]
        public DataRef HistogramsOfActivityPatternTime { get; set; }

    }
}
