/*
 * Describes a beam as an Id, a line of BeamPoint vertices and a directional flag. It is serialized
 * as a Beam root in the ONVIF schema namespace whose child elements live in a separate extension
 * namespace, while the inner Point items stay in the ONVIF namespace.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Beam", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifBeam
    {

        private string _idField;

        private bool _isDirectionalField;

        private BeamPoint[] _lineField;


        [System.Xml.Serialization.XmlElementAttribute("Id", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public string Id
        {
            get
            {
                return _idField;
            }
            set
            {
                _idField = value;
            }
        }

        /// <summary>
        /// XmlArray and XmlArrayItem together nest the points: Line becomes a &lt;Line&gt; wrapper
        /// holding one &lt;Point x=".." y=".."/&gt; per array entry, in array order. A null array
        /// leaves the Line element out.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Line", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
        public BeamPoint[] Line
        {
            get
            {
                return _lineField;
            }
            set
            {
                _lineField = value;
            }
        }

        /// <summary>
        /// This bool has no Specified companion, so it is always written, as false when never set.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("IsDirectional", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public bool IsDirectional
        {
            get
            {
                return _isDirectionalField;
            }
            set
            {
                _isDirectionalField = value;
            }
        }
    }
}
