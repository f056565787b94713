/*
 * Reads header lines up to the first empty line or the end of the reader into a
 * NameValueCollection, with names upper-cased and values trimmed.
 */
using System;
using System.Collections.Specialized;
using System.IO;

namespace Broker.Common.Services.Rtsp.Types.Protocol.Rtsp;

internal static class HeadersParser
{
    public static NameValueCollection ParseHeaders(StreamReader headersReader)
    {
        var retVal = new NameValueCollection();

        string? line;
        while (!string.IsNullOrEmpty(line = headersReader.ReadLine()))
        {
            int colonPos = line.IndexOf(':');
            if (colonPos == -1)
            {
                // Lines without a colon are skipped rather than ending the header block.
                continue;
            }

            string headerName = line.Substring(0, colonPos).Trim().ToUpperInvariant();

            colonPos++;

            string headerValue = line.Substring(colonPos).Trim();
            // Add appends, so a repeated header name keeps all of its values under one key.
            retVal.Add(headerName, headerValue);
        }

        return retVal;
    }
}
