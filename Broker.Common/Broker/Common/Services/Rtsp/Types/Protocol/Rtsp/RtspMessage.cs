/*
 * Base for protocol messages that holds the sequence number, the protocol version and the headers.
 * One constructor starts with empty headers, the other stores the given collection itself, and
 * subclasses may reassign CSeq.
 */
using System;
using System.Collections.Specialized;

namespace Broker.Common.Services.Rtsp.Types.Protocol.Rtsp;

internal abstract class RtspMessage
{
    protected RtspMessage(uint cSeq, Version protocolVersion)
    {
        CSeq = cSeq;
        ProtocolVersion = protocolVersion;
        Headers = new NameValueCollection();
    }

    protected RtspMessage(uint cSeq, Version protocolVersion, NameValueCollection headers)
    {
        CSeq = cSeq;
        ProtocolVersion = protocolVersion;
        Headers = headers;
    }

    public uint CSeq { get; protected set; }

    public Version ProtocolVersion { get; }

    public NameValueCollection Headers { get; }
}
