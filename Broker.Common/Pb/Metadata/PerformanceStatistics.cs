/*
 * Bundles performance measurements as two repeated fields: a list of FunctionPerformance entries
 * at tag 1 and a list of VariablePerformance entries at tag 2. The class has no scalar state of
 * its own.
 */
namespace Pb.Metadata
{

    [global::ProtoBuf.ProtoContract()]
    public class PerformanceStatistics : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        /// <summary>
        /// Both lists are readonly and built at construction, so they are never null. Callers
        /// change them in place, and an empty list adds nothing to the encoded message.
        /// </summary>
        private readonly global::System.Collections.Generic.List<FunctionPerformance> _functionPerformanceCollections = new global::System.Collections.Generic.List<FunctionPerformance>();
        [global::ProtoBuf.ProtoMember(1, Name = @"function_performance_collection")]
        public global::System.Collections.Generic.List<FunctionPerformance> FunctionPerformanceCollections => _functionPerformanceCollections;

        private readonly global::System.Collections.Generic.List<VariablePerformance> _variablePerformanceCollections = new global::System.Collections.Generic.List<VariablePerformance>();
        [global::ProtoBuf.ProtoMember(2, Name = @"variable_performance_collection")]
        public global::System.Collections.Generic.List<VariablePerformance> VariablePerformanceCollections => _variablePerformanceCollections;

    }
}
