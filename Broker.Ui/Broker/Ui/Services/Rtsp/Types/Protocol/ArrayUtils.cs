/*
 * Searches the byte window from startIndex up to startIndex + count for a pattern, and returns the
 * array index where the match starts, or -1. For example, pattern {1, 2} in {0, 1, 2} with start 0
 * and count 3 completes at index 2 and returns 2 - 2 + 1 = 1.
 */
using System.CodeDom.Compiler;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.ServiceModel;
using System.Windows;
using System.Xml.Serialization;
using Broker.Ui.Extensions;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace Broker.Ui.Services.Rtsp.Types.Protocol {
	internal static class ArrayUtils {
		public static int IndexOfBytes(byte[] array, byte[] pattern, int startIndex, int count) {
			var      patternTotalLength = pattern.Length;
			if(count < patternTotalLength)
				return -1;

			var      totalLength = startIndex + count;
			var      patternIndex = 0;
			for(; startIndex < totalLength; startIndex++) {
				if(array[startIndex] != pattern[patternIndex]) {
					startIndex -= patternIndex;
					patternIndex = 0;
				}
				else if(++patternIndex == patternTotalLength) {
					return startIndex - patternIndex + 1;
				}
			}
			return -1;
		}
	}
}
