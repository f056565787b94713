/*
 * Message pairing a nested Tampering message on field 1 with a nested TamperDiagnostics on field
 * 2. Either may be null, and unknown fields are kept in the extension store.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace Pb.Metadata
{
    [global::ProtoBuf.ProtoContract()]
    public class TamperContainer : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension __pbn__extensionData;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref __pbn__extensionData, createIfMissing);

        [global::ProtoBuf.ProtoMember(1, Name = @"tampering")]
        public Tampering Tampering { get; set; }

        [global::ProtoBuf.ProtoMember(2, Name = @"tamper_diagnostics")]
        public TamperDiagnostics TamperDiagnostics { get; set; }

    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
