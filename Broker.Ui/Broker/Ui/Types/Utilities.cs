/*
 * Shared UI helpers: a region manager created at type load, dispatcher queuing, mapping points
 * between rectangles, container lookups, XML serialization with the ONVIF namespace prefixes,
 * message extraction from XML fault text, and indented exception dumps. Most helpers swallow their
 * exceptions, logging the XML ones, and return null or a fallback, so callers must check their
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Broker.Common.Extensions;
using Broker.Common.Services.Onvif.Types.Soap;
using Microsoft.Extensions.Logging;
using Prism.Ioc;
using Prism.Regions;

namespace Broker.Ui.Types
{
	internal static class Utilities
	{
		static Utilities()
		{
			// Runs once, before the first use of any Utilities member, and needs the container to
			// resolve IRegionManager at that point; the stored value is a new region manager
			// created from the resolved one.
			RegionManager = Resolve<IRegionManager>().CreateRegionManager();
		}

		private static IRegionManager _regionManager;
		public static IRegionManager RegionManager
		{
			get { return _regionManager; }
			private set { _regionManager = value; }
		}

		public static void RunOnDispatcher<T>(Action<T> action, Dispatcher dispatcher = null)
		{
			if (!dispatcher.IsValid())
			{
				dispatcher = Dispatcher.CurrentDispatcher;
			}

			if (!action.IsValid())
			{
				action = _ =>
				{
				};
			}

			// The action is queued rather than run inline and always receives default(T). A
			// missing dispatcher falls back to the calling thread's dispatcher, and a missing
			// action falls back to a no-op.
			dispatcher.BeginInvoke(action, new object[] { default(T) });
		}

		public static List<Point> TransformPoints(this IList<Point> points, Rect source, Rect target)
		{
			return points.OrEmpty().Select(x => TransformPoint(x, source, target)).ToList();
		}

		/// <summary>
		/// Maps a point linearly from source to target. With source (0,0,1920,1080) and target
		/// (0,0,960,540), the point (960,540) becomes (0.5*960, 0.5*540) = (480,270). A source with
		/// zero width or height gives infinite or NaN coordinates, because double division does not
		/// throw.
		/// </summary>
		private static Point TransformPoint(Point point, Rect source, Rect target)
		{
			var transformX = ((point.X - source.X) / source.Width) * target.Width + target.X;
			var transformY = ((point.Y - source.Y) / source.Height) * target.Height + target.Y;

			return new Point(transformX, transformY);
		}

		public static ILogger<T> CreateLogger<T>()
		{
			ILogger<T> logger = null;
			try
			{
				// Any resolution failure is swallowed and yields null, which is why callers log
				// through ?.
				logger = ContainerLocator.Container.Resolve<ILogger<T>>();
			}
			catch (Exception)
			{
			}

			return logger;
		}

		public static ILogger CreateLogger()
		{
			ILogger logger = null;
			try
			{
				logger = ContainerLocator.Container.Resolve<ILogger>();
			}
			catch (Exception)
			{
			}

			return logger;
		}

		public static T Resolve<T>()
		{
			var value = default(T);
			try
			{
				value = ContainerLocator.Container.Resolve<T>();
			}
			catch (Exception)
			{
			}

			return value;
		}

		public static XmlElement Serialize<T>(this T deserialized)
		{
			var doc = new XmlDocument();
			try
			{
				var ns = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });

				// Passing a namespace set containing the empty default plus the ONVIF prefixes
				// makes the serializer use those prefixes and drop its default xsi and xsd
				// declarations.
				foreach (var kvp in OnvifBinding.Prefixes)
				{
					ns.Add(kvp.Key, kvp.Value);
				}

				using (var xmlWriter = doc.CreateNavigator().AppendChild())
				{
					var serializer = new XmlSerializer(deserialized.GetType());
					serializer.Serialize(xmlWriter, deserialized, ns);
				}
			}
			catch (Exception e)
			{
				CreateLogger()?.LogError(e, $"Threw while {nameof(Serialize)}");
			}

			// After a failure the document may have no root, so this can return null.
			return doc.DocumentElement;
		}


		public static XmlElement SerializeXmlRaw<T>(T deserialized)
		{
			try
			{
				var xmlSerializer = new XmlSerializer(deserialized.GetType());
				var xmlDocument = new XmlDocument();

				using (var memoryStream = new MemoryStream())
				{
					xmlSerializer.Serialize(memoryStream, deserialized);
					// Load reads from the current position, which is the end after Serialize, so
					// the stream is rewound first.
					memoryStream.Position = 0;
					xmlDocument.Load(memoryStream);
				}

				return xmlDocument.DocumentElement;
			}
			catch (Exception e)
			{
				CreateLogger()?.LogError(e, $"Threw while {nameof(SerializeXmlRaw)}");
			}

			return null;
		}

		public static string SerializeXml<T>(T deserialized, bool removeDefaultXmlNamespaces = true, bool omitXmlDeclaration = true, Encoding encoding = null) where T : class
		{
			string serialized = null;
			if (!deserialized.IsValid())
			{
				return serialized;
			}

			// With removeDefaultXmlNamespaces false, xmlns is null, the prefix loop adds nothing,
			// and the serializer writes its default namespace declarations.
			var xmlns = removeDefaultXmlNamespaces ? new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }) : null;

			foreach (var kvp in OnvifBinding.Prefixes)
			{
				xmlns?.Add(kvp.Key, kvp.Value);
			}
			var settings = new XmlWriterSettings
			{
				Indent = true,
				OmitXmlDeclaration = omitXmlDeclaration,
				CheckCharacters = false
			};
			try
			{
				using (var stringWriter = new StringWriterWithEncoding(encoding))
				{
					using (var writer = XmlWriter.Create(stringWriter, settings))
					{
						var serializer = new XmlSerializer(deserialized.GetType());
						serializer.Serialize(writer, deserialized, xmlns);
						serialized = stringWriter.ToString();
					}
				}
			}
			catch (Exception e)
			{
				CreateLogger()?.LogError(e, $"Threw while {nameof(SerializeXml)}");
			}

			return serialized;
		}

		public static T DeserializeXml<T>(this string serialized) where T : class
		{
			// Empty input and parse failures both return null; only the parse failure is logged.
			var deserialized = default(T);
			if (!serialized.IsValid())
			{
				return deserialized;
			}

			try
			{
				using (var stringReader = new StringReader(serialized))
				{
					var serializer = new XmlSerializer(typeof(T));
					deserialized = serializer.Deserialize(stringReader) as T;
				}
			}
			catch (Exception e)
			{
				CreateLogger()?.LogError(e, $"Threw while {nameof(DeserializeXml)}");
			}

			return deserialized;
		}

		public static bool IsWellFormedXml(string xml)
		{
			if (!xml.IsValid())
			{
				return false;
			}

			try
			{
				var stringReader = new StringReader(xml);
				// Document conformance requires a single root element, and prohibiting DTDs makes
				// any text with a DOCTYPE fail the check.
				var xmlReaderSettings = new XmlReaderSettings
				{
					ConformanceLevel = ConformanceLevel.Document,
					DtdProcessing = DtdProcessing.Prohibit
				};

				using (var xmlReader = XmlReader.Create(stringReader, xmlReaderSettings))
				{
					// Reading every node is what surfaces the errors; an XmlException anywhere in
					// the text returns false.
					while (xmlReader.Read())
					{
					}

					return true;
				}
			}
			catch (XmlException)
			{
				return false;
			}
		}

		public static string ParseErrorReason(string error)
		{
			string reason = null;
			try
			{
				var isWellFormed = IsWellFormedXml(error);
				if (!isWellFormed)
				{
					// Text that is not XML is returned unchanged, and XML that yields no message
					// falls back to the original text below.
					return error;
				}

				reason = GetUnityXmlReason(error);
			}
			catch (Exception e)
			{
				CreateLogger()?.LogError(e, "Threw while GetSoapErrorReason");
			}

			if (!reason.IsValid())
			{
				reason = error;
			}
			return reason;
		}

		private static string GetUnityXmlReason(string xml)
		{
			var xDoc = XDocument.Parse(xml);

			var reason = xDoc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Reason")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Text")?.Value;
			// The first "element" under Detail whose type attribute contains "string" takes
			// precedence over the Reason Text value when both are present.
			var ok = xDoc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Detail")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "element" && e.GetAttribute<string>("type", out var type) && type.InsensitiveContains("string"))?.Value;

			string toReturn = null;
			if (ok.IsValid())
			{
				toReturn = ok;
			}
			else if (reason.IsValid())
			{
				toReturn = reason;
			}

			return toReturn;
		}


		public static string Stringify(Exception e)
		{
			var sb = new StringBuilder();
			if (!e.IsValid())
			{
				return sb.ToString();
			}

			var padStr = string.Empty;
			ushort padCount = 0;

			// The indent is padCount spaces. Each inner exception level adds two more, and the
			// continuation lines of multi-line values get the current level's indent.
			string printIndent() => padStr.PadLeft(padCount, ' ');
			string indentMessage(string message)
			{
				var sbLocal = new StringBuilder();
				if (message.IsValid())
				{
					var messages = message.Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
					for (var idx = 0; idx < messages.Length; idx++)
					{
						var msg = messages[idx];
						if (idx > 0)
						{
							msg = printIndent() + msg;
						}

						sbLocal.AppendLine(msg);
					}
				}

				var toReturn = sbLocal.ToString().Trim(new[] { '\r', '\n' }).Trim();
				return toReturn;
			}

			// For an exception with one inner exception, the outer Source, Message and Trace lines
			// start at column 0 and the inner ones after two spaces. A null exception gives an
			// empty string.
			do
			{
				sb.AppendLine($"{printIndent()}Source: {indentMessage(e.Source)}");
				sb.AppendLine($"{printIndent()}Message: {indentMessage(e.Message)}");
				sb.AppendLine($"{printIndent()}Trace: {indentMessage(e.StackTrace)}");

				padCount += 2;
				e = e.InnerException;
			}
			while (e.IsValid());

			return sb.ToString();
		}
	}
}
