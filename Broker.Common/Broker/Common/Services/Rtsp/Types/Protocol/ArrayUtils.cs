/*
 * Finds the first occurrence of a byte pattern within a window of a buffer, returning its absolute
 * index or -1.
 */
using Broker.Common.Extensions;
using System.Net.Sockets;

namespace Broker.Common.Services.Rtsp.Types.Protocol;

internal static class ArrayUtils
{
    public static int IndexOfBytes(byte[] array, byte[] pattern, int startIndex, int count)
    {
        int patternLength = pattern.Length;
        if (count < patternLength)
        {
            return -1;
        }
        var endIndex = startIndex + count;
        var matched = 0;
        while (startIndex < endIndex)
        {
            if (array[startIndex] != pattern[matched])
            {
                // Rewinding by matched and then stepping once at the end of the loop restarts one
                // byte after the failed partial match began. For example, pattern AAB in AAAB
                // resumes at index 1 and returns 3-3+1=1.
                startIndex -= matched;
                matched = 0;
            }
            else if (++matched == patternLength)
            {
                return startIndex - matched + 1;
            }
            startIndex++;
        }
        return -1;
    }
}
