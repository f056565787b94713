/*
 * Maps a region-of-interest element to objects. OnvifRoi holds an Id, a Region outline of RoiPoint
 * vertices, any number of Rods that each carry their own RoiPoint list, and an optional
 * ProhibitedAngle. Its child elements sit in a separate extension namespace, while the Point
 * elements stay in the ONVIF schema namespace. TavgValueExtractor.GetRoi deserializes this type
 * from a matched configuration item.
 */
namespace Broker.AnalyticsConfig.Rules.Unity.Types.AnalyticTypes
{
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    [System.Xml.Serialization.XmlRootAttribute("Roi", Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
    public class OnvifRoi
    {

        private string _idField;

        private short _prohibitedAngleField;

        private bool _prohibitedAngleFieldSpecified;

        private RoiPoint[] _regionField;

        private Rods[] _rodsField;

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
        /// Region is wrapped: a &lt;Region&gt; element holds one &lt;Point&gt; per vertex, and the
        /// typeof argument fixes the item type to RoiPoint. For example, three points produce a
        /// Region with three Point children.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Region", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", typeof(RoiPoint), Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
        public RoiPoint[] Region
        {
            get
            {
                return _regionField;
            }
            set
            {
                _regionField = value;
            }
        }

        /// <summary>
        /// There is no XmlArray here, so each Rods entry becomes its own sibling Rods element under
        /// the Roi instead of sitting inside a wrapper; a null array writes none.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Rods", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public Rods[] Rods
        {
            get
            {
                return _rodsField;
            }
            set
            {
                _rodsField = value;
            }
        }

        /// <summary>
        /// A short limits the angle to -32768..32767, and a value outside that range in the XML
        /// makes deserialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ProhibitedAngle", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public short ProhibitedAngle
        {
            get
            {
                return _prohibitedAngleField;
            }
            set
            {
                _prohibitedAngleField = value;
            }
        }

        /// <summary>
        /// XmlSerializer pairs a public bool named &lt;Member&gt;Specified with that member.
        /// ProhibitedAngle is written only when this flag is true, and reading a document that
        /// contains ProhibitedAngle sets the flag to true, so a missing element can be told apart
        /// from an angle of 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProhibitedAngleSpecified
        {
            get
            {
                return _prohibitedAngleFieldSpecified;
            }
            set
            {
                _prohibitedAngleFieldSpecified = value;
            }
        }
    }

    /// <summary>
    /// XmlType gives this type the name Point, which matches the item name used by Region and Rods.
    /// </summary>
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Point", AnonymousType = true, Namespace = "http://www.onvif.org/ver10/schema")]
    public class RoiPoint
    {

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

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Rods", AnonymousType = true, Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
    [System.Xml.Serialization.XmlRootAttribute("Rods", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types", IsNullable = false)]
    public class Rods
    {

        /// <summary>
        /// Each rod's vertices appear as repeated Point elements directly inside its Rods element,
        /// with no extra wrapper.
        /// </summary>
        private RoiPoint[] _pointField;

        [System.Xml.Serialization.XmlElementAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema")]
        public RoiPoint[] Point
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
}
