/*
 * Maps a Polygon element to an array of PolygonPoint vertices for XmlSerializer; each vertex is a
 * Point element with x and y attributes.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Polygon", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifPolygon
    {

        private PolygonPoint[] _pointField;

        /// <summary>
        /// XmlElement on an array, without XmlArray, writes the vertices as sibling Point elements
        /// directly under Polygon, in array order, with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Point")]
        public PolygonPoint[] Point
        {
            get
            {
                return _pointField;
            }
            set
            {
                _pointField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class PolygonPoint
    {

        /// <summary>
        /// These coordinates are float, unlike the double used by BeamPoint and RoiPoint, so values
        /// read into this type keep about seven significant digits; for example, 0.123456789 reads
        /// back as about 0.12345679.
        /// </summary>
        private float _xField;

        private float _yField;

        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public float X
        {
            get
            {
                return _xField;
            }
            set
            {
                _xField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public float Y
        {
            get
            {
                return _yField;
            }
            set
            {
                _yField = value;
            }
        }
    }
}
