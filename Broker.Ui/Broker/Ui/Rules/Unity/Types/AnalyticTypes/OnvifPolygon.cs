/*
 * Describes a polygon for XmlSerializer as a Polygon root in the ONVIF schema namespace. It holds
 * PolygonPoint vertices, and each vertex is written as a Point element with x and y attributes.
 * Unlike the beam and ROI shapes, coordinates here are single-precision floats.
 */
namespace Broker.Ui.Rules.Unity.Types.AnalyticTypes
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Polygon", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifPolygon
    {
        private PolygonPoint[] _pointField;

        /// <summary>
        /// XmlElement on the array writes the vertices as flat sibling Point elements with no
        /// wrapper, so a triangle becomes three consecutive Point children of Polygon.
        /// </summary>
        [XmlElement("Point")]
        public PolygonPoint[] Point
        {
            get => _pointField;
            set => _pointField = value;
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class PolygonPoint
    {

        private float _xField;

        private float _yField;

        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public float X
        {
            get => _xField;
            set => _xField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public float Y
        {
            get => _yField;
            set => _yField = value;
        }
    }
}
