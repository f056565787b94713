/*
 * Shared helpers: a separate region manager, dispatcher posting, clamped point rescaling between
 * rectangles, XML serialization with the ONVIF prefix set, well-formedness checks, extraction of a
 * readable reason from SOAP fault text, and temperature conversion. Serialization and parsing
 * helpers catch and log exceptions and return null or the input instead of throwing.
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
using Prism.Regions;

namespace Broker.AnalyticsConfig.Types
{
  internal static class Utilities
  {
    static Utilities()
    {
      // Resolved once when the class is first used; CreateRegionManager gives a region manager
      // separate from the application's root one.
      RegionManager = Common.Types.Utilities.Resolve<IRegionManager>().CreateRegionManager();
    }

    public static IRegionManager RegionManager { get; }

    /// <summary>
    /// Posts action asynchronously with default(T) as its argument. A missing dispatcher means the
    /// calling thread's dispatcher, and a missing action becomes a no-op, so the post always
    /// happens.
    /// </summary>
    public static void RunOnDispatcher<T>(Action<T> action, Dispatcher dispatcher = null)
    {
      if (!dispatcher.IsValid())
      {
        dispatcher = Dispatcher.CurrentDispatcher;
      }

      if (!action.IsValid())
      {
        action = _ => { }; //Ensures a Dispatcher message without any actions cause no issues
      }

      dispatcher.BeginInvoke(action, new object[] { default(T) });
    }

    /// <summary>
    /// Transforms points to another coordinate system whilst lethting them be constrained at the borders.
    /// </summary>
    public static List<Point> TransformPoints(this IReadOnlyList<Point> points, Rect source, Rect target)
    {
      return points.OrEmpty().Select(x => TransformPoint(x, source, target)).ToList();
    }

    /// <summary>
    /// Transforms a point to another coordinate system whilst lethting them be constrained at the borders.
    /// </summary>
    private static Point TransformPoint(Point point, Rect source, Rect target)
    {
      // A zero-width or zero-height source would divide by zero, so the point is returned
      // untransformed.
      if (source.Width == 0 || source.Height == 0)
      {
        return point;
      }

      // Example: with source (0,0,100,50), target (0,0,1000,500) and point (150,25), the relative
      // position (1.5, 0.5) is clamped to (1, 0.5), giving (1000, 250).
      var relativeX = (point.X - source.X) / source.Width;
      var relativeY = (point.Y - source.Y) / source.Height;

      //Constrain to borders...
      var transformedRelativeX = relativeX.Clamp(0, 1);
      relativeY = relativeY.Clamp(0, 1);

      var targetX = (transformedRelativeX * target.Width) + target.X;
      var targetY = (relativeY * target.Height) + target.Y;
      return new Point(targetX, targetY);
    }

    /// <summary>
    /// Writes into an XmlDocument with the empty namespace plus every OnvifBinding prefix, so
    /// elements use those prefixes instead of default declarations. On failure the error is logged
    /// and DocumentElement is returned, which is null when no root element was written.
    /// </summary>
    public static XmlElement Serialize<T>(this T deserialized)
    {
      var document = new XmlDocument();
      try
      {
        var namespaceSerializer = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }); //Clear out all namespaces
        foreach (var kvp in OnvifBinding.Prefixes)
        {
          namespaceSerializer.Add(kvp.Key, kvp.Value);
        }

        using (var namespaceWriter = document.CreateNavigator().AppendChild())
        {
          var serializer = new XmlSerializer(deserialized.GetType());
          serializer.Serialize(namespaceWriter, deserialized, namespaceSerializer);
        }
      }
      catch (Exception ex)
      {
        Common.Types.Utilities.CreateLogger()?.LogError(ex, "Threw while Serialize");
      }

      return document.DocumentElement;
    }

    /// <summary>
    /// Round-trips through a MemoryStream with the serializer's default namespaces, and returns
    /// null when serializing or loading throws.
    /// </summary>
    public static XmlElement SerializeXmlRaw<T>(T deserialized)
    {
      //Fastest way, but always renders namespaces, which can cause problems in some SOAP messages.
      try
      {
        var serializer = new XmlSerializer(deserialized.GetType());
        var document = new XmlDocument();
        using (var memoryStream = new MemoryStream())
        {
          serializer.Serialize(memoryStream, deserialized);
          memoryStream.Position = 0;
          document.Load(memoryStream);
        }

        return document.DocumentElement;
      }
      catch (Exception ex)
      {
        Common.Types.Utilities.CreateLogger()?.LogError(ex, "Threw while SerializeXmlRaw");
        return null;
      }
    }

    /// <summary>
    /// Returns null for a null object or a failure. With removeDefaultXmlNamespaces false, the
    /// namespace set is null and the ONVIF prefixes are skipped, so the serializer emits its
    /// default declarations. Output is indented, and CheckCharacters is off, so the writer does not
    /// reject invalid XML characters.
    /// </summary>
    public static string SerializeXml<T>(T deserialized, bool removeDefaultXmlNamespaces = true, bool omitXmlDeclaration = true, Encoding encoding = null) where T : class
    {
      string serialized = null;
      if (!deserialized.IsValid())
      {
        return serialized;
      }

      var namespaceSerializer = removeDefaultXmlNamespaces ? new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }) : null; //Clear out all namespaces
      foreach (var kvp in OnvifBinding.Prefixes)
      {
        namespaceSerializer?.Add(kvp.Key, kvp.Value);
      }

      var settings = new XmlWriterSettings { Indent = true, OmitXmlDeclaration = omitXmlDeclaration, CheckCharacters = false, };

      try
      {
        using (var sw = new StringWriterWithEncoding(encoding))
        {
          using (var writer = XmlWriter.Create(sw, settings))
          {
            var serializer = new XmlSerializer(deserialized.GetType());
            serializer.Serialize(writer, deserialized, namespaceSerializer);
            serialized = sw.ToString();
          }
        }
      }
      catch (Exception ex)
      {
        Common.Types.Utilities.CreateLogger()?.LogError(ex, "Threw while SerializeXml");
      }

      return serialized;
    }

    /// <summary>
    /// Returns null for an invalid string, an object that is not a T, or any deserialization error,
    /// which is logged.
    /// </summary>
    public static T DeserializeXml<T>(this string serialized) where T : class
    {
      T deserialized = default;
      if (!serialized.IsValid())
      {
        return deserialized;
      }

      try
      {
        using (var reader = new StringReader(serialized))
        {
          var serializer = new XmlSerializer(typeof(T));
          deserialized = serializer.Deserialize(reader) as T;
        }
      }
      catch (Exception ex)
      {
        Common.Types.Utilities.CreateLogger()?.LogError(ex, "Threw while DeserializeXml");
      }

      return deserialized;
    }

    /// <summary>
    /// Reads the whole string as one document. DTDs are prohibited, so any DTD makes the text count
    /// as malformed, as does any other XmlException.
    /// </summary>
    public static bool IsWellFormedXml(string xml)
    {
      if (!xml.IsValid())
      {
        return false;
      }

      try
      {
        var xmlReaderSettings = new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Document, DtdProcessing = DtdProcessing.Prohibit, };
        using (var stringReader = new StringReader(xml))
        {
          using (var xmlReader = XmlReader.Create(stringReader, xmlReaderSettings))
          {
            while (xmlReader.Read())
            {
            }

            return true;
          }
        }
      }
      catch (XmlException)
      {
        return false;
      }
    }

    /// <summary>
    /// Non-XML text is returned as is. For XML, the extracted reason is used, falling back to the
    /// original text when none is found or extraction throws.
    /// </summary>
    public static string ParseErrorReason(string error)
    {
      string reason = null;
      try
      {
        if (!IsWellFormedXml(error))
        {
          return error;
        }

        reason = GetUnityXmlReason(error);
      }
      catch (Exception ex)
      {
        Common.Types.Utilities.CreateLogger()?.LogError(ex, "Threw while GetSoapErrorReason");
      }

      if (!reason.IsValid())
      {
        reason = error;
      }

      return reason;
    }

    private static string GetUnityXmlReason(string xml)
    {
      var doc = XDocument.Parse(xml);
      // Text of the first Text element under the first Reason element, matched by local name so
      // any SOAP prefix works.
      var ns = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Reason")?.Descendants().FirstOrDefault(e => e.Name.LocalName == "Text")?.Value;
      var detail = doc.Descendants().FirstOrDefault(e => e.Name.LocalName == "Detail");
      // A Detail descendant named element whose type attribute contains string, ignoring case,
      // takes priority over the Reason text.
      var msgStr = detail?.Descendants().FirstOrDefault(e => e.Name.LocalName == "element" && e.GetAttribute("type", out string type) && type.InsensitiveContains("string"))?.Value;

      string parsedReason = null;
      if (msgStr.IsValid())
      {
        parsedReason = msgStr;
      }
      else if (ns.IsValid())
      {
        parsedReason = ns;
      }

      return parsedReason;
    }

    /// <summary>
    /// Example: 100 gives 900 / 5 + 32 = 212.
    /// </summary>
    public static double ToFahrenheit(double celsius)
    {
      return celsius * 9 / 5 + 32;
    }

    /// <summary>
    /// Example: 212 gives 180 * 5 / 9 = 100.
    /// </summary>
    public static double ToCelsius(double fahrenheit)
    {
      return (fahrenheit - 32) * 5 / 9;
    }
  }
}
