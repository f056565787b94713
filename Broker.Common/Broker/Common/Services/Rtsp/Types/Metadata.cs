/*
 * Holds a parsed XML metadata document along with any malformed text or exception met while
 * producing it. IsValid is true only when neither of those is present.
 */
using System;
using System.Xml.Linq;
using Broker.Common.Extensions;

namespace Broker.Common.Services.Rtsp.Types;

public class Metadata
{
    public Metadata(XDocument document, string? malformedData, Exception? exception = default)
    {
        Document      = document;
        MalformedData = malformedData;
        Exception     = exception;
    }

    public XDocument  Document      { get; }
    public string?    MalformedData { get; }
    public Exception? Exception     { get; }

    public bool IsValid => !Exception.IsValid() && !MalformedData.IsValid();
}
