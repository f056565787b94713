/*
 * Describes a region of interest for XmlSerializer: an Id, a polygon Region, any number of Rods
 * point groups and an optional ProhibitedAngle. The Roi root sits in the ONVIF schema namespace,
 * while its child elements and the Rods type use a second namespace. Every coordinate, whether in
 * Region or in a Rods group, is a RoiPoint written as a Point element in the ONVIF namespace.
 */
namespace Broker.Ui.Rules.Unity.Types.AnalyticTypes
{
    using System.Xml.Serialization;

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
            get => this._idField;
            set => this._idField = value;
        }

        /// <summary>
        /// Region is wrapped, so one Region element holds all the Point children, whereas Rods
        /// below has no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute("Region", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", typeof(RoiPoint), Namespace = "http://www.onvif.org/ver10/schema", IsNullable = false)]
        public RoiPoint[] Region
        {
            get => this._regionField;
            set => this._regionField = value;
        }

        /// <summary>
        /// Each array entry becomes its own Rods element with its Point children directly inside
        /// it, so two rods of two points each give two Rods elements holding two Points apiece.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Rods", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public Rods[] Rods
        {
            get => this._rodsField;
            set => this._rodsField = value;
        }

        [System.Xml.Serialization.XmlElementAttribute("ProhibitedAngle", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
        public short ProhibitedAngle
        {
            get => this._prohibitedAngleField;
            set => this._prohibitedAngleField = value;
        }

        /// <summary>
        /// XmlSerializer treats this bool as the presence flag for ProhibitedAngle. It is false by
        /// default, so the angle is left out of the XML until this is set true, and deserialization
        /// sets it true when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProhibitedAngleSpecified
        {
            get => this._prohibitedAngleFieldSpecified;
            set => this._prohibitedAngleFieldSpecified = value;
        }
    }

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
            get => this._yField;
            set => this._yField = value;
        }

        [System.Xml.Serialization.XmlAttributeAttribute("x")]
        public double X
        {
            get => this._xField;
            set => this._xField = value;
        }
    }

    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute("Rods", AnonymousType = true, Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types")]
    [System.Xml.Serialization.XmlRootAttribute("Rods", Namespace = "http://www.galrarel.com/onvif/ver10/galrarel-types", IsNullable = false)]
    public class Rods
    {
        private RoiPoint[] _pointField;

        [System.Xml.Serialization.XmlElementAttribute("Point", Namespace = "http://www.onvif.org/ver10/schema")]
        public RoiPoint[] Point
        {
            get => this._pointField;
            set => this._pointField = value;
        }
    }
}
