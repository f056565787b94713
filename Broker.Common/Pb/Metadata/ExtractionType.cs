/*
 * Protobuf enum for the kind of extraction, either facet, generic signature or biometric
 * signature, with ExtractionTypeUnknown at 0 as default(ExtractionType).
 */
using ProtoBuf;

namespace Pb.Metadata
{
  [global::ProtoBuf.ProtoContract()]
  public enum ExtractionType
  {
    [global::ProtoBuf.ProtoEnum(Name = @"EXTRACTION_TYPE_UNKNOWN")]
    ExtractionTypeUnknown = 0,
    [global::ProtoBuf.ProtoEnum(Name = @"EXTRACTION_TYPE_FACET")]
    ExtractionTypeFacet = 1,
    [global::ProtoBuf.ProtoEnum(Name = @"EXTRACTION_TYPE_GENERIC_SIGNATURE")]
    ExtractionTypeGenericSignature = 2,
    [global::ProtoBuf.ProtoEnum(Name = @"EXTRACTION_TYPE_BIOMETRIC_SIGNATURE")]
    ExtractionTypeBiometricSignature = 3
  }

}
