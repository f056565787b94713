/*
 * Holds one received item: either a raw packet buffer or stream metadata, each set by its own
 * constructor, with HasMetadata and HasBuffer reporting whether that member passes IsValid.
 */
using System.Diagnostics.CodeAnalysis;
using Broker.Common.Extensions;

namespace Broker.Common.Services.Rtsp.Types;

public class RtpData
{
    public RtpData(byte[] buffer)
    {
        Buffer = buffer;
    }

    public RtpData(Rtsp.Types.Metadata metadata)
    {
        Metadata = metadata;
    }

    public Rtsp.Types.Metadata Metadata { get; }

    public byte[] Buffer { get; }

    [MemberNotNullWhen(true, nameof(Metadata))]
    public bool HasMetadata => Metadata.IsValid();

    [MemberNotNullWhen(true, nameof(Buffer))]
    public bool HasBuffer => Buffer.IsValid();
}
