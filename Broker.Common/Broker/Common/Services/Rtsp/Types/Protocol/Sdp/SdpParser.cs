/*
 * Pulls a preview image's position and size out of a session description payload. GetBounds reads
 * the payload line by line and hands each attribute line to GetBoundsFromAttribute, which splits
 * it into name and value. Only an X-AVG-PARAMS attribute is passed on to GetBoundsFromAvo, which
 * turns its origin and source-size key=value items into a Rect. Whenever an input doesn't fit the
 * expected shape, the result is an empty Rect.
 */
using Broker.Common.Extensions;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;

namespace Broker.Common.Services.Rtsp.Types.Protocol.Sdp;

internal static class SdpParser
{
    public static Rect GetBounds(ArraySegment<byte> payloadSegment)
    {
        var retVal = new Rect();

        // A missing or zero-length segment gives an empty Rect without reading anything.
        if (!payloadSegment.IsValid() ||
            !payloadSegment.Any())
        {
            return retVal;
        }

        // The stream covers only the segment's Offset..Offset+Count slice, not the whole
        // underlying array.
        using (MemoryStream memoryStream = new(payloadSegment.Array!, payloadSegment.Offset, payloadSegment.Count))
        {
            using StreamReader sDPReader = new(memoryStream);

            string? line;
            // Reading stops at the first empty line as well as at the end of the data, so
            // attributes after a blank line are never seen.
            while (!string.IsNullOrEmpty(line = sDPReader.ReadLine()))
            {
                // Each attribute line overwrites retVal, but the check below breaks as soon as one
                // passes IsValid, so the first valid attribute wins.
                if (line[0] == 'a')
                {
                    retVal = GetBoundsFromAttribute(line);
                }

                if (retVal.IsValid())
                {
                    break;
                }
            }

            return retVal;
        }
    }

    private static Rect GetBoundsFromAttribute(string line)
    {
        var retVal = new Rect();

        int index;

        int eqPos = line.IndexOf('=');
        if (eqPos == -1)
        {
            return retVal;
        }

        // The colon is searched for only after the '=', so for a=x-avg-params:... eqPos is 1 and
        // colonPos is 14.
        int colonPos = line.IndexOf(':', eqPos);
        if (colonPos == -1)
        {
            return retVal;
        }

        ++eqPos;
        // index is the name length. In the trace above, eqPos becomes 2, the length is 12, and the
        // name is x-avg-params, upper-cased to X-AVG-PARAMS for comparison.
        index = colonPos - eqPos;
        // An empty name, as in a=:value, is rejected.
        if (index == 0)
        {
            return retVal;
        }

        string attributeName = line.Substring(eqPos, index).Trim().ToUpperInvariant();

        ++colonPos;
        index = colonPos;
        // A colon at the very end of the line means there is no value.
        if (index == line.Length)
        {
            return retVal;
        }

        string attributeValue = line.Substring(index).TrimStart();

        if (attributeName == "X-AVG-PARAMS")
        {
            retVal = GetBoundsFromAvo(attributeValue);
        }

        return retVal;
    }

    private static Rect GetBoundsFromAvo(string attributeValue)
    {
        /* AVO with Preview Image
            m=video 0 RTP/AVP 98
            c=IN IP4 0.0.0.0
            a=length:4098
            a=control:/cam_sub/av_stream/ch0/trackID=4
            a=framerate:25
            a=rtpmap:98 H264/90000
            a=fmtp:98 profile-level-id=420028; sprop-parameter-sets=J2QAKK2EBUViuLA8yYBAQFAAAAMAQAAADAQ==,KO4CXLA=;
            a=avg-params:1920 1080  all   26096 1024 1 0 0
        */

        var retVal = new Rect();

        // The value was TrimStart'ed, so a result below 1 means there is no space at all. The
        // first space-delimited token must also parse as an integer, or the Rect stays empty.
        int nextStartIndex = attributeValue.IndexOf(' ');
        if (nextStartIndex < 1)
        {
            return retVal;
        }

        if (!int.TryParse(attributeValue.Substring(0, nextStartIndex), NumberStyles.Any, CultureInfo.InvariantCulture, out int rtspStreamType))
        {
            return retVal;
        }

        int index = nextStartIndex;

        // This skips the run of spaces after the first token. If only spaces follow it, there is
        // nothing left to parse.
        while (attributeValue[index] == ' ')
        {
            ++index;
            if (index == attributeValue.Length)
            {
                return retVal;
            }
        }

        // The rest is split on ';' and trimmed. For example, 1
        // origin-x=10;origin-y=20;source-width=320;source-height=240 yields four items, while a
        // space-separated tail with no ';', like the sample above, yields one item and matches
        // neither branch below.
        string[] avgParamsItems = Array
            .ConvertAll(
                attributeValue.Substring(index).Split(';'),
                p => p.Trim());

        if (avgParamsItems.IsValid())
        {
            // SD IP Camera
            //  1280 720  all   17441 3536 0 0 0
            //  But the below sprop shows as 720p
            //      a=fmtp:98 profile-level-id=420028; sprop-parameter-sets=Z01AHqkWgUGwEnJNsBEJ0O3uHwpUcBGg,aO48gA==;
            //
            // HD IP Camera
            //  1920 1080  all   26096 1024 1 0 0
            //  But the below sprop shows as 1080p
            //      a=fmtp:98 profile-level-id=640028; sprop-parameter-sets=AAABZ2QAIK2EA0VoqwKhnISEgg==,aO48sA==;
            if (avgParamsItems.Length >= 4 &&
                avgParamsItems.Any(x => x.InsensitiveContains("origin-")))
            {
                // Each item becomes a key/value pair split on '='. ElementAt(1) then takes the
                // value for the first item whose key matches, and is skipped as null when no key
                // matches.
                var items = avgParamsItems.Select(x => x.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries));

                string? origin_x = items.FirstOrDefault(x => x.Length > 1 && "origin-x".InsensitiveEquals(x[0]))?.ElementAt(1);
                string? origin_y = items.FirstOrDefault(x => x.Length > 1 && "origin-y".InsensitiveEquals(x[0]))?.ElementAt(1);
                string? source_w = items.FirstOrDefault(x => x.Length > 1 && "source-width".InsensitiveEquals(x[0]))?.ElementAt(1);
                string? source_h = items.FirstOrDefault(x => x.Length > 1 && "source-height".InsensitiveEquals(x[0]))?.ElementAt(1);

                double x = 0.0f;
                double y = 0.0f;
                double w = 0.0f;
                double h = 0.0f;

                // All four values must parse, or retVal stays empty. The four-item example gives a
                // Rect at (10,20) sized 320x240.
                if (double.TryParse(origin_x, NumberStyles.Any, CultureInfo.InvariantCulture, out x) &&
                    double.TryParse(origin_y, NumberStyles.Any, CultureInfo.InvariantCulture, out y) &&
                    double.TryParse(source_w, NumberStyles.Any, CultureInfo.InvariantCulture, out w) &&
                    double.TryParse(source_h, NumberStyles.Any, CultureInfo.InvariantCulture, out h))
                {
                    retVal = new Rect()
                    {
                        Location = new Point() { X = x, Y = y },
                        Size = new Size() { Width = w, Height = h },
                    };
                }
            }
            else if (avgParamsItems.Length == 2 &&
                     avgParamsItems[0].InsensitiveContains("source-"))
            {
                var items = avgParamsItems.Select(x => x.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries));

                string? w = items.FirstOrDefault(x => x.Length > 1 && "source-width".InsensitiveEquals(x[0]))?.ElementAt(1);
                string? h = items.FirstOrDefault(x => x.Length > 1 && "source-height".InsensitiveEquals(x[0]))?.ElementAt(1);

                double width = 0.0f;
                double height = 0.0f;

                if (double.TryParse(w, NumberStyles.Any, CultureInfo.InvariantCulture, out width) &&
                    double.TryParse(h, NumberStyles.Any, CultureInfo.InvariantCulture, out height))
                {
                    retVal = new Rect()
                    {
                        Location = new Point() { X = 0.0f, Y = 0.0f },
                        Size = new Size() { Width = width, Height = height },
                    };
                }
            }
        }

        return retVal;
    }
}
