/*
 * Describes a polyline for XmlSerializer as a Polyline root, all in the ONVIF schema namespace.
 * Its OnvifPoint entries appear as repeated Point elements carrying double x and y attributes.
 */
namespace Broker.Ui.Rules.Unity.Types.AnalyticTypes
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Polyline", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifPolyline
    {
        [XmlElement("Point")]
        public List<OnvifPoint> Points { get; set; }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifPoint
    {
        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y { get; set; }
    }
}
