/*
 * XML serialization shapes for a beam, read and written with XmlSerializer: an Id, a directional
 * flag and a line of x/y points. OnvifBeam is the Beam root in the ONVIF schema namespace, while
 * its three child elements sit in a second, separate namespace. BeamPoint entries appear inside
 * the Line wrapper as Point elements, back in the ONVIF namespace.
 */
namespace Broker.Ui.Rules.Unity.Types.AnalyticTypes
{
    using System.Xml.Serialization;

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Beam", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifBeam
    {

        private string idField;

        private bool isDirectionalField;

        private BeamPoint[] lineField;

        [System.Xml.Serialization.XmlElementAttribute("Id", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public string Id
        {
            get => this.idField;
            set => this.idField = value;
        }

        /// <summary>
        /// XmlArray plus XmlArrayItem produce a single Line element that wraps repeated Point
        /// children, for example &lt;Line&gt;&lt;Point x="0.1" y="0.2"/&gt;...&lt;/Line&gt;, and a
        /// null array leaves Line out entirely.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Line", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
        public BeamPoint[] Line
        {
            get => this.lineField;
            set => this.lineField = value;
        }

        /// <summary>
        /// This is a non-nullable bool with no Specified companion, so IsDirectional is always
        /// written, and it is written as false when never set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsDirectional", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public bool IsDirectional
        {
            get => this.isDirectionalField;
            set => this.isDirectionalField = value;
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class BeamPoint
    {

        private double xField;

        private double yField;

        [System.Xml.Serialization.XmlAttributeAttribute("y")]
        public double Y
        {
            get => this.yField;
            set => this.yField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X
        {
            get => this.xField;
            set => this.xField = value;
        }
    }
}
