/*
 * Wraps XML content in a shared "Root" element, so callers can handle raw XmlElement arrays and
 * ONVIF item-list entries as LINQ to XML trees of the same shape.
 */
using System.Linq;
using System.Xml.Linq;

namespace Broker.AnalyticsConfig.Rules.Unity.Types.Poly.Types
{
   internal static class Utils
   {
      private const string RootElemName = "Root";

      public static XElement WrapElements(System.Xml.XmlElement[] elements)
      {
         // Each element is re-parsed from its OuterXml, so the XElement copies are separate from
         // the source XmlElement nodes; an empty array gives an empty Root.
         return new XElement(RootElemName, elements.Select(x => XElement.Parse(x.OuterXml)).ToArray());
      }

      public static XElement WrapItem(this Onvif.Analytics.ItemListSimpleItem simpleItem)
      {
         // For example, Name "Level" and Value "3" give a Root containing one TtSimpleItem element
         // with Name="Level" and Value="3".
         var item = new XElement(Const.TtSimpleItem, new XAttribute("Name", simpleItem.Name), new XAttribute("Value", simpleItem.Value));
         return new XElement(RootElemName, item);
      }

      public static XElement WrapItem(this Onvif.Analytics.ItemListElementItem elementItem)
      {
         // The Any element is parsed from its OuterXml and nested as the single child of the
         // TtElementItem element.
         var item = new XElement(Const.TtElementItem, new XAttribute("Name", elementItem.Name), XElement.Parse(elementItem.Any.OuterXml));
         return new XElement(RootElemName, item);
      }
   }
}
