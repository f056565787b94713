/*
 * Holds one x,y point of a beam line as two double values, written as the XML attributes x and y
 * of a Point element in the ONVIF schema namespace; OnvifBeam serializes an array of these inside
 * its Line wrapper.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class BeamPoint
    {

        /// <summary>
        /// The backing fields default to 0.0, so a point whose coordinates are never set serializes
        /// as x="0" y="0".
        /// </summary>
        private double _xField;

        private double _yField;

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y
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

        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X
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
    }
}
