/*
 * Scans SDP text for an x-avg-params attribute and turns its origin and source size values into a
 * Rect. GetBounds reads the lines, GetBoundsFromAttribute splits an a=name:value line, and
 * GetBoundsFromAvo parses the value. Every failure path returns default(Rect), so a zero rectangle
 * means no bounds were found.
 */
using System;
using System.IO;
using System.Linq;
using System.Reactive.Disposables;
using System.Windows;
using Broker.Ui.Extensions;

namespace Broker.Ui.Services.Rtsp.Types.Protocol.Sdp {
	internal static class SdpParser {
		public static Rect GetBounds(ArraySegment<byte> payloadSegment) {
			var      result = default(Rect);
			if(!payloadSegment.IsValid() || !payloadSegment.Any())
				return result;

			using(var memoryStream = new MemoryStream(payloadSegment.Array, payloadSegment.Offset, payloadSegment.Count)) {
				using(var streamReader = new StreamReader(memoryStream)) {
					string      line;
					// Reading stops at the end of the text or at the first blank line, so
					// attributes after a blank line are never read.
					while(!string.IsNullOrEmpty(line = streamReader.ReadLine())) {
						if(line[0] == 'a') {
							// Each attribute line replaces result, so the loop must break as soon
							// as one yields a valid rect; otherwise a later line would reset it.
							result = GetBoundsFromAttribute(line);
						}
						if(result.IsValid())
							break;
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Example: for "a=x-avg-params:1 source-width=1920", '=' is at index 1 and ':' at index
		/// 14, so the name is taken from indices 2 to 13 as "X-AVG-PARAMS" and the value starts at
		/// index 15.
		/// </summary>
		private static Rect GetBoundsFromAttribute(string line) {
			var      result = default(Rect);
			var      lineLength = line.Length;
			var      nameValueDelimiterIndex = line.IndexOf('=');
			if(nameValueDelimiterIndex == -1) {
				return result;
			}
			var      nameValueSeparatorIndex = line.IndexOf(':', nameValueDelimiterIndex);
			if(nameValueSeparatorIndex == -1) {
				return result;
			}

			nameValueDelimiterIndex++;
			var      nameLength = nameValueSeparatorIndex - nameValueDelimiterIndex;
			if(nameLength == 0) {
				return result;
			}
			var      name = line.Substring(nameValueDelimiterIndex, nameLength)
								.Trim()
								.ToUpperInvariant();

			nameValueSeparatorIndex++;
			if(nameValueSeparatorIndex == lineLength) {
				return result;
			}
			var      attributeValue = line.Substring(nameValueSeparatorIndex)
										  .TrimStart();

			if(name == "X-AVG-PARAMS") {
				result = GetBoundsFromAvo(attributeValue);
			}
			return result;
		}
		/// <summary>
		/// Get bounds from "X-AVG-PARAMS" attribute which contains a sequence number followed by [key]=[value] pairs separated by ';'
		/// </summary>
		private static Rect GetBoundsFromAvo(string attributeValue) {
			var      result = default(Rect);
			// The value must start with the sequence token followed by a space; an index of -1 (no
			// space) and an index of 0 are both rejected.
			var      firstWhitespaceIndex = attributeValue.IndexOf(' ');
			if(firstWhitespaceIndex < 1) {
				return result;
			}
			if(!int.TryParse(attributeValue.Substring(0, firstWhitespaceIndex), out var sequence)) {
				return result;
			}
			var      startParameterIndex = firstWhitespaceIndex;
			// The character at firstWhitespaceIndex is a space, so this loop runs at least once;
			// it skips the run of spaces and returns the zero rect if nothing follows them.
			while(attributeValue[startParameterIndex] == ' ') {
				if(++startParameterIndex == attributeValue.Length) {
					return result;
				}
			}

			// Example: "origin-x=0; origin-y=0; source-width=1920; source-height=1080" splits into
			// four trimmed key=value strings. A trailing ';' adds an empty entry, which changes
			// the count so that neither branch below matches.
			var      parameters = Array.ConvertAll(attributeValue.Substring(startParameterIndex)
															 .Split(';'),
												   p => p.Trim());
			if(parameters.IsValid()) {
				// Keys are looked up by name, so the other three entries may come in any order,
				// but the first entry must contain origin-.
				if(parameters.Length == 4 && parameters[0].InsensitiveContains("origin-")) {
					var         keyValuePairs = parameters.Select(x => x.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries));
					var         originXValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "origin-x".InsensitiveEquals(x[0]))?.ElementAt(1);
					var         originYValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "origin-y".InsensitiveEquals(x[0]))?.ElementAt(1);
					var         sourceWidthValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "source-width".InsensitiveEquals(x[0]))?.ElementAt(1);
					var         sourceHeightValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "source-height".InsensitiveEquals(x[0]))?.ElementAt(1);

					double      originX = 0.0, originY = 0.0, sourceWidth = 0.0, sourceHeight = 0.0;
					// All four values must parse with the current culture's number format; the
					// example above gives Rect(0, 0, 1920, 1080).
					if(double.TryParse(originXValue, out originX)
					   && double.TryParse(originYValue, out originY)
					   && double.TryParse(sourceWidthValue, out sourceWidth)
					   && double.TryParse(sourceHeightValue, out sourceHeight)) {
						result = new Rect(new(originX, originY), new Size(sourceWidth, sourceHeight));
					}
				}
				else if(parameters.Length == 2 && parameters[0].InsensitiveContains("source-")) {
					var         keyValuePairs = parameters.Select(x => x.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries));
					var         sourceWidthValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "source-width".InsensitiveEquals(x[0]))?.ElementAt(1);
					var         sourceHeightValue = keyValuePairs.FirstOrDefault(x => x.Length > 1 && "source-height".InsensitiveEquals(x[0]))?.ElementAt(1);

					double      sourceWidth = 0.0, sourceHeight = 0.0;
					if(double.TryParse(sourceWidthValue, out sourceWidth) && double.TryParse(sourceHeightValue, out sourceHeight)) {
						result = new Rect(new(0, 0), new Size(sourceWidth, sourceHeight));
					}
				}
			}
			return result;
		}
	}
}
